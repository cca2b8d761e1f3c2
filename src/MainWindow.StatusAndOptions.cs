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


        private void SetLabel(int value)
        {

            try
            {

                if (c152c0b03acbb4483998aedc4da16a5f2.InvokeRequired)
                {
                    SetLabelDelegate d = new SetLabelDelegate(SetLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {

                    if (value == -1)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Text = "Status: There was error while uploading items to exchange so process stopped.";
                        cb5cf3b16eb58f10cfd0a205399332a1c.Visible = false;
                    }
                    else if (value == -2)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Text = "Status: There was error while uploading items to PST so process stopped.";
                        cb5cf3b16eb58f10cfd0a205399332a1c.Visible = false;
                    }
                    else
                    {
                        cb5cf3b16eb58f10cfd0a205399332a1c.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        if (value > 0)
                        {
                            cb5cf3b16eb58f10cfd0a205399332a1c.Value = value;
                        }
                    }
                }
            }
            catch
            {

            }


            try
            {
                if (cbc6c4a2d00460661eb0527f130d8facb.InvokeRequired)
                {
                    SetLabelDelegate d = new SetLabelDelegate(SetLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {
                    if (value == -1)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Text = "Status: There was error while uploading items to exchange so process stopped.";
                        cb5cf3b16eb58f10cfd0a205399332a1c.Visible = false;
                    }
                    else if (value == -2)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Text = "Status: There was error while uploading items to PST so process stopped.";
                        cb5cf3b16eb58f10cfd0a205399332a1c.Visible = false;
                    }
                    else if (value == 0)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        cbc6c4a2d00460661eb0527f130d8facb.Text = "Please Wait. Process Initialized.";
                    }
                    else if (value == 1)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        string lblValue = string.Empty;
                        lblValue += "Status: Please Wait Until Process Completed. ";
                        lblValue += "If you have to upload a lot of items, it may take a long time. ";
                        cbc6c4a2d00460661eb0527f130d8facb.Text = lblValue;
                    }
                    else if (value > 1)
                    {
                        cbc6c4a2d00460661eb0527f130d8facb.Visible = true;
                        string lblValue = string.Empty;
                        lblValue += "Status: Uploaded " + value.ToString();
                        lblValue += " items to mailbox till now.";
                        cbc6c4a2d00460661eb0527f130d8facb.Text = lblValue;
                    }
                }
            }
            catch
            {
            }
        }
        private void SetNotesLabel(string value)
        {
            try
            {
                if (c152c0b03acbb4483998aedc4da16a5f2.InvokeRequired)
                {
                    SetNotesLabelDelegate d = new SetNotesLabelDelegate(SetNotesLabel);
                    this.Invoke(d, new object[] { value });
                }
                else
                {
                    c3f339995fd805a5dcbea50927797875d.Visible = true;
                }
            }
            catch
            {

            }

            try
            {
                if (c3f339995fd805a5dcbea50927797875d.InvokeRequired)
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
                            temp = temp.Remove(0, temp.Length - 50);
                            temp = "..." + temp;
                        }
                        c3f339995fd805a5dcbea50927797875d.Text = temp;
                    }
                }
            }
            catch
            {

            }

        }

        #endregion



        #region Office 365 Upload
        public void Office365Option()
        {
            string Msg;
            MessageBoxButtons btn;

            try
            {
                if (c78b8efc62de13d573c2aaaf23a5cc550.Text.Trim() == string.Empty || c14fcde02de21ab6c1cfd58fe4cb77f06.Text.Trim() == string.Empty)
                {
                    Msg = "You must have to provide user name and password to upload to office 365.";

                    btn = MessageBoxButtons.OK;

                    DialogResult rslt = MessageBox.Show(Msg, c6ae649d1d363b6caaa3a37f6c4a1fe57, btn, MessageBoxIcon.Warning);

                    BackUpButtonsStats();
                    return;
                }

                try
                {
                    SetStatus(-1);
                    NetworkCredential cr = new NetworkCredential(c78b8efc62de13d573c2aaaf23a5cc550.Text, c14fcde02de21ab6c1cfd58fe4cb77f06.Text, "");
                    Client = EWSClient.GetEWSClient("https://outlook.office365.com/EWS/Exchange.asmx", cr);

                    Client.UseSlashAsFolderSeparator = true;
                    MyInfo = Client.GetMailboxInfo(c78b8efc62de13d573c2aaaf23a5cc550.Text);

                    if (Client == null)
                    {
                        Msg = "There is an error while connecting office 365. Please verify credentials.";
                        btn = MessageBoxButtons.OK;
                        MessageBox.Show(Msg, c6ae649d1d363b6caaa3a37f6c4a1fe57, btn, MessageBoxIcon.Warning);
                        BackUpButtonsStats();
                        return;
                    }

                }
                catch
                {
                    Client = null;
                    if (Client == null)
                    {
                        Msg = "There is an error while connecting office 365. Please verify credentials.";
                        btn = MessageBoxButtons.OK;
                        DialogResult rsltu = MessageBox.Show(Msg, c6ae649d1d363b6caaa3a37f6c4a1fe57, btn, MessageBoxIcon.Warning);
                        BackUpButtonsStats();
                        return;
                    }

                }
                BackUp_withSelectedPath();
            }
            catch(Exception Ex)
            {
                Msg = "There is an error while connecting office 365. Please verify credentials.";
                btn = MessageBoxButtons.OK;
                MessageBox.Show(Msg, c6ae649d1d363b6caaa3a37f6c4a1fe57, btn, MessageBoxIcon.Warning);
                BackUpButtonsStats();
            }
        }

        #endregion



        #region BackUpWithSelectedPath

        private void BackUp_withSelectedPath()
        {

            try
            {
                if (c152c0b03acbb4483998aedc4da16a5f2.InvokeRequired)
                {
                    MyDelegate d = new MyDelegate(BackUp_withSelectedPath);
                    Invoke(d, new object[] { });
                }
                else
                {

                    btnNext.Enabled = true;
                    cdcadab8f2bfe267eaf0145e9ac9562fd = new Thread(new ThreadStart(ExportToExchange));


                    if (cdcadab8f2bfe267eaf0145e9ac9562fd != null)
                    {
                        btnNext.Text = "&&Exit";
                        btnBack.Text = "Cancel";
                        ca32d5e422fcd7ce5cf5952b3f326d0a5.Enabled = false;
                        c78b8efc62de13d573c2aaaf23a5cc550.Enabled = false;
                        c14fcde02de21ab6c1cfd58fe4cb77f06.Enabled = false;
                    }

                    cdcadab8f2bfe267eaf0145e9ac9562fd.Start();

                }
            }
            catch
            {

                BackUpButtonsStats();
            }
        }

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

        private void BackUpButtonsStats()
        {
            try
            {
                if (c152c0b03acbb4483998aedc4da16a5f2.InvokeRequired)
                {
                    BackUpButtonsStatsInvoke myupdate = new BackUpButtonsStatsInvoke(BackUpButtonsStats);
                    Invoke(myupdate, new object[] { });
                }
                else
                {



                    btnNext.Enabled = true;
                    cdcadab8f2bfe267eaf0145e9ac9562fd = null;
                    cbcdbb316ece81919ced611f01cd6a72a.Text = string.Empty;
                    cb5cf3b16eb58f10cfd0a205399332a1c.Visible = false;
                    cbc6c4a2d00460661eb0527f130d8facb.Visible = false;
                    c3f339995fd805a5dcbea50927797875d.Visible = false;
                    btnBack.Text = "Export To PST";
                    btnNext.Text = "&&New Process";
                    c0608cbfa2f71d65630919b95fe81f6a6 = false;
                    c854c5e52b9ec42f16bd6d9541d75b14e = false;
                    c1caafad7a80a5022ad55808c08a75be3.Enabled = true;

                    if (cd4bd0877dbc92766a542cd69d299da51.Checked || c40addd8622013e6309268189c45931ae.Checked)
                    {
                        c76cb3ebccebd4cf6803144a5aaf4dcc1.Enabled = true;
                        cd4bd0877dbc92766a542cd69d299da51.Enabled = true;
                        c40addd8622013e6309268189c45931ae.Enabled = true;
                        cbcdbb316ece81919ced611f01cd6a72a.Enabled = true;
                        ca32d5e422fcd7ce5cf5952b3f326d0a5.Enabled = true;
                        return;
                    }

                    if ((c9a8c8b261947b6e33f81caf179513c62 == 0) || (c9a8c8b261947b6e33f81caf179513c62 == 5) || (c9a8c8b261947b6e33f81caf179513c62 == 12))
                    {
                        c3a62add00ae6e06da7793928908c54f4.Visible = false;
                        cb07eb5982c748353a80fd3a6b75c9cd7.Visible = false;
                        cc55e0000d31a15c615406ac334ab846d.Visible = false;
                    }
                    else
                    {
                        c3a62add00ae6e06da7793928908c54f4.Visible = true;
                        cc55e0000d31a15c615406ac334ab846d.Visible = true;
                        c3a62add00ae6e06da7793928908c54f4.Enabled = true;
                        cb07eb5982c748353a80fd3a6b75c9cd7.Visible = true;
                    }

                    if (c9a8c8b261947b6e33f81caf179513c62 == 11)
                    {
                        Client = null;
                        cea31f4d64596f3c1899f2b646f66909c = string.Empty;
                        c3a62add00ae6e06da7793928908c54f4.Visible = false;
                        cc55e0000d31a15c615406ac334ab846d.Visible = false;
                        c83c36c162cf0d321c0abf3af0cf6e9b3.Visible = false;
                        c0edb166b4438aba7c8a3fc9732d24787.Visible = false;
                        cbcdbb316ece81919ced611f01cd6a72a.Visible = false;
                        ca32d5e422fcd7ce5cf5952b3f326d0a5.Visible = false;
                        c9f6f7fa4ea2274b290f217f34cff7ae3.Visible = true;
                        c78b8efc62de13d573c2aaaf23a5cc550.Visible = true;
                        c0dededfbadab237de0ce16546a391ff5.Visible = true;

                        c14fcde02de21ab6c1cfd58fe4cb77f06.Visible = true;
                        c78b8efc62de13d573c2aaaf23a5cc550.Enabled = true;
                        c14fcde02de21ab6c1cfd58fe4cb77f06.Enabled = true;

                        cb07eb5982c748353a80fd3a6b75c9cd7.Visible = false;
                    }

                    c76cb3ebccebd4cf6803144a5aaf4dcc1.Enabled = true;
                    cd4bd0877dbc92766a542cd69d299da51.Enabled = true;
                    c40addd8622013e6309268189c45931ae.Enabled = true;
                    cbcdbb316ece81919ced611f01cd6a72a.Enabled = true;
                    ca32d5e422fcd7ce5cf5952b3f326d0a5.Enabled = true;
                }
            }
            catch
            {

            }

        }

        private void SelectPath(object sender, EventArgs e)
        {
            string folderDateTime;
            string folderPath;
            string strFileName;

            if (cd4bd0877dbc92766a542cd69d299da51.Checked || c40addd8622013e6309268189c45931ae.Checked)
            {
                cbcdbb316ece81919ced611f01cd6a72a.Text = string.Empty;
                folderBrowserDialog.SelectedPath = string.Empty;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                    folderPath = folderBrowserDialog.SelectedPath;
                    folderPath += string.Concat("\\Export-", folderDateTime);
                    Directory.CreateDirectory(folderPath);
                    cbcdbb316ece81919ced611f01cd6a72a.Text = folderPath;
                    cea31f4d64596f3c1899f2b646f66909c = string.Empty;
                }
            }
            else if (c9a8c8b261947b6e33f81caf179513c62 != 0 && c9a8c8b261947b6e33f81caf179513c62 != 12)
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                    folderPath = folderBrowserDialog.SelectedPath;
                    folderPath += string.Concat("\\Export-", folderDateTime);
                    Directory.CreateDirectory(folderPath);
                    cbcdbb316ece81919ced611f01cd6a72a.Text = folderPath;
                    cea31f4d64596f3c1899f2b646f66909c = string.Empty;
                }
            }
            else if (c9a8c8b261947b6e33f81caf179513c62 == 0)
            {
                folderDateTime = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    cbcdbb316ece81919ced611f01cd6a72a.Text = saveFileDialog.FileName;
                    cea31f4d64596f3c1899f2b646f66909c = "Desktop";
                    saveFileDialog.FileName = strFileName;
                }
            }
            else if (c9a8c8b261947b6e33f81caf179513c62 == 12)
            {
                folderDateTime = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
                strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;
                saveFileDialog.Filter = "All Files (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    cbcdbb316ece81919ced611f01cd6a72a.Text = saveFileDialog.FileName;
                    cea31f4d64596f3c1899f2b646f66909c = "Desktop";
                }
            }

        }
        #endregion



        #region BGWkrDoWork

        private bool BGWkrDoWork()
        {
            try
            {
                c80fea10911150e29e06fd6c220be3eb1.SelectedIndex = 0;
                cb776fa4c36aa29c67a80b5827bbba5eb = 0;
                c3a62add00ae6e06da7793928908c54f4.SelectedIndex = 0;
                c1caafad7a80a5022ad55808c08a75be3.SelectedIndex = 0;
                c9a8c8b261947b6e33f81caf179513c62 = 0;
                c3a62add00ae6e06da7793928908c54f4.Enabled = false;

                cbcdbb316ece81919ced611f01cd6a72a.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.InitialDirectory = cbcdbb316ece81919ced611f01cd6a72a.Text;
                cea31f4d64596f3c1899f2b646f66909c = "Desktop";
                string folderDateTime;
                DateTime dt = DateTime.Now;
                folderDateTime = dt.ToString("yyyy-MM-dd hh-mm-ss");
                string strFileName = @"\MsgToPst-" + folderDateTime;
                saveFileDialog.FileName = strFileName;

                cbcdbb316ece81919ced611f01cd6a72a.Text = cbcdbb316ece81919ced611f01cd6a72a.Text + "\\" + strFileName + ".pst";
                bool isAspose = blBatchProcess ? blMigrateCalToExc : true;
                if (!isAspose)
                {
                    c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(11);
                    c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(11);
                    c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(11);
                    c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(11);
                }
                else
                {
                    if (!blBatchProcess)
                    {
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
                        c1caafad7a80a5022ad55808c08a75be3.Items.RemoveAt(4);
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
