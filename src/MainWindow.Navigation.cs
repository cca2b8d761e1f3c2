/*
 * Drives the wizard's forward and backward moves. The Next handler checks each step and collects
 * the checked tree paths into srcMboxFiles. On the last step it picks a worker by the numeric
 * iSelectedFormat and strDestinationKind. iCurrStep holds the current page: Next raises it and
 * calls ChangeTabs, and reaching step 3 clears the folder tree and reloads it through
 * backgroundWorker2. Once a run starts, the two buttons read "Back" and "Cancel", and their
 * handlers branch on those captions, pausing thConversion while they ask the user and setting
 * blCreateFolderStructure or blStopConversion. GetAllCheckedNodes walks the tree recursively, and
 * BuildAllNodes seeds it with a placeholder child under the source path.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace OLMConverterWizard
{
    /// <remarks/>
    public partial class MainWindow : Form
    {
        #region Click Next Button

        /// <summary>
        /// Works out the target page as iCurrStep + 1 and handles it by case. Page 3 needs a source
        /// path. Page 4 needs at least one checked node and fills srcMboxFiles. Page 5 or later
        /// starts or controls a run and returns without advancing. Only the cases that pass fall
        /// through to raise iCurrStep and change tabs. For example, from step 2 nPageIndex is 3, so
        /// an empty txtSourcePath shows a warning and iCurrStep stays at 2.
        /// </summary>
        private void Btnnext_Click(object sender, EventArgs e)
        {
            int nPageIndex = iCurrStep + 1;
            if (nPageIndex == 3 && txtSourcePath.Text.Length == 0)
            {
                // The selected tab is renamed before the warning, and the return below leaves
                // iCurrStep unchanged, so the user stays on the source page.
                tabControlMain.SelectedTab.Text = "Introduction";
                string str = "Please select OLM source path";
                MessageBoxButtons erroeButtons = MessageBoxButtons.OK;
                MessageBox.Show(str, strAppName, erroeButtons, MessageBoxIcon.Exclamation);
                return;
            }
            else if (nPageIndex == 4)
            {// Node selection screen
                // Each entry is a checked node's FullPath, which the loop below treats as a file
                // system path and cuts at backslashes.
                List<string> NodesSelected = GetAllCheckedNodes(treeViewFolders.Nodes);
                if (NodesSelected.Count == 0)
                {
                    string str = "Please select atleast one migration node to continue migration process";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(str, strAppName, buttons, MessageBoxIcon.Exclamation);
                    return;
                }

                // clear old values
                srcMboxFiles.Clear();
                // The source text is captured here, when the node selection is confirmed; the page
                // 5 branch later copies it into strConversionSource.
                this.strSourceDirectory = txtSourcePath.Text;
                this.ListSelectedPath = NodesSelected;
                for (int i = 0; i < ListSelectedPath.Count; i++)
                {

                    // Each checked path is reduced to the nearest existing file at or above it.
                    string sPath = ListSelectedPath[i];

                    bool bisfile = true;
                    bool bfoundPAth = false;

                    // Trailing backslash segments are trimmed until the path names an existing
                    // file. For example, "X\a.olm\Inbox\Sub" becomes "X\a.olm\Inbox" and then
                    // "X\a.olm" if that file exists. When no backslash is left, bisfile turns
                    // false and the path adds nothing.
                    while (bisfile)
                    {
                        // Only File.Exists is tested, so a directory never ends the loop; a
                        // checked folder node counts only if one of its ancestor segments is a
                        // file.
                        if (File.Exists(sPath))
                        {
                            bfoundPAth = true;
                            break; // if it is file, only this file should to add to srcmboxfiles
                        }
                        else // get Directory path
                        {
                            int i1 = sPath.LastIndexOf('\\');
                            if (i1 == -1)
                            {
                                bisfile = false;
                                break;
                            }
                            sPath = sPath.Substring(0, i1);
                        }
                    }

                    // This block adds all selected mailbox file/folder to Source Mboxfiles
                    //
                    if (bfoundPAth)
                    {

                        // A second flag, separate from bfoundPAth, marks whether this file is
                        // already in srcMboxFiles.
                        bool bFoundPath=false;

                        // A linear duplicate check, so several checked nodes under one file add
                        // that file once. For example, checking Inbox and Sent under "a.olm"
                        // yields a single entry.
                        for (int ifillarray = 0; ifillarray < srcMboxFiles.Count; ifillarray++)
                        {
                            if (sPath == srcMboxFiles[ifillarray].ToString())
                            {
                                bFoundPath = true;
                                break;
                            }
                        }

                        if (!bFoundPath)
                        {
                            srcMboxFiles.Add(sPath);
                        }
                    }
                }
            }
            else if (nPageIndex >= 5)
            {
                try
                {
                   
                    // After a run has started, the Next button reads "Back", so pressing it again
                    // only asks the folder structure question and does not start another run.
                    if (btnNext.Text == "Back")
                    {
                        // thConversion is suspended while the dialog is open and resumed
                        // afterwards, so blCreateFolderStructure is changed while that thread is
                        // paused.
                        if (thConversion != null)
                            thConversion.Suspend();
                        string sMessage = "Do you wish to create an entire folder structure of the source migration path?";
                        MessageBoxButtons buttonsstart = MessageBoxButtons.YesNo;
                        DialogResult result = MessageBox.Show(sMessage, strAppName, buttonsstart, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                            blCreateFolderStructure = true;
                        else
                            blCreateFolderStructure = false;
                        if (thConversion != null)
                            thConversion.Resume();
                    }
                    else
                    {
                        // This branch starts a new run from the files gathered on page 4.
                        strConversionSource = strSourceDirectory;

                        // The progress bar counts one step per source file, and the processed
                        // counter is reset for the new run.
                        progressBarStatus.Maximum = srcMboxFiles.Count;
                        iCurrentMessageProcessed = 0;
                        if (srcMboxFiles.Count == 0)
                        {
                            string str = "No mailboxes found at the source path";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(str, strAppName, buttons, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            // Format 11 takes its own route. The destination box gets a timestamp
                            // string instead of a folder, backgroundWorker1 runs instead of
                            // thConversion, and the Office 365 credential fields are locked.
                            if (iSelectedFormat == 11)
                            {
                                DateTime currDateTimeString = DateTime.Now;
                                // The pattern gives day, month and year, then 12-hour time and
                                // AM/PM, joined by underscores and one space, with no slashes or
                                // colons, so the result can serve in file and folder names.
                                string timeStamp = currDateTimeString.ToString("dd'_'MM'_'yyyy hh'_'mm'_'ss tt");
                                txtDestinationPath.Text = timeStamp;
                                btnNext.Text = "Back";
                                btnBack.Text = "Cancel";
                                txtOffice365User.Enabled = false;
                                txtOffice365Password.Enabled = false;
                                backgroundWorker1.RunWorkerAsync();
                            }
                            else
                            {
                                // Every format other than 11 needs a non-blank destination path
                                // before anything is created or started.
                                if (txtDestinationPath.Text.Trim() == string.Empty)
                                {
                                    string str = "Please ensure all the inputs are proper";
                                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                                    MessageBox.Show(str, strAppName, buttons, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                // When either the Gmail labels or the IMAP folders box is checked,
                                // the EML worker runs whatever iSelectedFormat is, after the
                                // destination folder is created if it is missing.
                                if ((chkGmailLabels.Checked == true) || (chkImapFolders.Checked == true))
                                {
                                    if (System.IO.Directory.Exists(txtDestinationPath.Text) == false)
                                        Directory.CreateDirectory(txtDestinationPath.Text);
                                    thConversion = new Thread(EMLButton_OnClick);
                                    if (thConversion != null)
                                    {
                                        // Captions switch to "Back" and "Cancel" so that both
                                        // button handlers treat later clicks as control of the
                                        // running work; the destination and naming inputs are
                                        // locked.
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        btnBrowseDestination.Enabled = false;
                                        btnCreate.Enabled = false;
                                        chkGmailLabels.Enabled = false;
                                        chkImapFolders.Enabled = false;
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    thConversion.Start();
                                }
                                else if (strDestinationKind == string.Empty)
                                {
                                    // Format 14 skips creating the typed destination because it
                                    // builds its own timestamped folder further down.
                                    if (!Directory.Exists(txtDestinationPath.Text) && iSelectedFormat != 14)
                                        Directory.CreateDirectory(txtDestinationPath.Text);

                                    // Maps the format index to the method the conversion thread
                                    // will run.
                                    if (iSelectedFormat == 2)
                                    {
                                        thConversion = new Thread(EMLButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 3)
                                        thConversion = new Thread(TXTButton_OnClick);
                                    else if (iSelectedFormat == 1)
                                    {
                                        thConversion = new Thread(MSGButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 4)
                                    {
                                        thConversion = new Thread(DXLButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 5)
                                    {
                                        thConversion = new Thread(HTMLButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 6)
                                    {
                                        thConversion = new Thread(XMLButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 7)
                                        thConversion = new Thread(DOCButton_OnClick);
                                    else if (iSelectedFormat == 8)
                                    {
                                        thConversion = new Thread(DOCXButton_OnClick);
                                    }
                                    else if (iSelectedFormat == 9)
                                    {
                                        thConversion = new Thread(ConvertOLM);
                                    }
                                    else if (iSelectedFormat == 10)
                                    {
                                        thConversion = new Thread(Convert_NSF);
                                    }
                                    else if (iSelectedFormat == 13)
                                    {
                                        // Format 13 uses two folders. strBackupFolder becomes the
                                        // destination plus "\<timestamp>\", while the text box is
                                        // changed to the destination plus "\Backup\" and that
                                        // folder is created. For example, "D:\Out" gives
                                        // "D:\Out\<timestamp>\" and "D:\Out\Backup\".
                                        DateTime currDateTimeString = DateTime.Now;
                                        string timeStamp = currDateTimeString.ToString("dd'_'MM'_'yyyy hh'_'mm'_'ss tt");
                                        strBackupFolder = txtDestinationPath.Text;
                                        strBackupFolder = strBackupFolder + "\\" + timeStamp + "\\";
                                        txtDestinationPath.Text = txtDestinationPath.Text + "\\Backup\\";
                                        Directory.CreateDirectory(txtDestinationPath.Text);
                                        thConversion = new Thread(BackupOLM);
                                    }
                                    else if (iSelectedFormat == 14)
                                    {
                                        cmbFileNaming.Enabled = false;
                                        // Format 14 needs blMigrationConfigured set first.
                                        // Otherwise it returns after the warning, with
                                        // cmbFileNaming already disabled.
                                        if (!blMigrationConfigured)
                                        {
                                            string str = "Please configure the migration settings before starting";
                                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                                            MessageBox.Show(str, strAppName, buttons, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                        DateTime currDateTimeString = DateTime.Now;
                                        string timeStamp = currDateTimeString.ToString("dd'_'MM'_'yyyy hh'_'mm'_'ss tt");
                                        strTargetPath = strMigrationBaseFolder + "\\" + "Migration_" + timeStamp;
                                        strTargetPath = string.Concat(strMigrationBaseFolder, "\\", "Migration_", timeStamp, "\\");
                                        // The migration target is
                                        // strMigrationBaseFolder\Migration_<timestamp>\. It is
                                        // created here and shown in the destination box.
                                        Directory.CreateDirectory(strTargetPath);
                                        txtDestinationPath.Text = strTargetPath;
                                        thConversion = new Thread(MigrateOLM);
                                    }

                                    // The destination and format controls are locked while the
                                    // chosen thread runs.
                                    if (thConversion != null)
                                    {
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        btnBrowseDestination.Enabled = false;
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    thConversion.Start();
                                }
                                else if (strDestinationKind == "Desktop")
                                {
                                    // A "Desktop" destination handles only formats 0 and 12.
                                    if (iSelectedFormat == 0)
                                    {
                                        thConversion = new Thread(btnConvert_Click);
                                    }
                                    else if (iSelectedFormat == 12)
                                    {
                                        thConversion = new Thread(MBOXButton_OnClick);
                                    }
                                    if (thConversion != null)
                                    {
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    thConversion.Start();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown while preparing or starting a run is shown in full in a
                    // message box. The method then returns either way, so pages 5 and up never
                    // advance iCurrStep.
                    MessageBox.Show(ex.ToString());
                }
                return;
            }


            // Reached only for pages below 5 that passed their checks.
            iCurrStep++;
            ChangeTabs(iCurrStep);
            if (iCurrStep == 3)
            {
                // Entering step 3 rebuilds the tree: the loaded flag is reset, old nodes are
                // cleared, and the loading label and bar stay visible while backgroundWorker2
                // runs.
                this.blTreeLoaded = false;
                if (MainNode != null)
                    MainNode.Nodes.Clear();
                if (treeViewFolders != null)
                    treeViewFolders.Nodes.Clear();

                lblLoading.Visible = true;
                progressBarLoading.Visible = true;

                backgroundWorker2.RunWorkerAsync();
            }
        }

        #endregion

        #region OnClick Backup of MsgFiles/Exchange M/B

        /// <summary>
        /// Uses the Back button's caption to tell states apart. "Cancel" means a run has started:
        /// it pauses thConversion, asks the user, sets blStopConversion and resumes. Otherwise, if
        /// thConversion exists, it only warns and the page stays put. With no thread, it asks and
        /// then steps back one page.
        /// </summary>
        private void OnClickBackandCancel(object sender, EventArgs e)
        {
            if (btnBack.Text == "Cancel")
            {
                if (thConversion != null)
                    thConversion.Suspend();            // while stopping / back, pause extraction thread
                string sMessage = "Are you sure you want to stop?";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(sMessage, strAppName, buttons, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                    blStopConversion = true;
                else
                    blStopConversion = false;
                if (thConversion != null)
                    thConversion.Resume();
            }
            else
            {
                // Any existing thConversion, even a finished one, blocks going back. The IsAlive
                // checks matter because Suspend and Resume throw ThreadStateException on a thread
                // that is not running.
                if (thConversion != null)
                {
                    if (thConversion != null)
                    {
                        if (thConversion.IsAlive)
                            thConversion.Suspend();
                    }
                    string sMessage = "If you go back, MsgFiles/ExchangeMailbox creation will be stopped";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(sMessage, strAppName, buttons, MessageBoxIcon.Exclamation);

                    if (thConversion != null)
                    {
                        if (thConversion.IsAlive)
                            thConversion.Resume();
                    }
                    return;
                }
                else
                {
                    string sMessage = "Do you wish to stop / go back in migration?";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(sMessage, strAppName, buttons, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {

                        // Stepping back from step 2 lands on step 1, where ChangeTabs restores the
                        // welcome layout.
                        iCurrStep--;
                        ChangeTabs(iCurrStep);
                    }
                }
            }
        }
        #endregion

        #region Launch
        /// <summary>
        /// Opens the supported formats page through the shell's default handler for the link.
        /// </summary>
        private void DisplayAttachmentFileTypes(object sender, EventArgs e)
        {
            ProcessStartInfo procInfo = new ProcessStartInfo("http://www.aspose.com/Products/Aspose.Email/SupportedFormats.aspx");
            System.Diagnostics.Process.Start(procInfo);
        }
        #endregion


        #region For Treeview Panel - Load All nodes
        /// <summary>
        /// Builds a root node named after the machine, with one child for the source path. That
        /// child's Tag holds the path, and its "***" placeholder child gives it an expand marker
        /// before its contents are loaded. ShowSourceNode is then run through Invoke on the thread
        /// that owns the form.
        /// </summary>
        private void BuildAllNodes()
        {

            MainNode = new TreeNode(Environment.MachineName, 0, 0);

            TreeNode tnode = new TreeNode(txtSourcePath.Text, 2, 2);

            tnode.Tag = txtSourcePath.Text;
            tnode.Text = txtSourcePath.Text;

            tnode.Nodes.Add("***");

            MainNode.Nodes.Add(tnode);
             

            this.Invoke(new MethodInvoker(ShowSourceNode));
        }
        #endregion

        #region Get selected nodes
        /// <summary>
        /// Depth-first, with each node before its descendants, so a checked parent and a checked
        /// child both appear. A null collection yields an empty list.
        /// </summary>
        List<string> GetAllCheckedNodes(TreeNodeCollection Nodes)
        {
            List<string> listChecked = new List<string>();
            if (Nodes != null)
            {
                foreach (TreeNode n in Nodes)
                {
                    if (n.Checked)
                    {
                        listChecked.Add(n.FullPath);
                    }
                    listChecked.AddRange(GetAllCheckedNodes(n.Nodes));
                }
            }
            return listChecked;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container only when called from Dispose, not from the finalizer,
        /// then lets the form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generate GoogleImapXml

        private void checkbox2Labels_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the IMAP folder gathering step before the XML writing step.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            GetGoogleImapFolders();
            WriteGoogleImapXml();
        }


        #endregion
    }
}
