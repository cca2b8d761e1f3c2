/*
 * Drives a Windows Forms wizard through an export to an Office 365 mailbox over EWS: it checks the
 * credentials, opens an EWS client, starts a worker thread and shows progress. Office365Option
 * builds the shared Client and MyInfo, then calls BackUp_withSelectedPath, which switches the
 * buttons to their running state and starts thConversion on ExportToExchange. Every failure path
 * ends in BackUpButtonsStats, which resets the controls according to iSelectedFormat and the Gmail
 * and IMAP check boxes. SetLabel and SetNotesLabel may be called from any thread and pass
 * themselves back to the UI thread through Invoke. Other members pick the destination, set the
 * form's startup defaults and load the Aspose license.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Email.Mapi;
using System.IO;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using System.Runtime;
using System.Net.Mail;
using Aspose.Email.Clients;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace OLMConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {

        #region Set Labels


        /// <summary>
        /// Turns an integer code into status text: -1 and -2 report an Exchange or PST failure and
        /// hide the progress bar, 0 means initialized, 1 means please wait, and any larger number
        /// is the count of items uploaded so far. The first block sets the progress bar and the
        /// second sets the text. Each block has its own Invoke check, so a call from a worker
        /// thread runs the whole method on the UI thread once for each block.
        /// </summary>
        private void SetLabel(int value)
        {

            try
            {

                // InvokeRequired is true when the caller is not on the thread that created the
                // control, and Invoke blocks until the UI thread has run the delegate.
                if (panelStatus.InvokeRequired)
                {
                    SetLabelDelegate d = new SetLabelDelegate(SetLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {

                    if (value == -1)
                    {
                        lblStatus.Visible = true;
                        lblStatus.Text = "Status: There was error while uploading items to exchange so process stopped.";
                        progressBarStatus.Visible = false;
                    }
                    else if (value == -2)
                    {
                        lblStatus.Visible = true;
                        lblStatus.Text = "Status: There was error while uploading items to PST so process stopped.";
                        progressBarStatus.Visible = false;
                    }
                    else
                    {
                        progressBarStatus.Visible = true;
                        lblStatus.Visible = true;
                        // Codes 0 and 1 show the bar but leave its value alone. A value outside
                        // the bar's Minimum to Maximum range makes the setter throw; the empty
                        // catch swallows it and the text pass still runs.
                        if (value > 0)
                        {
                            progressBarStatus.Value = value;
                        }
                    }
                }
            }
            catch
            {

            }


            try
            {
                if (lblStatus.InvokeRequired)
                {
                    SetLabelDelegate d = new SetLabelDelegate(SetLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {
                    if (value == -1)
                    {
                        lblStatus.Visible = true;
                        lblStatus.Text = "Status: There was error while uploading items to exchange so process stopped.";
                        progressBarStatus.Visible = false;
                    }
                    else if (value == -2)
                    {
                        lblStatus.Visible = true;
                        lblStatus.Text = "Status: There was error while uploading items to PST so process stopped.";
                        progressBarStatus.Visible = false;
                    }
                    else if (value == 0)
                    {
                        lblStatus.Visible = true;
                        lblStatus.Text = "Please Wait. Process Initialized.";
                    }
                    else if (value == 1)
                    {
                        lblStatus.Visible = true;
                        string lblValue = string.Empty;
                        lblValue += "Status: Please Wait Until Process Completed. ";
                        lblValue += "If you have to upload a lot of items, it may take a long time. ";
                        lblStatus.Text = lblValue;
                    }
                    else if (value > 1)
                    {
                        lblStatus.Visible = true;
                        string lblValue = string.Empty;
                        lblValue += "Status: Uploaded " + value.ToString();
                        lblValue += " items to mailbox till now.";
                        lblStatus.Text = lblValue;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows the current item's name, keeping only the last 50 characters of long names. For
        /// example, a 60-character path has its first 10 characters removed, and the 50 that remain
        /// get a "..." prefix, 53 characters in all. An empty string leaves the previous text in
        /// place.
        /// </summary>
        private void SetNotesLabel(string value)
        {
            try
            {
                if (panelStatus.InvokeRequired)
                {
                    SetNotesLabelDelegate d = new SetNotesLabelDelegate(SetNotesLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {
                    lblCurrentItem.Visible = true;
                }
            }
            catch
            {

            }

            try
            {
                if (lblCurrentItem.InvokeRequired)
                {
                    SetNotesLabelDelegate d = new SetNotesLabelDelegate(SetNotesLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {
                    if (value != "")
                    {
                        string temp = value;
                        if (temp.Length > 50)
                        {
                            // Remove keeps the end of the string because the end of a path usually
                            // names the item itself.
                            temp = temp.Remove(0, temp.Length - 50);
                            temp = "..." + temp;
                        }
                        lblCurrentItem.Text = temp;
                    }
                }
            }
            catch
            {

            }

        }

        #endregion



        #region Office 365 Upload
        /// <summary>
        /// Checks that both credential fields have something other than whitespace, connects to the
        /// fixed Office 365 EWS endpoint and reads the mailbox info. Only then does it hand off to
        /// BackUp_withSelectedPath. Any failure on the way shows one shared warning and restores
        /// the idle controls through BackUpButtonsStats.
        /// </summary>
        public void Office365Option()
        {
            string Msg;
            MessageBoxButtons btn;

            try
            {
                if (txtOffice365User.Text.Trim() == string.Empty || txtOffice365Password.Text.Trim() == string.Empty)
                {
                    Msg = "You must have to provide user name and password to upload to office 365.";

                    btn = MessageBoxButtons.OK;

                    MessageBox.Show(Msg, strAppName, btn, MessageBoxIcon.Warning);

                    BackUpButtonsStats();
                    return;
                }

                try
                {
                    SetStatus(-1);
                    // The trimmed text is used only for the emptiness check; the credential gets
                    // the text exactly as typed, with an empty domain.
                    NetworkCredential cr = new NetworkCredential(txtOffice365User.Text, txtOffice365Password.Text, "");
                    Client = EWSClient.GetEWSClient("https://outlook.office365.com/EWS/Exchange.asmx", cr);

                    // Makes the client accept "/" as the separator in folder paths.
                    Client.UseSlashAsFolderSeparator = true;
                    // This is the first call that contacts the server, so wrong credentials or a
                    // network failure surface here as an exception and go to the catch below.
                    MyInfo = Client.GetMailboxInfo(txtOffice365User.Text);

                    if (Client == null)
                    {
                        Msg = "There is an error while connecting office 365. Please verify credentials.";
                        btn = MessageBoxButtons.OK;
                        MessageBox.Show(Msg, strAppName, btn, MessageBoxIcon.Warning);
                        BackUpButtonsStats();
                        return;
                    }

                }
                catch
                {
                    // Clearing Client keeps a half-built client from being reused by a later run,
                    // so the null check that follows always succeeds.
                    Client = null;
                    if (Client == null)
                    {
                        Msg = "There is an error while connecting office 365. Please verify credentials.";
                        btn = MessageBoxButtons.OK;
                        MessageBox.Show(Msg, strAppName, btn, MessageBoxIcon.Warning);
                        BackUpButtonsStats();
                        return;
                    }

                }
                // Reached only when the client was built and the mailbox info was read without an
                // exception.
                BackUp_withSelectedPath();
            }
            catch(Exception Ex)
            {
                Msg = "There is an error while connecting office 365. Please verify credentials.";
                btn = MessageBoxButtons.OK;
                MessageBox.Show(Msg, strAppName, btn, MessageBoxIcon.Warning);
                BackUpButtonsStats();
            }
        }

        #endregion



        #region BackUpWithSelectedPath

        /// <summary>
        /// Must run on the UI thread because it changes control state, so it re-invokes itself when
        /// needed. It puts the buttons in their running state, locks the destination and credential
        /// fields, and starts ExportToExchange on a new thread stored in thConversion.
        /// </summary>
        private void BackUp_withSelectedPath()
        {

            try
            {
                if (panelStatus.InvokeRequired)
                {
                    MyDelegate d = new MyDelegate(BackUp_withSelectedPath);
                    Invoke(d, new object[] { });
                }
                else
                {

                    btnNext.Enabled = true;
                    thConversion = new Thread(new ThreadStart(ExportToExchange));


                    if (thConversion != null)
                    {
                        // In Windows Forms text "&&" shows a literal "&" rather than marking an
                        // access key.
                        btnNext.Text = "&&Exit";
                        btnBack.Text = "Cancel";
                        btnBrowseDestination.Enabled = false;
                        txtOffice365User.Enabled = false;
                        txtOffice365Password.Enabled = false;
                    }

                    // Start returns at once; any control change made from the new thread must be
                    // marshalled the way SetLabel and SetNotesLabel do it.
                    thConversion.Start();

                }
            }
            catch
            {

                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// BackgroundWorker DoWork handler, so Office365Option runs on a thread-pool thread and any
        /// exception it lets escape is swallowed here.
        /// </summary>
        private void OnDoWorkExportToRestore(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {

                Office365Option();

            }
            catch
            {
            }
        }



        #endregion





        #region Backup Buttons Stats

        /// <summary>
        /// Returns the form to its idle state after a run or a failure. It clears thConversion and
        /// the destination text, hides the progress display, resets blStopConversion and
        /// blCreateFolderStructure, and re-enables the inputs. It re-invokes itself on the UI
        /// thread when called from elsewhere.
        /// </summary>
        private void BackUpButtonsStats()
        {
            try
            {
                if (panelStatus.InvokeRequired)
                {
                    BackUpButtonsStatsInvoke myupdate = new BackUpButtonsStatsInvoke(BackUpButtonsStats);
                    Invoke(myupdate, new object[] { });
                }
                else
                {



                    btnNext.Enabled = true;
                    // Dropping the reference does not stop a thread that is still running; it only
                    // forgets it.
                    thConversion = null;
                    txtDestinationPath.Text = string.Empty;
                    progressBarStatus.Visible = false;
                    lblStatus.Visible = false;
                    lblCurrentItem.Visible = false;
                    btnBack.Text = "Export To PST";
                    btnNext.Text = "&&New Process";
                    blStopConversion = false;
                    blCreateFolderStructure = false;
                    cmbFormat.Enabled = true;

                    // In Gmail-label or IMAP-folder mode the format-specific layout below is
                    // skipped, and only the common controls are re-enabled.
                    if (chkGmailLabels.Checked || chkImapFolders.Checked)
                    {
                        btnCreate.Enabled = true;
                        chkGmailLabels.Enabled = true;
                        chkImapFolders.Enabled = true;
                        txtDestinationPath.Enabled = true;
                        btnBrowseDestination.Enabled = true;
                        return;
                    }

                    // Formats 0, 5 and 12 have no file-naming choice, so those controls are hidden
                    // for them.
                    if ((iSelectedFormat == 0) || (iSelectedFormat == 5) || (iSelectedFormat == 12))
                    {
                        cmbFileNaming.Visible = false;
                        lblFileNamingInfo.Visible = false;
                        lblFileNaming.Visible = false;
                    }
                    else
                    {
                        cmbFileNaming.Visible = true;
                        lblFileNaming.Visible = true;
                        cmbFileNaming.Enabled = true;
                        lblFileNamingInfo.Visible = true;
                    }

                    // Format 11 swaps the destination-path controls for the Office 365 user and
                    // password fields. It also clears Client and strDestinationKind, so the next
                    // run connects again from scratch.
                    if (iSelectedFormat == 11)
                    {
                        Client = null;
                        strDestinationKind = string.Empty;
                        cmbFileNaming.Visible = false;
                        lblFileNaming.Visible = false;
                        lblDestination.Visible = false;
                        lblDestinationInfo.Visible = false;
                        txtDestinationPath.Visible = false;
                        btnBrowseDestination.Visible = false;
                        lblOffice365User.Visible = true;
                        txtOffice365User.Visible = true;
                        lblOffice365Password.Visible = true;

                        txtOffice365Password.Visible = true;
                        txtOffice365User.Enabled = true;
                        txtOffice365Password.Enabled = true;

                        lblFileNamingInfo.Visible = false;
                    }

                    btnCreate.Enabled = true;
                    chkGmailLabels.Enabled = true;
                    chkImapFolders.Enabled = true;
                    txtDestinationPath.Enabled = true;
                    btnBrowseDestination.Enabled = true;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Destination picker. Gmail/IMAP mode and every format other than 0 and 12 ask for a
        /// folder and create an "Export-" subfolder named with the current time right away. Formats
        /// 0 and 12 ask for a single file name instead and mark the destination kind as "Desktop".
        /// </summary>
        private void SelectPath(object sender, EventArgs e)
        {
            string folderDateTime;
            string folderPath;
            string strFileName;

            if (chkGmailLabels.Checked || chkImapFolders.Checked)
            {
                // The text is cleared before the dialog opens, so cancelling in this mode leaves
                // the destination empty.
                txtDestinationPath.Text = string.Empty;
                folderBrowserDialog.SelectedPath = string.Empty;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // "hh" is the 12-hour clock, so the same clock time in the morning and the
                    // afternoon gives the same name; Directory.CreateDirectory does nothing if
                    // that folder already exists.
                    folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                    folderPath = folderBrowserDialog.SelectedPath;
                    folderPath += string.Concat("\\Export-", folderDateTime);
                    Directory.CreateDirectory(folderPath);
                    txtDestinationPath.Text = folderPath;
                    strDestinationKind = string.Empty;
                }
            }
            else if (iSelectedFormat != 0 && iSelectedFormat != 12)
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                    folderPath = folderBrowserDialog.SelectedPath;
                    folderPath += string.Concat("\\Export-", folderDateTime);
                    Directory.CreateDirectory(folderPath);
                    txtDestinationPath.Text = folderPath;
                    strDestinationKind = string.Empty;
                }
            }
            else if (iSelectedFormat == 0)
            {
                // The suggested name is "MsgToPst-" followed by the time; the save dialog, not
                // this code, decides the extension.
                folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtDestinationPath.Text = saveFileDialog.FileName;
                    strDestinationKind = "Desktop";
                    saveFileDialog.FileName = strFileName;
                }
            }
            else if (iSelectedFormat == 12)
            {
                // This branch uses the 24-hour "HH" form and widens the dialog filter to all
                // files.
                folderDateTime = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
                strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;
                saveFileDialog.Filter = "All Files (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtDestinationPath.Text = saveFileDialog.FileName;
                    strDestinationKind = "Desktop";
                }
            }

        }
        #endregion



        #region BGWkrDoWork

        /// <summary>
        /// Sets the form's startup defaults. Each combo box goes back to its first entry, and the
        /// destination becomes a time-stamped MsgToPst file on the Desktop. The format list is then
        /// trimmed according to the batch flags. Exceptions are swallowed and the result is always
        /// true.
        /// </summary>
        private bool BGWkrDoWork()
        {
            try
            {
                cmbAttachmentTags.SelectedIndex = 0;
                iFileNaming = 0;
                cmbFileNaming.SelectedIndex = 0;
                cmbFormat.SelectedIndex = 0;
                iSelectedFormat = 0;
                cmbFileNaming.Enabled = false;

                txtDestinationPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.InitialDirectory = txtDestinationPath.Text;
                strDestinationKind = "Desktop";
                string folderDateTime;
                DateTime dt = DateTime.Now;
                folderDateTime = dt.ToString("yyyy-MM-dd hh-mm-ss");
                string strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;

                txtDestinationPath.Text = txtDestinationPath.Text + "\\" + strFileName + ".pst";
                // isAspose is false only in batch mode with blMigrateCalToExc unset; outside batch
                // mode it is always true.
                bool isAspose = blBatchProcess ? blMigrateCalToExc : true;
                if (!isAspose)
                {
                    // Each RemoveAt shifts the later items down one place, so four calls at index
                    // 11 remove the original items 11 to 14.
                    cmbFormat.Items.RemoveAt(11);
                    cmbFormat.Items.RemoveAt(11);
                    cmbFormat.Items.RemoveAt(11);
                    cmbFormat.Items.RemoveAt(11);
                }
                else
                {
                    if (!blBatchProcess)
                    {
                        // The same shifting means these eleven calls remove the original items 4
                        // to 14. Batch mode with blMigrateCalToExc set keeps the whole list.
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                        cmbFormat.Items.RemoveAt(4);
                    }
                }
            }
            catch
            {

            }
            return true;
        }

        #endregion

        #region License

        /// <summary>
        /// Decodes the embedded Base64 text as UTF-8, turns it back into bytes and passes them to
        /// Aspose.Email.License.SetLicense through a MemoryStream, so the license comes from memory
        /// and not from a file on disk.
        /// </summary>
        private void ForCommPurposes()
        {
            var code = "<ASPOSE_EMAIL_LICENSE_BASE64>";  // your base64 encoded xml license 
            var data = Convert.FromBase64String(code);
            string decodedString = System.Text.Encoding.UTF8.GetString(data);

            byte[] dataas = System.Text.Encoding.UTF8.GetBytes(decodedString);
            MemoryStream stream = new MemoryStream(dataas);
            var license = new Aspose.Email.License();
            license.SetLicense(stream);
        }
       
        #endregion
    }
}
