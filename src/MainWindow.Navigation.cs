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

        private void Btnnext_Click(object sender, EventArgs e)
        {
            int nPageIndex = iCurrStep + 1;
            if (nPageIndex == 3 && txtSourcePath.Text.Length == 0)
            {
                tabControlMain.SelectedTab.Text = "Introduction";
                string str = "Please select OLM source path";
                MessageBoxButtons erroeButtons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(str, c6ae649d1d363b6caaa3a37f6c4a1fe57, erroeButtons, MessageBoxIcon.Exclamation);
                return;
            }
            else if (nPageIndex == 4)
            {// Node selection screen
                List<string> NodesSelected = GetAllCheckedNodes(treeViewFolders.Nodes);
                if (NodesSelected.Count == 0)
                {
                    string str = "Please select atleast one migration node to continue migration process";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(str, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Exclamation);
                    return;
                }

                // clear old values
                srcMboxFiles.Clear();
                this.strSourceDirectory = txtSourcePath.Text;
                this.ListSelectedPath = NodesSelected;
                for (int i = 0; i < ListSelectedPath.Count; i++)
                {

                    string sPath = ListSelectedPath[i];

                    bool bisfile = true;
                    bool bfoundPAth = false;

                    while (bisfile)
                    {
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

                        bool bFoundPath=false;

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
                   
                    if (btnNext.Text == "Back")
                    {
                        if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                            cdcadab8f2bfe267eaf0145e9ac9562fd.Suspend();
                        string sMessage = "Do you wish to create an entire folder structure of the source migration path?";
                        MessageBoxButtons buttonsstart = MessageBoxButtons.YesNo;
                        DialogResult result = MessageBox.Show(sMessage, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttonsstart, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                            c854c5e52b9ec42f16bd6d9541d75b14e = true;
                        else
                            c854c5e52b9ec42f16bd6d9541d75b14e = false;
                        if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                            cdcadab8f2bfe267eaf0145e9ac9562fd.Resume();
                    }
                    else
                    {
                        c911adc16623bbdf24bb0758227c9d7bb = strSourceDirectory;

                        progressBarStatus.Maximum = srcMboxFiles.Count;
                        iCurrentMessageProcessed = 0;
                        if (srcMboxFiles.Count == 0)
                        {
                            string str = "No mailboxes found at the source path";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(str, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            if (c9a8c8b261947b6e33f81caf179513c62 == 11)
                            {
                                DateTime currDateTimeString = DateTime.Now;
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
                                if (txtDestinationPath.Text.Trim() == string.Empty)
                                {
                                    string str = "Please ensure all the inputs are proper";
                                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                                    DialogResult result = MessageBox.Show(str, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                if ((chkGmailLabels.Checked == true) || (chkImapFolders.Checked == true))
                                {
                                    if (System.IO.Directory.Exists(txtDestinationPath.Text) == false)
                                        Directory.CreateDirectory(txtDestinationPath.Text);
                                    cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(PSTButton1_OnClick);
                                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                                    {
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        btnBrowseDestination.Enabled = false;
                                        btnCreate.Enabled = false;
                                        chkGmailLabels.Enabled = false;
                                        chkImapFolders.Enabled = false;
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    cdcadab8f2bfe267eaf0145e9ac9562fd.Start();
                                }
                                else if (cea31f4d64596f3c1899f2b646f66909c == string.Empty)
                                {
                                    if (!Directory.Exists(txtDestinationPath.Text) && c9a8c8b261947b6e33f81caf179513c62 != 14)
                                        Directory.CreateDirectory(txtDestinationPath.Text);

                                    if (c9a8c8b261947b6e33f81caf179513c62 == 2)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(PSTButton1_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 3)
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(TXTButton_OnClick);
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 1)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(PSTButton_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 4)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(DNXButton_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 5)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(HTMLButton_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 6)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(XMLButton_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 7)
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(DOCButton_OnClick);
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 8)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(DOCButton1_OnClick);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 9)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(ConvertOLM);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 10)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(Convert_NSF);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 13)
                                    {
                                        DateTime currDateTimeString = DateTime.Now;
                                        string timeStamp = currDateTimeString.ToString("dd'_'MM'_'yyyy hh'_'mm'_'ss tt");
                                        cd12128187e007500803ab11752d9f99c = txtDestinationPath.Text;
                                        cd12128187e007500803ab11752d9f99c = cd12128187e007500803ab11752d9f99c + "\\" + timeStamp + "\\";
                                        txtDestinationPath.Text = txtDestinationPath.Text + "\\Backup\\";
                                        Directory.CreateDirectory(txtDestinationPath.Text);
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(cdf7616143f86fb25f379c912db06de3f);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 14)
                                    {
                                        cmbFileNaming.Enabled = false;
                                        if (!cdef44ff2fb57d77acb41cf81434629e9)
                                        {
                                            string str = "Please configure the migration settings before starting";
                                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                                            DialogResult result = MessageBox.Show(str, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                        DateTime currDateTimeString = DateTime.Now;
                                        string timeStamp = currDateTimeString.ToString("dd'_'MM'_'yyyy hh'_'mm'_'ss tt");
                                        c1f84554c3a10b3e7409fea1e96d64b76 = c347ea9d716403e7255f5781aa5de768d + "\\" + "Migration_" + timeStamp;
                                        c1f84554c3a10b3e7409fea1e96d64b76 = string.Concat(c347ea9d716403e7255f5781aa5de768d, "\\", "Migration_", timeStamp, "\\");
                                        Directory.CreateDirectory(c1f84554c3a10b3e7409fea1e96d64b76);
                                        txtDestinationPath.Text = c1f84554c3a10b3e7409fea1e96d64b76;
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(c0207c27e8e5fb82f90f10829b962a277);
                                    }

                                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                                    {
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        btnBrowseDestination.Enabled = false;
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    cdcadab8f2bfe267eaf0145e9ac9562fd.Start();
                                }
                                else if (cea31f4d64596f3c1899f2b646f66909c == "Desktop")
                                {
                                    if (c9a8c8b261947b6e33f81caf179513c62 == 0)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(btnConvert_Click);
                                    }
                                    else if (c9a8c8b261947b6e33f81caf179513c62 == 12)
                                    {
                                        cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(MBOXButton_OnClick);
                                    }
                                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                                    {
                                        btnNext.Text = "Back";
                                        btnBack.Text = "Cancel";
                                        cmbFileNaming.Enabled = false;
                                        cmbFormat.Enabled = false;
                                    }
                                    cdcadab8f2bfe267eaf0145e9ac9562fd.Start();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DialogResult res = MessageBox.Show(ex.ToString());
                }
                return;
            }


            iCurrStep++;
            ChangeTabs(iCurrStep);
            if (iCurrStep == 3)
            {
                this.c79baf2b7ec7d1f806f3ebed98a512b54 = false;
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

        private void OnClickBackandCancel(object sender, EventArgs e)
        {
            if (btnBack.Text == "Cancel")
            {
                if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                    cdcadab8f2bfe267eaf0145e9ac9562fd.Suspend();            // while stopping / back, pause extraction thread
                string sMessage = "Are you sure you want to stop?";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(sMessage, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                    c0608cbfa2f71d65630919b95fe81f6a6 = true;
                else
                    c0608cbfa2f71d65630919b95fe81f6a6 = false;
                if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                    cdcadab8f2bfe267eaf0145e9ac9562fd.Resume();
            }
            else
            {
                if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                {
                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                    {
                        if (cdcadab8f2bfe267eaf0145e9ac9562fd.IsAlive)
                            cdcadab8f2bfe267eaf0145e9ac9562fd.Suspend();
                    }
                    string sMessage = "If you go back, MsgFiles/ExchangeMailbox creation will be stopped";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(sMessage, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Exclamation);

                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                    {
                        if (cdcadab8f2bfe267eaf0145e9ac9562fd.IsAlive)
                            cdcadab8f2bfe267eaf0145e9ac9562fd.Resume();
                    }
                    return;
                }
                else
                {
                    string sMessage = "Do you wish to stop / go back in migration?";
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(sMessage, c6ae649d1d363b6caaa3a37f6c4a1fe57, buttons, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {

                        iCurrStep--;
                        ChangeTabs(iCurrStep);
                    }
                }
            }
        }
        #endregion

        #region Launch
        private void DisplayAttachmentFileTypes(object sender, EventArgs e)
        {
            ProcessStartInfo procInfo = new ProcessStartInfo("http://www.aspose.com/Products/Aspose.Email/SupportedFormats.aspx");
            System.Diagnostics.Process.Start(procInfo);
        }
        #endregion


        #region For Treeview Panel - Load All nodes
        private void BuildAllNodes()
        {

            MainNode = new TreeNode(Environment.MachineName, 0, 0);

            TreeNode tnode = new TreeNode(txtSourcePath.Text, 2, 2);

            tnode.Tag = txtSourcePath.Text;
            tnode.Text = txtSourcePath.Text;

            tnode.Nodes.Add("***");

            MainNode.Nodes.Add(tnode);
             

            this.Invoke(new MethodInvoker(c0edce15e1b2bac9c6abe04518af72a6c));
        }
        #endregion

        #region Get selected nodes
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
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region for ADN12. Generate GoogleImapXml

        private void checkbox2Labels_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            c72cc30b49e23f95957ff3bbfede3f1f4();
            c15ce57ff4bf6c3d5461802083d42efe2();
        }


        #endregion
    }
}
