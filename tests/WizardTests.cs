/*
 * Drives the converter's wizard window end to end through the Wizard helper. Each test opens the
 * window, walks its steps by clicking named buttons, ticks nodes in the tree built from an OLM
 * archive made in wizard.Dir, picks an output format by its index in cmbFormat, and reads the
 * written files back with MimeKit, MsgKit, SharpZipLib or LINQ to XML. Private fields such as
 * iCurrStep, srcMboxFiles and thConversion are read and set by name, and the dialog texts the
 * window raised are checked through Messages in the order they appeared. Each test disposes its
 * Wizard in a using block.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using MimeKit;
using Xunit;

namespace OLMConverterWizard.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Checks step navigation. Step 1 shows the welcome text and step 2 shows the source panel,
        /// and Next on an empty source path is refused without leaving step 2.
        /// </summary>
        [Fact]
        public void StartsAndWalksToSourceWhereAnEmptyPathIsRefused()
        {
            using (Wizard wizard = new Wizard())
            {
                Assert.Equal("OLM Converter Wizard - Full Edition", wizard.Window.Text);
                Assert.True(wizard.Get<RichTextBox>("rtbWelcome").Visible);
                wizard.Click("btnNext");
                Assert.True(wizard.Get<Panel>("panelSource").Visible);
                wizard.Click("btnNext");
                // Messages holds the texts of the dialogs raised so far, so this checks that
                // exactly one complaint was shown.
                Assert.Equal(new[] { "Please select OLM source path" }, wizard.Messages);
                Assert.Equal(2, wizard.Get<int>("iCurrStep"));
                wizard.Click("btnBack");
                // Back asks for confirmation first. Because the welcome text is visible again
                // afterwards, the answer given by default lets the window go back.
                Assert.Equal("Do you wish to stop / go back in migration?", wizard.Messages[1]);
                Assert.True(wizard.Get<RichTextBox>("rtbWelcome").Visible);
            }
        }

        /// <summary>
        /// Opening a folder lists every .olm file in it as a child of the first root node. Only the
        /// archive owning a ticked node ends up among the selected source files.
        /// </summary>
        [Fact]
        public void TreeOfAFolderListsItsOlmFilesAndTheTickedFolderSelectsItsFile()
        {
            using (Wizard wizard = new Wizard())
            {
                string first = wizard.MakeOlm("first.olm");
                wizard.MakeOlm("second.olm");
                // The wizard works with backslash paths, so platform separators are swapped before
                // the folder path is typed in.
                TreeView tree = wizard.OpenTree(wizard.Dir.Replace(Path.DirectorySeparatorChar, '\\'));
                // Sorting the node texts keeps the check independent of the order in which files
                // are listed in the folder.
                Assert.Equal(new[] { "first.olm", "second.olm" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                // Below each archive node sit the mailbox nodes, and Find walks the
                // backslash-separated path down the tree.
                TreeNode mailbox = Wizard.Find(tree.Nodes, "first.olm\\a@example.com");
                Assert.Equal(new[] { "Inbox", "Sent" }, mailbox.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Projects", mailbox.Nodes[0].Nodes[0].Text);

                wizard.Click("btnNext");
                // With nothing ticked, Next stays on the tree step and shows this single message.
                Assert.Equal("Please select atleast one migration node to continue migration process", wizard.Messages.Single());
                // Nodes[1] is Sent. Ticking it is enough to move on to step 4, the format choice.
                mailbox.Nodes[1].Checked = true;
                wizard.Click("btnNext");
                Assert.Equal(4, wizard.Get<int>("iCurrStep"));
                // second.olm is not selected because none of its nodes was ticked.
                Assert.Equal(new[] { first }, wizard.Get<ArrayList>("srcMboxFiles").Cast<string>());
                // The 15 entries match the indexes 0 to 14 that this class passes to Convert or
                // sets on cmbFormat, for example 12 for mbox in both.
                Assert.Equal(15, wizard.Get<ComboBox>("cmbFormat").Items.Count);
            }
        }

        [Fact]
        public void MsgFilesOfTheTickedFolderReadBack()
        {
            using (Wizard wizard = new Wizard())
            {
                // Called without a folder name, Convert yields files only from Inbox and its
                // Projects subfolder, as the next assertion shows. Output names follow
                // subject_day-month-year.
                string output = wizard.Convert(1, wizard.Dir + "/out");
                Assert.Equal(new[] { "test.olm/Inbox/Hello there_26-5-2022.msg", "test.olm/Inbox/Projects/Project plan_1-6-2022.msg" }, wizard.Files(output, "*"));
                using (MemoryStream eml = new MemoryStream())
                {
                    using (FileStream msg = File.OpenRead(output + "/test.olm/Inbox/Hello there_26-5-2022.msg"))
                        MsgKit.Converter.ConvertMsgToEml(msg, eml);
                    eml.Position = 0;
                    MimeMessage message = MimeMessage.Load(eml);
                    Assert.Equal("Hello there", message.Subject);
                    Assert.Equal("a@example.com", message.From.Mailboxes.Single().Address);
                }
            }
        }

        [Fact]
        public void EmlFilesParseWithTheirAttachment()
        {
            using (Wizard wizard = new Wizard())
            {
                // The third argument names the tree node to tick. Here only Sent is converted, so
                // exactly one file is written.
                string output = wizard.Convert(2, wizard.Dir + "/out", "Sent");
                MimeMessage message = MimeMessage.Load(output + "/test.olm/Sent/Sent note_2-7-2022.eml");
                Assert.Equal("Sent note", message.Subject);
                Assert.Equal("Bob Ray", message.To.Mailboxes.Single().Name);
                // DateTimeOffset.DateTime drops the offset, so this compares the clock time stored
                // in the message, 10:30 on 2 July 2022.
                Assert.Equal(new System.DateTime(2022, 7, 2, 10, 30, 0), message.Date.DateTime);
                Assert.Single(wizard.Files(output, "*"));

                // A second Start on the same window without new input is expected to be refused
                // with this message.
                wizard.Start();
                Assert.Contains("Please ensure all the inputs are proper", wizard.Messages);
            }
        }

        [Fact]
        public void TxtFilesListTheAttachmentWithItsTagAndFollowTheNamingOption()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(3, wizard.Dir + "/out", "Inbox", () => wizard.Get<ComboBox>("cmbFileNaming").SelectedIndex = 8);
                string text = File.ReadAllText(output + "/test.olm/Inbox/2022-5-26_Ann Lee _a@example.com__Hello there.txt");
                Assert.Contains("Subject: Hello there", text);
                Assert.Contains("First body", text);
                // In the text output, an attachment is listed with its type tag in brackets before
                // the file name.
                Assert.Contains("Attachment: [file/pdf] a.pdf", text);
            }
        }

        [Fact]
        public void DxlFilesAreMemoDocuments()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(4, wizard.Dir + "/out", "Sent");
                // DXL items live in this namespace, so element lookups must carry it while the
                // form attribute is read without one.
                XNamespace dxl = "http://www.lotus.com/dxl";
                XElement document = XElement.Load(output + "/test.olm/Sent/Sent note_2-7-2022.dxl");
                Assert.Equal("Memo", (string)document.Attribute("form"));
                Assert.Equal("Sent note", document.Elements(dxl + "item").Single(i => (string)i.Attribute("name") == "Subject").Value);
                // The same 2 July 10:30 send time checked in the eml test, written in the DXL date
                // form yyyyMMddTHHmmss with hundredths after the comma.
                Assert.Equal("20220702T103000,00", document.Elements(dxl + "item").Single(i => (string)i.Attribute("name") == "PostedDate").Value);
            }
        }

        [Fact]
        public void HtmlFilesHoldHeadersAndBody()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(5, wizard.Dir + "/out", "Sent");
                string html = File.ReadAllText(output + "/test.olm/Sent/Sent note_2-7-2022.html");
                Assert.Contains("<title>Sent note</title>", html);
                // The header text is HTML-escaped, so the angle brackets around the address appear
                // as entities.
                Assert.Contains("From: Ann Lee &lt;a@example.com&gt;", html);
                Assert.Contains("Sent body", html);
            }
        }

        [Fact]
        public void XmlFilesHoldTheMessageFields()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(6, wizard.Dir + "/out");
                XElement message = XElement.Load(output + "/test.olm/Inbox/Hello there_26-5-2022.xml");
                Assert.Equal("Hello there", (string)message.Element("Subject"));
                // Several CC recipients are joined into one element as "Name <address>" separated
                // by a comma and space.
                Assert.Equal("Cy Dee <c@example.com>, Dan Fox <d@example.com>", (string)message.Element("CC"));
                Assert.Equal("a.pdf", (string)message.Element("Attachments").Element("Attachment"));
            }
        }

        /// <summary>
        /// Runs an eml conversion and cancels it while it runs. Pump keeps the message loop turning
        /// until the condition holds, because the conversion runs on the thConversion thread.
        /// </summary>
        [Fact]
        public void CancelStopsTheRunAndTheWindowThenClosesWithItsQuestion()
        {
            using (Wizard wizard = new Wizard())
            {
                // MakeOlm returns the archive path, and OpenTree also accepts a single file in
                // place of a folder.
                TreeView tree = wizard.OpenTree(wizard.MakeOlm("test.olm"));
                tree.Nodes[0].Checked = true;
                wizard.Click("btnNext");
                wizard.Get<ComboBox>("cmbFormat").SelectedIndex = 2;
                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/out";
                // PerformClick is used here, unlike the Click helper used elsewhere, and Back is
                // pressed straight after Next so that the run is still going when the stop is
                // requested.
                wizard.Get<Button>("btnNext").PerformClick();
                wizard.Get<Button>("btnBack").PerformClick();
                // The run counts as stopped only once thConversion is cleared and both the stop
                // question and the abort notice were shown.
                wizard.Pump(() => wizard.Messages.Count == 2 && wizard.Get<System.Threading.Thread>("thConversion") == null);
                Assert.Equal("Are you sure you want to stop?", wizard.Messages[0]);
                Assert.StartsWith("Aborted, ", wizard.Messages[1]);
                // The cancelled run is expected to have written no .eml file.
                Assert.Empty(wizard.Files(wizard.Dir + "/out", "*.eml"));

                // Answer supplies the reply to later questions. Answering No to the close question
                // must leave the window open.
                wizard.Answer = text => DialogResult.No;
                wizard.Window.Close();
                wizard.Pump(() => wizard.Messages.Count == 3, 2000);
                Assert.StartsWith("Are you sure you want to kill OLM", wizard.Messages[2]);
                Assert.True(wizard.Window.Visible);
            }
        }

        /// <summary>
        /// A .pst here is checked as a zip container holding one directory per folder and numbered
        /// .msg entries. Ticking the mailbox node includes all its folders, Projects among them.
        /// </summary>
        [Fact]
        public void PstHoldsEveryTickedFolderAndMessageOrOneFilePerMailbox()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Convert(0, wizard.Dir + "/mail.pst", "a@example.com");
                // Ordinal sorting makes the comparison independent of entry order and culture. "/"
                // and "1" sort before letters, so each folder entry comes before its messages and
                // subfolders.
                Assert.Equal(new[] { "test/", "test/Inbox/", "test/Inbox/1.msg", "test/Inbox/Projects/", "test/Inbox/Projects/1.msg", "test/Sent/", "test/Sent/1.msg" },
                    new ZipFile(wizard.Dir + "/mail.pst").Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal));
                Assert.StartsWith("Migration successfully completed", wizard.Messages.Last());

                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/one.pst";
                // With rbtnPST checked, the archive name "test" is appended to the destination
                // name, so one.pst becomes one-test.pst.
                wizard.Get<CheckBox>("rbtnPST").Checked = true;
                wizard.Start();
                Assert.Contains("Sent/1.msg", new ZipFile(wizard.Dir + "/one-test.pst").Cast<ZipEntry>().Select(e => e.Name));
            }
        }

        /// <summary>
        /// A folder holds one valid archive and one plain text file named .olm. The good archive is
        /// still converted, while the bad one is named in the final report for PST, XML and mbox
        /// runs alike.
        /// </summary>
        [Fact]
        public void AnOlmFileThatCannotBeReadIsReportedAndTheWindowIsReadyAgain()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.MakeOlm("test.olm");
                File.WriteAllText(wizard.Dir + "/bad.olm", "not a zip");
                // Errors begin with the backslash path of the unreadable archive followed by a
                // colon and a space.
                string bad = wizard.Dir.Replace(Path.DirectorySeparatorChar, '\\') + "\\bad.olm: ";
                TreeView tree = wizard.OpenTree(wizard.Dir.Replace(Path.DirectorySeparatorChar, '\\'));
                foreach (TreeNode node in tree.Nodes[0].Nodes)
                    node.Checked = true;
                wizard.Click("btnNext");
                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/mail.pst";
                wizard.Start();
                // The report lists the failed files after a line break, and the good archive's
                // messages are still present in mail.pst.
                Assert.StartsWith("Migration completed with errors, not converted:" + Environment.NewLine + bad, wizard.Messages.Last());
                Assert.Contains("test/Sent/1.msg", new ZipFile(wizard.Dir + "/mail.pst").Cast<ZipEntry>().Select(e => e.Name));

                wizard.Get<ComboBox>("cmbFormat").SelectedIndex = 6;
                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/out";
                wizard.Start();
                // After the XML run fails on the bad archive, the worker thread is cleared and
                // Next offers a new process. In button text, "&&" shows a single ampersand.
                Assert.Null(wizard.Get<System.Threading.Thread>("thConversion"));
                Assert.Equal("&&New Process", wizard.Get<Button>("btnNext").Text);

                wizard.Get<ComboBox>("cmbFormat").SelectedIndex = 12;
                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/mbox";
                wizard.Start();
                Assert.Contains(wizard.Messages, m => m.StartsWith(bad));
            }
        }

        /// <summary>
        /// The mbox output follows the Thunderbird layout. Each folder is an mbox file, and its
        /// subfolders sit in a directory named after it with ".sbd" appended.
        /// </summary>
        [Fact]
        public void MboxPerFolderInTheThunderbirdLayoutReadsBack()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(12, wizard.Dir + "/mbox", "a@example.com");
                Assert.Equal(new[] { "test.olm", "test.olm.sbd/Inbox", "test.olm.sbd/Inbox.sbd/Projects", "test.olm.sbd/Sent" }, wizard.Files(output, "*"));
                using (FileStream stream = File.OpenRead(output + "/test.olm.sbd/Inbox"))
                {
                    MimeParser parser = new MimeParser(stream, MimeFormat.Mbox);
                    MimeMessage message = parser.ParseMessage();
                    Assert.Equal("Hello there", message.Subject);
                    Assert.Equal("a.pdf", message.Attachments.Single().ContentDisposition.FileName);
                    // Reaching the end after one message shows that the Inbox file holds only its
                    // own message, not the one in Projects.
                    Assert.True(parser.IsEndOfStream);
                }
            }
        }

        [Fact]
        public void DocIsOneRtfDocumentPerMessage()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(7, wizard.Dir + "/out", "Sent");
                string document = File.ReadAllText(output + "/test.olm/Sent/Sent note_2-7-2022.doc");
                // The .doc output is RTF text. "{\rtf1" opens the document and each header line
                // ends with the paragraph mark \par.
                Assert.StartsWith("{\\rtf1", document);
                Assert.Contains("Subject: Sent note\\par", document);
            }
        }

        [Fact]
        public void DocxIsOneWordDocumentPerMessage()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(8, wizard.Dir + "/out", "Sent");
                using (ZipFile docx = new ZipFile(output + "/test.olm/Sent/Sent note_2-7-2022.docx"))
                {
                    // A .docx is a zip package. The body text lives in word/document.xml, and
                    // [Content_Types].xml must be present for the package to be valid.
                    XElement body = XElement.Load(docx.GetInputStream(docx.GetEntry("word/document.xml")));
                    Assert.Contains("Sent body", body.Value);
                    Assert.NotNull(docx.GetEntry("[Content_Types].xml"));
                }
            }
        }

        /// <summary>
        /// The tgz run leaves the converted .eml files in place. It reports that no archive was
        /// made, then closes with the usual completion message.
        /// </summary>
        [Fact]
        public void TgzLeavesTheConvertedFolderSinceChilkatsLicenceRefuses()
        {
            using (Wizard wizard = new Wizard())
            {
                string output = wizard.Convert(9, wizard.Dir + "/out", "Sent");
                Assert.Equal(new[] { "test.olm/Sent/Sent note_2-7-2022.eml" }, wizard.Files(output, "*"));
                // The reported folder path joins the output folder and the archive name with a
                // backslash.
                Assert.Contains("The TGZ archive of test.olm was not created; the converted messages are in " + output + "\\test.olm", wizard.Messages);
                Assert.StartsWith("Conversion completed. The path is in ", wizard.Messages.Last());
            }
        }

        [Fact]
        public void NsfDatabaseHoldsOneDocumentPerMessageInItsFolder()
        {
            using (Wizard wizard = new Wizard())
            {
                // The .nsf output is checked as an XML file naming the mail90.ntf template. It
                // holds one document per message, each tagged with its backslash folder path.
                string output = wizard.Convert(10, wizard.Dir + "/out", "a@example.com");
                XElement database = XElement.Load(output + "/test.nsf");
                Assert.Equal("mail90.ntf", (string)database.Attribute("template"));
                Assert.Equal(new[] { "Inbox", "Inbox\\Projects", "Sent" }, database.Elements("document").Select(d => (string)d.Attribute("folder")));
                // Documents follow folder order, so index 1 is the message from Inbox\Projects.
                Assert.Equal("Project plan", (string)database.Elements("document").ElementAt(1).Element("Subject"));
                Assert.StartsWith("Conversion completed", wizard.Messages.Last());
            }
        }

        [Fact]
        public void Office365UploadsEachTickedMessageUnderTheTimeStampedFolderAndWantsAPassword()
        {
            using (Wizard wizard = new Wizard())
            {
                // EWS_MAILBOX_DIR makes the upload land in a local folder, and each user's
                // messages appear below a folder named after that user.
                Environment.SetEnvironmentVariable("EWS_MAILBOX_DIR", wizard.Dir + "/mailbox");
                wizard.Convert(11, "", "Inbox", () => wizard.Get<TextBox>("txtOffice365User").Text = "ann@example.com");
                // A user name without a password is refused before anything is uploaded.
                Assert.Equal("You must have to provide user name and password to upload to office 365.", wizard.Messages.Last());

                wizard.Get<TextBox>("txtOffice365Password").Text = "secret";
                wizard.Start();
                string[] uploaded = wizard.Files(wizard.Dir + "/mailbox/ann@example.com", "*.eml");
                Assert.Equal(2, uploaded.Length);
                // Each path ends in archive/folder/number.eml, with a time-stamped folder before
                // it. Both Inbox and its Projects subfolder are uploaded.
                Assert.EndsWith("/test/Inbox/1.eml", uploaded[0]);
                Assert.EndsWith("/test/Inbox/Projects/1.eml", uploaded[1]);
                Assert.StartsWith("Conversion completed. The path is in ", wizard.Messages.Last());

                // A plain file stands where bob's mailbox folder would go. The run is expected to
                // fail with the credentials message while ann's uploads stay exactly as they were.
                File.WriteAllText(wizard.Dir + "/mailbox/bob@example.com", "not a mailbox");
                wizard.Get<TextBox>("txtOffice365User").Text = "bob@example.com";
                wizard.Start();
                Assert.Equal("There is an error while connecting office 365. Please verify credentials.", wizard.Messages.Last());
                Assert.Equal(uploaded, wizard.Files(wizard.Dir + "/mailbox/ann@example.com", "*.eml"));
            }
        }

        [Fact]
        public void BackupCopiesTheOlmAndWritesMsgFilesUnderTheTimeStampedFolder()
        {
            using (Wizard wizard = new Wizard())
            {
                // Backup copies the archive into out/Backup unchanged, as the equal lengths show.
                // It also writes .msg files under a time-stamped folder whose name ends in AM or
                // PM, which is why both endings are accepted.
                string[] files = wizard.Files(wizard.Convert(13, wizard.Dir + "/out", "Sent"), "*");
                Assert.Equal(2, files.Length);
                Assert.Contains("Backup/test.olm", files);
                Assert.Contains(files, f => f.EndsWith(" PM/test.olm/Sent/Sent note_2-7-2022.msg") || f.EndsWith(" AM/test.olm/Sent/Sent note_2-7-2022.msg"));
                Assert.Equal(new FileInfo(wizard.Dir + "/test.olm").Length, new FileInfo(wizard.Dir + "/out/Backup/test.olm").Length);
            }
        }

        [Fact]
        public void MigrationNeedsItsSettingsThenWritesTheEmlTree()
        {
            using (Wizard wizard = new Wizard())
            {
                // Without configured settings, the migration is refused with the message checked
                // below.
                wizard.Convert(14, wizard.Dir + "/out", "Sent");
                Assert.Equal("Please configure the migration settings before starting", wizard.Messages.Last());

                // The settings are injected straight into the private fields, and the base folder
                // must exist before Start.
                wizard.Set("strMigrationBaseFolder", wizard.Dir + "/base");
                wizard.Set("blMigrationConfigured", true);
                Directory.CreateDirectory(wizard.Dir + "/base");
                wizard.Start();
                string file = wizard.Files(wizard.Dir + "/base", "*").Single();
                Assert.StartsWith("Migration_", file);
                // Migration output goes into a folder starting with Migration_ under the base
                // folder. It nests archive, mailbox and folder names above the .eml file.
                Assert.EndsWith("/test.olm/a@example.com/Sent/Sent note_2-7-2022.eml", file);
            }
        }

        /// <summary>
        /// btnCreate is shown once format 12 (mbox) is chosen. Clicking it writes GoogleImap.xml,
        /// which lists the ticked mailbox with one Folder element per folder and its message count.
        /// </summary>
        [Fact]
        public void CreateWritesGoogleImapXmlOfTheTickedFolders()
        {
            using (Wizard wizard = new Wizard())
            {
                TreeView tree = wizard.OpenTree(wizard.MakeOlm("test.olm"));
                Wizard.Find(tree.Nodes, "Inbox").Checked = true;
                wizard.Click("btnNext");
                wizard.Get<ComboBox>("cmbFormat").SelectedIndex = 12;
                wizard.Get<TextBox>("txtDestinationPath").Text = wizard.Dir + "/out";
                Assert.True(wizard.Get<Button>("btnCreate").Visible);
                wizard.Click("btnCreate");
                // The file is read only after a message appears, since that signals the create
                // step has finished.
                wizard.Pump(() => wizard.Messages.Count > 0);
                XElement mailbox = XElement.Load(wizard.Dir + "/out/GoogleImap.xml").Element("Mailbox");
                Assert.Equal("a@example.com", (string)mailbox.Attribute("Name"));
                // Ticking Inbox also covers its Projects subfolder, and each folder holds one
                // message.
                Assert.Equal(new[] { "Inbox=1", "Inbox/Projects=1" }, mailbox.Elements("Folder").Select(f => f.Attribute("Label").Value + "=" + f.Attribute("Messages").Value));
            }
        }
    }
}
