/*
 * Reads Outlook for Mac OLM archives, which are opened as zip files, and writes the messages of
 * the ticked mail folders in the chosen output format. The source tree loads only when a node is
 * opened: a folder node lists its .olm files, and an OLM node lists the mail folders that
 * GetOlmMailFolder finds in its zip entry names as "mailbox/folder" paths. ReadFolderStructure
 * walks every entry, keeps messages whose folder passes IsOlmFolderSelected, turns each one's XML
 * into a MailMessage with ReadOlmMessage and passes it to WriteMessage. Within one file, those
 * calls share a dictionary of the PST, Exchange or mbox folders already created. The option
 * handlers store the chosen indices in fields that the run reads, and Backup and the Google IMAP
 * XML use the same entry parsing and selection test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using ICSharpCode.SharpZipLib.Zip;

namespace OLMConverterWizard
{
    public partial class MainWindow
    {
        /// <summary>
        /// Path segment that marks a zip entry as belonging to a mail folder; the text before it is
        /// the mailbox and the text after it is the folder path.
        /// </summary>
        private const string OlmMessagesFolder = "/com.microsoft.__Messages/";
        private bool bRootFolder = true;
        private bool bHideAttachInHTMLBody = false;
        /// <summary>
        /// Key "mailbox/folder" maps to its message count. GetGoogleImapFolders fills it and
        /// WriteGoogleImapXml reads it, so the first must run before the second.
        /// </summary>
        private readonly SortedDictionary<string, int> GoogleImapFolders = new SortedDictionary<string, int>();

        /// <summary>
        /// Message boxes with no owner window, an Information icon, the first button as default and
        /// MessageBoxOptions.DefaultDesktopOnly.
        /// </summary>
        internal static class TopMostMessageBox
        {
            public static DialogResult Show(string text, string caption)
            {
                return Show(text, caption, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
            {
                return MessageBox.Show(text, caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        #region Source and tree

        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            // Separators are written as backslashes because tree node paths and the selection test
            // join paths with "\\".
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                txtSourcePath.Text = openFileDialog.FileName.Replace(Path.DirectorySeparatorChar, '\\');
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                txtSourcePath.Text = folderBrowserDialog.SelectedPath.Replace(Path.DirectorySeparatorChar, '\\');
        }

        private void ShowSourceNode()
        {
            // The source node is the root, so that each node's full path starts with the source path.
            TreeNode tnode = MainNode.FirstNode;
            tnode.Remove();
            treeViewFolders.Nodes.Add(tnode);
            lblLoading.Visible = false;
            progressBarLoading.Visible = false;
            // Expanding the node raises BeforeExpand, which loads its children on demand.
            tnode.Expand();
        }

        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            // A single "***" child is a placeholder for content that is not loaded yet; any other
            // set of children means the node is already filled.
            if (node.Nodes.Count != 1 || node.Nodes[0].Text != "***")
                return;
            // The placeholder is removed before loading. If loading fails, the node stays empty
            // and is not loaded again.
            node.Nodes.Clear();
            string path = node.Tag.ToString();
            try
            {
                if (Directory.Exists(path))
                {
                    // A folder source shows one node per .olm file. Each node gets its full path
                    // as Tag and a placeholder so that it also loads on demand.
                    foreach (string file in Directory.GetFiles(path, "*.olm"))
                    {
                        TreeNode olmNode = node.Nodes.Add(Path.GetFileName(file));
                        olmNode.Tag = path + "\\" + olmNode.Text;
                        olmNode.Nodes.Add("***");
                    }
                    return;
                }
                // Any other path is opened as a zip. Each mail folder path is split on '/' and
                // added level by level, with the name used as the key. A folder that appears in
                // many entries therefore reuses the same nodes instead of adding duplicates.
                using (ZipFile zip = new ZipFile(path))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        string folder = GetOlmMailFolder(entry.Name);
                        if (folder == null)
                            continue;
                        TreeNodeCollection nodes = node.Nodes;
                        foreach (string part in folder.Split('/'))
                            nodes = (nodes[part] ?? nodes.Add(part, part)).Nodes;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, strAppName);
            }
        }

        /// <summary>The mailbox and mail folder of a message entry ("a@example.com/Inbox/Projects"), or null for other entries.</summary>
        private static string GetOlmMailFolder(string entryName)
        {
            int iFolder = entryName.IndexOf(OlmMessagesFolder);
            int iFile = entryName.LastIndexOf('/');
            // Returns null when the marker is missing, when the file sits directly under the
            // marker with no folder between them (iFile would be at the marker's own trailing
            // slash), or when the name is not message_*.xml.
            if (iFolder == -1 || iFile < iFolder + OlmMessagesFolder.Length || !entryName.Substring(iFile + 1).StartsWith("message_") || !entryName.EndsWith(".xml"))
                return null;
            string mailbox = entryName.Substring(0, iFolder);
            // The "Accounts/" prefix is dropped so that the result starts with the mailbox
            // address.
            if (mailbox.StartsWith("Accounts/"))
                mailbox = mailbox.Substring("Accounts/".Length);
            return mailbox + "/" + entryName.Substring(iFolder + OlmMessagesFolder.Length, iFile - iFolder - OlmMessagesFolder.Length);
        }

        /// <summary>True when the tree node of this mail folder of the OLM file, or a node above it, is ticked.</summary>
        private bool IsOlmFolderSelected(string sourcePath, string folder)
        {
            if (folder == null)
                return false;
            string nodePath = sourcePath + "\\" + folder.Replace('/', '\\');
            // A tick on an ancestor also counts. The added "\\" stops a ticked "Inbox" from
            // matching a sibling such as "Inbox2".
            return ListSelectedPath.Exists(p => nodePath == p || nodePath.StartsWith(p + "\\"));
        }

        #endregion

        #region Options

        private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices follow the cmbFormat item list: 0 PST, 5 HTML, 11 Office 365, 12 MBOX, 14
            // Migration.
            iSelectedFormat = cmbFormat.SelectedIndex;
            strDestinationKind = (iSelectedFormat == 0 || iSelectedFormat == 12) ? "Desktop" : string.Empty;
            // The file naming choice is hidden and disabled for PST, HTML, Office 365 and MBOX.
            bool perMessageFiles = iSelectedFormat != 0 && iSelectedFormat != 5 && iSelectedFormat != 11 && iSelectedFormat != 12;
            cmbFileNaming.Visible = lblFileNaming.Visible = lblFileNamingInfo.Visible = perMessageFiles;
            cmbFileNaming.Enabled = perMessageFiles;
            // Office 365 uses the same place on the form as the destination path, so showing one
            // set of controls hides the other.
            bool office365 = iSelectedFormat == 11;
            lblOffice365User.Visible = txtOffice365User.Visible = office365;
            lblOffice365Password.Visible = txtOffice365Password.Visible = office365;
            lblDestination.Visible = lblDestinationInfo.Visible = !office365;
            txtDestinationPath.Visible = btnBrowseDestination.Visible = !office365;
            rbtnPST.Visible = iSelectedFormat == 0;
            btnCreate.Visible = iSelectedFormat == 12;
            button2.Visible = iSelectedFormat == 14;
        }

        private void cmbFileNaming_SelectedIndexChanged(object sender, EventArgs e)
        {
            iFileNaming = cmbFileNaming.SelectedIndex;
        }

        private void cmbAttachmentTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            iAttachmentTags = cmbAttachmentTags.SelectedIndex;
        }

        /// <summary>Migration settings: the base folder that the migration folder is made in.</summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                strMigrationBaseFolder = folderBrowserDialog.SelectedPath;
                // The flag records that a base folder was chosen through this dialog.
                blMigrationConfigured = true;
            }
        }

        #endregion

        #region Status

        private void SetStatus(int value)
        {
            // -1 means the Office 365 connection is being made; any other value is shown as a
            // number.
            SetStatusText(value == -1 ? "Status: Connecting to Office 365..." : "Status: " + value);
        }

        private void UpdateArchiveProgress(int value)
        {
            // -1 is shown before the archive is made; any other value means it is done.
            SetStatusText(value == -1 ? "Status: Creating the TGZ archive..." : "Status: The TGZ archive is written.");
        }

        private void UpdateNsfProgress(int value)
        {
            // The value is ignored; the text is always the same.
            SetStatusText("Status: Opening Lotus Notes...");
        }

        private void SetStatusText(string text)
        {
            // Calls from a worker thread are sent to the UI thread through Invoke, which waits
            // until the label has been set.
            if (panelStatus.InvokeRequired)
            {
                Invoke(new SetNotesLabelDelegate(SetStatusText), text);
                return;
            }
            lblStatus.Visible = true;
            lblStatus.Text = text;
        }

        /// <summary>Ends a run: the window is made ready for a new one and shows how many messages were written.</summary>
        private void _GetStatistics()
        {
            // The text is built from the counter before BackUpButtonsStats runs.
            string text = "Status: " + iCurrentMessageProcessed + " messages converted.";
            BackUpButtonsStats();
            SetStatusText(text);
        }

        #endregion

        #region Read the OLM file

        /// <summary>
        /// Reads the OLM (zip) file at sourcePath and writes each message of its ticked mail folders by mode:
        /// 0 PST folder, 1 MSG, 2 EML, 3 TXT, 4 DXL, 5 HTML, 6 XML, 7 DOC, 8 DOCX, 9 EML for the archive,
        /// 10 Notes documents, 11 Exchange upload, 12 one mbox per folder.
        /// </summary>
        private void ReadFolderStructure(int mode, FolderInfo pstFolder, string targetPath, string sourcePath, string folderPath)
        {
            // Holds the folders created for the current file, shared by every WriteMessage call
            // for it. For PST the keys end in "/"; for Exchange and mbox they are the bare folder
            // path.
            Dictionary<string, object> folders = new Dictionary<string, object>();
            SetLabel(1);
            try
            {
                using (ZipFile zip = new ZipFile(sourcePath))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        // Stop requests are checked once per zip entry, so a run ends after the
                        // message in progress.
                        if (blStopConversion)
                            break;
                        string folder = GetOlmMailFolder(entry.Name);
                        if (!IsOlmFolderSelected(sourcePath, folder))
                            continue;
                        if (!blCreateFolderStructure)
                            folder = folder.Substring(folder.IndexOf('/') + 1);
                        MailMessage message = ReadOlmMessage(zip, entry);
                        // The counter is raised before writing because file names, including
                        // sequence numbers, are built from it.
                        iCurrentMessageProcessed++;
                        SetNotesLabel(folder + "/" + message.Subject);
                        WriteMessage(mode, message, folder, folders, pstFolder, targetPath + "\\" + folder.Replace('/', '\\'));
                    }
                }
            }
            finally
            {
                // Mbox writers stay open across messages and are closed here, even when an
                // exception ends the loop.
                foreach (IDisposable writer in folders.Values.OfType<MboxrdStorageWriter>())
                    writer.Dispose();
            }
        }

        private void WriteMessage(int mode, MailMessage message, string folder, Dictionary<string, object> folders, FolderInfo pstFolder, string targetDir)
        {
            string file = targetDir + "\\" + GetFileName(message, iCurrentMessageProcessed);
            // Only the file-per-message modes 1 to 9 need the target directory; the other modes
            // create their own storage.
            if (mode != 0 && mode < 10)
                Directory.CreateDirectory(targetDir);
            switch (mode)
            {
                case 0:
                    string path = string.Empty;
                    // Builds the PST folder chain one level at a time. For "Inbox/Projects",
                    // "Inbox/" is added under pstFolder and "Inbox/Projects/" under
                    // folders["Inbox/"]. Later messages reuse the stored FolderInfo.
                    foreach (string part in folder.Split('/'))
                    {
                        if (!folders.ContainsKey(path + part + "/"))
                            folders[path + part + "/"] = ((FolderInfo)(path.Length == 0 ? pstFolder : folders[path])).AddSubFolder(part);
                        path += part + "/";
                    }
                    ((FolderInfo)folders[path]).AddMessage(MapiMessage.FromMailMessage(message));
                    break;
                case 1:
                    MapiMessage.FromMailMessage(message).Save(GetUniquePath(file, ".msg"));
                    break;
                case 2:
                case 9:
                    message.Save(GetUniquePath(file, ".eml"), Aspose.Email.SaveOptions.DefaultEml);
                    break;
                case 3:
                    File.WriteAllText(GetUniquePath(file, ".txt"), GetMessageText(message, true));
                    break;
                case 4:
                    XNamespace dxl = "http://www.lotus.com/dxl";
                    // Writes a Notes DXL Memo document. Recipients become text lists and each body
                    // line becomes a par element with its trailing '\r' removed.
                    new XDocument(new XElement(dxl + "document", new XAttribute("form", "Memo"),
                        DxlItem(dxl, "Form", new XElement(dxl + "text", "Memo")),
                        DxlItem(dxl, "Subject", new XElement(dxl + "text", message.Subject)),
                        DxlItem(dxl, "From", new XElement(dxl + "text", message.From)),
                        DxlItem(dxl, "SendTo", new XElement(dxl + "textlist", message.To.Select(a => new XElement(dxl + "text", a)))),
                        DxlItem(dxl, "CopyTo", new XElement(dxl + "textlist", message.CC.Select(a => new XElement(dxl + "text", a)))),
                        DxlItem(dxl, "PostedDate", new XElement(dxl + "datetime", message.Date.ToString("yyyyMMdd'T'HHmmss',00'"))),
                        DxlItem(dxl, "Body", new XElement(dxl + "richtext", message.Body.Split('\n').Select(l => new XElement(dxl + "par", l.TrimEnd('\r')))))))
                        .Save(GetUniquePath(file, ".dxl"));
                    break;
                case 5:
                    // The HTML body is used as it is; without one, the plain body is escaped and
                    // wrapped in pre. The header block above it is always escaped text.
                    string body = message.HtmlBody.Length > 0 ? message.HtmlBody : "<pre>" + SecurityElement.Escape(message.Body) + "</pre>";
                    File.WriteAllText(GetUniquePath(file, ".html"), "<html><head><meta charset=\"utf-8\"><title>" + SecurityElement.Escape(message.Subject) + "</title></head><body><pre>"
                        + SecurityElement.Escape(GetMessageText(message, false)) + "</pre><hr/>" + body + "</body></html>");
                    break;
                case 6:
                    new XElement("message", new XElement("Subject", message.Subject), new XElement("From", message.From),
                        new XElement("To", message.To.ToString()), new XElement("CC", message.CC.ToString()), new XElement("Bcc", message.Bcc.ToString()),
                        new XElement("Date", message.Date.ToString("s")), new XElement("MessageId", message.MessageId),
                        new XElement("Body", message.Body), new XElement("HtmlBody", message.HtmlBody),
                        new XElement("Attachments", message.Attachments.Select(a => new XElement("Attachment", a.Name))))
                        .Save(GetUniquePath(file, ".xml"));
                    break;
                case 7:
                case 8:
                    // The text is written to a temp file because MyOffice converts from file to
                    // file. The temp file is deleted after the DOC or DOCX is saved.
                    string textFile = Path.GetTempFileName();
                    File.WriteAllText(textFile, GetMessageText(message, true));
                    MyOffice.ConvertFile(textFile, GetUniquePath(file, mode == 7 ? ".doc" : ".docx"), mode == 7 ? SautinSoft.UseOffice.eDirection.TXT_to_DOC : SautinSoft.UseOffice.eDirection.TXT_to_DOCX);
                    File.Delete(textFile);
                    break;
                case 10:
                    // Each message becomes a Memo document that is saved in the Notes database and
                    // then filed in the folder with backslash separators.
                    MyNotesDocument = MyMailFileDatabase.CreateDocument();
                    MyNotesDocument.ReplaceItemValue("Form", "Memo");
                    MyNotesDocument.ReplaceItemValue("Subject", message.Subject);
                    MyNotesDocument.ReplaceItemValue("From", message.From);
                    MyNotesDocument.ReplaceItemValue("SendTo", message.To);
                    MyNotesDocument.ReplaceItemValue("CopyTo", message.CC);
                    MyNotesDocument.ReplaceItemValue("PostedDate", message.Date);
                    MyNotesDocument.ReplaceItemValue("Body", message.Body);
                    MyNotesDocument.Save(true, false);
                    MyNotesDocument.PutInFolder(folder.Replace('/', '\\'));
                    break;
                case 11:
                    // The Exchange folder is created once per folder path under myFolder, and
                    // later messages in it are appended using its stored Uri.
                    if (!folders.ContainsKey(folder))
                        folders[folder] = Client.CreateFolder(myFolder.Uri, folder);
                    Client.AppendMessage(((ExchangeFolderInfo)folders[folder]).Uri, message);
                    SetLabel(iCurrentMessageProcessed);
                    break;
                case 12:
                    if (!folders.ContainsKey(folder))
                    {
                        // Mbox nesting: with target "D:\Out" and folder "Inbox/Projects",
                        // targetDir "D:\Out\Inbox\Projects" loses its last 14 characters, giving
                        // "D:\Out\", and becomes "D:\Out\Inbox.sbd\Projects". The Replace that
                        // built targetDir kept the same length, which is why that cut works.
                        string mbox = targetDir.Substring(0, targetDir.Length - folder.Length) + folder.Replace("/", ".sbd\\");
                        // Only the parent directory is created; the last path part is the mbox
                        // file itself.
                        Directory.CreateDirectory(mbox.Substring(0, mbox.LastIndexOf('\\')));
                        folders[folder] = new MboxrdStorageWriter(mbox, false);
                    }
                    ((MboxrdStorageWriter)folders[folder]).WriteMessage(message);
                    break;
            }
        }

        private static XElement DxlItem(XNamespace dxl, string name, XElement value)
        {
            return new XElement(dxl + "item", new XAttribute("name", name), value);
        }

        private static string GetUniquePath(string file, string extension)
        {
            // Never overwrites: if "x.msg" exists, it tries "x_1.msg", then "x_2.msg", and so on,
            // until a free name is found.
            string path = file + extension;
            for (int i = 1; File.Exists(path); i++)
                path = file + "_" + i + extension;
            return path;
        }

        /// <summary>The message's headers and text; with attachments, each listed with its file type tag.</summary>
        private string GetMessageText(MailMessage message, bool withBody)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("From: " + message.From).AppendLine("To: " + message.To);
            if (message.CC.Count > 0)
                text.AppendLine("Cc: " + message.CC);
            text.AppendLine("Date: " + message.Date.ToString("ddd, dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture)).AppendLine("Subject: " + message.Subject);
            if (withBody)
            {
                text.AppendLine().AppendLine(message.Body);
                foreach (Attachment attachment in message.Attachments)
                    text.AppendLine("Attachment: " + (GetFileTypeTag(attachment.Name) + " " + attachment.Name).Trim());
            }
            return text.ToString();
        }

        private static MailMessage ReadOlmMessage(ZipFile zip, ZipEntry entry)
        {
            XElement email;
            using (Stream stream = zip.GetInputStream(entry))
                email = XDocument.Load(stream).Root.Element("email");
            MailMessage message = new MailMessage();
            message.Subject = (string)email.Element("OPFMessageCopySubject") ?? string.Empty;
            // The sender is the first From address, or else the first Sender address, or null if
            // neither exists.
            message.From = ReadOlmAddresses(email, "OPFMessageCopyFromAddresses").Concat(ReadOlmAddresses(email, "OPFMessageCopySenderAddress")).FirstOrDefault();
            message.To.AddRange(ReadOlmAddresses(email, "OPFMessageCopyToAddresses"));
            message.CC.AddRange(ReadOlmAddresses(email, "OPFMessageCopyCCAddresses"));
            message.Bcc.AddRange(ReadOlmAddresses(email, "OPFMessageCopyBCCAddresses"));
            // The sent time is used first and the received time second. If neither exists, Date is
            // not set.
            string date = (string)email.Element("OPFMessageCopySentTime") ?? (string)email.Element("OPFMessageCopyReceivedTime");
            if (date != null)
                message.Date = DateTime.Parse(date, CultureInfo.InvariantCulture);
            message.Body = (string)email.Element("OPFMessageCopyBody") ?? string.Empty;
            message.HtmlBody = (string)email.Element("OPFMessageCopyHTMLBody") ?? string.Empty;
            message.MessageId = (string)email.Element("OPFMessageCopyMessageID") ?? string.Empty;
            foreach (XElement attachment in email.Descendants("messageAttachment"))
            {
                // An attachment's URL names another entry in the same zip. If that entry is
                // missing, the attachment is skipped.
                ZipEntry data = zip.GetEntry((string)attachment.Attribute("OPFAttachmentURL") ?? string.Empty);
                if (data == null)
                    continue;
                MemoryStream content = new MemoryStream();
                using (Stream stream = zip.GetInputStream(data))
                    stream.CopyTo(content);
                message.Attachments.Add(new Attachment(content, (string)attachment.Attribute("OPFAttachmentName"), (string)attachment.Attribute("OPFAttachmentContentType")));
            }
            return message;
        }

        private static IEnumerable<MailAddress> ReadOlmAddresses(XElement email, string name)
        {
            // Reads every emailAddress child of every element with that name and takes the address
            // and display name from attributes. The sequence is evaluated lazily.
            return email.Elements(name).Elements("emailAddress").Select(a =>
                new MailAddress((string)a.Attribute("OPFContactEmailAddressAddress"), (string)a.Attribute("OPFContactEmailAddressName")));
        }

        #endregion

        #region Backup, Migration, Google IMAP XML

        /// <summary>Backup: copies each selected OLM file into the Backup folder and writes its ticked folders as MSG files under the time-stamped folder.</summary>
        private void BackupOLM()
        {
            try
            {
                // The stop flag is checked between files as well as inside ReadFolderStructure.
                for (int index = 0; index < srcMboxFiles.Count && !blStopConversion; index++)
                {
                    string sourceFilePath = srcMboxFiles[index].ToString();
                    string targetDirName = sourceFilePath.Substring(sourceFilePath.LastIndexOf('\\') + 1);
                    // The file name is appended to the destination text without a separator, so
                    // that text must already end in a separator.
                    File.Copy(sourceFilePath, txtDestinationPath.Text + targetDirName, true);
                    Directory.CreateDirectory(strBackupFolder + targetDirName);
                    // Mode 1 writes the ticked folders as MSG files into a folder named after the
                    // OLM file.
                    ReadFolderStructure(1, null, strBackupFolder + targetDirName, sourceFilePath, "");
                }
                // The message reports "Aborted" or "Complete" depending on whether a stop was
                // requested.
                string dispMesg = (blStopConversion ? "Aborted, " : "Complete, ") + "To your destination folder " + txtDestinationPath.Text.Trim();
                _GetStatistics();
                TopMostMessageBox.Show(dispMesg, strAppName);
                if (Directory.Exists(strBackupFolder))
                    Process.Start(EncodedStrings.Get(11837), strBackupFolder.TrimEnd('\\'));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // On failure, the buttons are restored without the statistics line.
                BackUpButtonsStats();
            }
        }

        /// <summary>Migration: the ticked folders, with their whole folder structure, as EML files into the migration folder.</summary>
        private void MigrateOLM()
        {
            // Keeps the mailbox as the first folder level, so that ReadFolderStructure does not
            // strip it.
            blCreateFolderStructure = true;
            EMLButton_OnClick();
        }

        /// <summary>Gathers the ticked mailboxes and folders with their message counts.</summary>
        private void GetGoogleImapFolders()
        {
            GoogleImapFolders.Clear();
            foreach (string sourceFilePath in srcMboxFiles)
            {
                using (ZipFile zip = new ZipFile(sourceFilePath))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        string folder = GetOlmMailFolder(entry.Name);
                        if (IsOlmFolderSelected(sourceFilePath, folder))
                        {
                            int count;
                            // TryGetValue leaves count at 0 for a new key. The same folder found
                            // in several OLM files adds up into one count.
                            GoogleImapFolders.TryGetValue(folder, out count);
                            GoogleImapFolders[folder] = count + 1;
                        }
                    }
                }
            }
        }

        /// <summary>Writes GoogleImap.xml into the destination: one entry per mailbox, one per folder, the folder given as a Google label.</summary>
        private void WriteGoogleImapXml()
        {
            try
            {
                XElement root = new XElement("GoogleImap");
                foreach (KeyValuePair<string, int> folder in GoogleImapFolders)
                {
                    string mailbox = folder.Key.Substring(0, folder.Key.IndexOf('/'));
                    // The keys are sorted, but the existing Mailbox element is still looked up by
                    // name, so each mailbox appears only once.
                    XElement mailboxElement = root.Elements("Mailbox").FirstOrDefault(m => (string)m.Attribute("Name") == mailbox);
                    if (mailboxElement == null)
                        root.Add(mailboxElement = new XElement("Mailbox", new XAttribute("Name", mailbox)));
                    mailboxElement.Add(new XElement("Folder", new XAttribute("Label", folder.Key.Substring(mailbox.Length + 1)), new XAttribute("Messages", folder.Value)));
                }
                Directory.CreateDirectory(txtDestinationPath.Text);
                // The file is always named GoogleImap.xml and overwrites an earlier one at the
                // same path.
                string xmlPath = txtDestinationPath.Text + "\\GoogleImap.xml";
                root.Save(xmlPath);
                TopMostMessageBox.Show("Google IMAP XML created: " + xmlPath, strAppName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, strAppName);
            }
        }

        #endregion
    }
}
