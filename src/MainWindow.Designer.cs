using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace OLMConverterWizard
{
    public partial class MainWindow
    {
        private Panel panelStatus;
        private Label lblStatus;
        private ProgressBar progressBarStatus;
        private Label lblCurrentItem;
        private Label lblLoading;
        private ProgressBar progressBarLoading;
        private ComboBox cmbFormat;
        private Label lblFileNaming;
        private ComboBox cmbFileNaming;
        private Label lblFileNamingInfo;
        private ComboBox cmbAttachmentTags;
        private Label lblDestination;
        private TextBox txtDestinationPath;
        private Button btnBrowseDestination;
        private Label lblDestinationInfo;
        private Label lblOffice365User;
        private TextBox txtOffice365User;
        private Label lblOffice365Password;
        private TextBox txtOffice365Password;
        private CheckBox chkGmailLabels;
        private CheckBox chkImapFolders;
        private Button btnCreate;
        private CheckBox rbtnPST;

        private string strAppName = "OLM Converter Wizard";
        private Thread thConversion;
        private volatile bool blStopConversion;
        private bool blCreateFolderStructure;
        private int iSelectedFormat;
        private string strDestinationKind = string.Empty;
        private int iFileNaming;
        private int iAttachmentTags;
        private bool blAskToOpenDestination;
        private bool blTreeLoaded;
        private string strConversionSource;
        private string strBackupFolder;
        private string strTargetPath;
        private string strMigrationBaseFolder;
        private bool blMigrationConfigured;
        private string strCurrentOlmFile;
        private int iArchiveProgress;
        private Domino.NotesDocument MyNotesDocument;
        private string strNsfOlmPath;
        private string strExchangeFolderPath;
        private string strExchangeSourceFile;

        private void InitializeComponent()
        {
            components = new Container();
            tabControlMain = new TabControl();
            tabPageWizard = new TabPage();
            rtbWelcome = new RichTextBox();
            panelSource = new Panel();
            lblSourcePath = new Label();
            txtSourcePath = new TextBox();
            btnBrowseFile = new Button();
            btnBrowseFolder = new Button();
            lblSourceInfo = new Label();
            treeViewFolders = new TreeView();
            lblLoading = new Label();
            progressBarLoading = new ProgressBar();
            panelOLMElite = new Panel();
            label11 = new Label();
            cmbFormat = new ComboBox();
            lblFileNaming = new Label();
            cmbFileNaming = new ComboBox();
            lblFileNamingInfo = new Label();
            label12 = new Label();
            cmbAttachmentTags = new ComboBox();
            linkLabel1 = new LinkLabel();
            lblDestination = new Label();
            txtDestinationPath = new TextBox();
            btnBrowseDestination = new Button();
            lblDestinationInfo = new Label();
            lblOffice365User = new Label();
            txtOffice365User = new TextBox();
            lblOffice365Password = new Label();
            txtOffice365Password = new TextBox();
            rbtnPST = new CheckBox();
            chkGmailLabels = new CheckBox();
            chkImapFolders = new CheckBox();
            btnCreate = new Button();
            button2 = new Button();
            button3 = new Button();
            groupBox1 = new GroupBox();
            btnDetails = new Button();
            panelStatus = new Panel();
            lblStatus = new Label();
            progressBarStatus = new ProgressBar();
            lblCurrentItem = new Label();
            btnBack = new Button();
            btnNext = new Button();
            openFileDialog = new OpenFileDialog();
            folderBrowserDialog = new FolderBrowserDialog();
            saveFileDialog = new SaveFileDialog();
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker2 = new BackgroundWorker();

            // Source page
            lblSourcePath.Text = "Select an OLM file, or a folder that holds OLM files:";
            lblSourcePath.SetBounds(12, 16, 580, 20);
            txtSourcePath.SetBounds(12, 40, 390, 22);
            btnBrowseFile.Text = "Browse File";
            btnBrowseFile.SetBounds(410, 38, 95, 26);
            btnBrowseFile.Click += new System.EventHandler(btnBrowseFile_Click);
            btnBrowseFolder.Text = "Browse Folder";
            btnBrowseFolder.SetBounds(510, 38, 95, 26);
            btnBrowseFolder.Click += new System.EventHandler(btnBrowseFolder_Click);
            lblSourceInfo.Text = "Outlook for Mac archives (.olm) are read as they are; Outlook for Mac need not be installed.";
            lblSourceInfo.SetBounds(12, 76, 580, 40);
            lblLoading.Text = "Loading mail folders, please wait...";
            lblLoading.SetBounds(200, 140, 220, 20);
            lblLoading.Visible = false;
            progressBarLoading.Style = ProgressBarStyle.Marquee;
            progressBarLoading.SetBounds(200, 164, 220, 16);
            progressBarLoading.Visible = false;
            treeViewFolders.CheckBoxes = true;
            treeViewFolders.SetBounds(12, 12, 592, 316);
            treeViewFolders.BeforeExpand += new TreeViewCancelEventHandler(treeViewFolders_BeforeExpand);
            panelSource.Dock = DockStyle.Fill;
            panelSource.Controls.AddRange(new Control[] { lblSourcePath, txtSourcePath, btnBrowseFile, btnBrowseFolder, lblSourceInfo,
                lblLoading, progressBarLoading, treeViewFolders });

            // Options page
            label11.Text = "Output format:";
            label11.SetBounds(12, 16, 135, 20);
            cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormat.Items.AddRange(new object[] { "PST", "MSG", "EML", "TXT", "DXL", "HTML", "XML", "DOC", "DOCX", "TGZ", "NSF", "Office 365", "MBOX", "Backup", "Migration" });
            cmbFormat.SetBounds(150, 12, 200, 24);
            cmbFormat.SelectedIndexChanged += new System.EventHandler(cmbFormat_SelectedIndexChanged);
            lblFileNaming.Text = "File naming:";
            lblFileNaming.SetBounds(12, 48, 135, 20);
            cmbFileNaming.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFileNaming.Items.AddRange(new object[] { "Subject_DD-MM-YYYY", "From_Subject_YYYY-MM-DD", "From_Subject_DD-MM-YYYY", "DD-MM-YYYY_From_Subject",
                "YYYY-MM-DD HH_MM_SS_From_Subject", "YYYY-MM-DD-HHMM", "From_YYYY-MM-DD-HHMM", "MM-DD-YYYY_Subject_From", "YYYY-MM-DD_From_Subject", "Sequence number" });
            cmbFileNaming.SetBounds(150, 44, 300, 24);
            cmbFileNaming.SelectedIndexChanged += new System.EventHandler(cmbFileNaming_SelectedIndexChanged);
            lblFileNamingInfo.Text = "The name given to each message file";
            lblFileNamingInfo.SetBounds(150, 70, 300, 18);
            label12.Text = "Attachment tags (TXT):";
            label12.SetBounds(12, 98, 135, 20);
            cmbAttachmentTags.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAttachmentTags.Items.AddRange(new object[] { "Standard tags", "Tags with XLS and XML", "Office 2007 tags", "Office 2010 tags" });
            cmbAttachmentTags.SetBounds(150, 94, 200, 24);
            cmbAttachmentTags.SelectedIndexChanged += new System.EventHandler(cmbAttachmentTags_SelectedIndexChanged);
            linkLabel1.Text = "Supported attachment formats";
            linkLabel1.SetBounds(370, 98, 220, 20);
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(DisplayAttachmentFileTypes);
            lblDestination.Text = "Destination:";
            lblDestination.SetBounds(12, 134, 135, 20);
            txtDestinationPath.SetBounds(150, 130, 350, 22);
            btnBrowseDestination.Text = "Browse";
            btnBrowseDestination.SetBounds(510, 128, 95, 26);
            btnBrowseDestination.Click += new System.EventHandler(SelectPath);
            lblDestinationInfo.Text = "The converted mail is written here";
            lblDestinationInfo.SetBounds(150, 156, 350, 18);
            lblOffice365User.Text = "Office 365 user:";
            lblOffice365User.SetBounds(12, 134, 135, 20);
            txtOffice365User.SetBounds(150, 130, 250, 22);
            lblOffice365Password.Text = "Password:";
            lblOffice365Password.SetBounds(12, 164, 135, 20);
            txtOffice365Password.PasswordChar = '*';
            txtOffice365Password.SetBounds(150, 160, 250, 22);
            lblOffice365User.Visible = txtOffice365User.Visible = false;
            lblOffice365Password.Visible = txtOffice365Password.Visible = false;
            rbtnPST.Text = "Create one PST file per mailbox";
            rbtnPST.SetBounds(150, 192, 350, 22);
            chkGmailLabels.Text = "Convert folders to Gmail labels (EML)";
            chkGmailLabels.SetBounds(12, 222, 290, 22);
            chkGmailLabels.CheckedChanged += new System.EventHandler(checkbox2Labels_CheckedChanged);
            chkImapFolders.Text = "Export folders for IMAP upload (EML)";
            chkImapFolders.SetBounds(310, 222, 290, 22);
            btnCreate.Text = "Create Google IMAP XML";
            btnCreate.SetBounds(12, 256, 180, 28);
            btnCreate.Click += new System.EventHandler(btnCreate_Click);
            button2.Text = "Migration Settings";
            button2.SetBounds(12, 256, 180, 28);
            button2.Click += new System.EventHandler(button2_Click);
            btnCreate.Visible = button2.Visible = button3.Visible = false;
            panelOLMElite.Dock = DockStyle.Fill;
            panelOLMElite.Controls.AddRange(new Control[] { label11, cmbFormat, lblFileNaming, cmbFileNaming,
                lblFileNamingInfo, label12, cmbAttachmentTags, linkLabel1, lblDestination, txtDestinationPath,
                btnBrowseDestination, lblDestinationInfo, lblOffice365User, txtOffice365User,
                lblOffice365Password, txtOffice365Password, rbtnPST, chkGmailLabels, chkImapFolders,
                btnCreate, button2, button3, groupBox1, btnDetails });

            // Wizard page and tabs
            rtbWelcome.Dock = DockStyle.Fill;
            rtbWelcome.ReadOnly = true;
            tabPageWizard.Controls.AddRange(new Control[] { panelOLMElite, rtbWelcome, panelSource });
            tabControlMain.TabPages.Add(tabPageWizard);
            tabControlMain.SetBounds(8, 8, 624, 370);

            // Status and buttons
            lblStatus.SetBounds(0, 0, 624, 18);
            progressBarStatus.SetBounds(0, 20, 400, 16);
            lblCurrentItem.SetBounds(410, 20, 214, 18);
            lblStatus.Visible = progressBarStatus.Visible = lblCurrentItem.Visible = false;
            panelStatus.Controls.AddRange(new Control[] { lblStatus, progressBarStatus, lblCurrentItem });
            panelStatus.SetBounds(8, 384, 624, 40);
            btnBack.Text = "< Back";
            btnBack.SetBounds(444, 432, 90, 28);
            btnBack.Click += new System.EventHandler(OnClickBackandCancel);
            btnNext.Text = "Next >";
            btnNext.SetBounds(542, 432, 90, 28);
            btnNext.Click += new System.EventHandler(Btnnext_Click);

            openFileDialog.Filter = "Outlook for Mac archives (*.olm)|*.olm";
            backgroundWorker1.DoWork += new DoWorkEventHandler(OnDoWorkExportToRestore);
            backgroundWorker2.DoWork += delegate { BuildAllNodes(); };

            ClientSize = new Size(640, 470);
            Controls.AddRange(new Control[] { tabControlMain, panelStatus, btnBack, btnNext });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "OLM Converter Wizard";
            FormClosing += new FormClosingEventHandler(MainWindow_FormClosing);
            Load += new System.EventHandler(MainWindow_Load);
        }
    }
}
