using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace OLMConverterWizard
{
    public partial class MainWindow
    {
        private Panel c152c0b03acbb4483998aedc4da16a5f2;
        private Label cbc6c4a2d00460661eb0527f130d8facb;
        private ProgressBar cb5cf3b16eb58f10cfd0a205399332a1c;
        private Label c3f339995fd805a5dcbea50927797875d;
        private Label cfc39d84cb366f4f5a7bf4a08987e46f6;
        private ProgressBar cd09e6932ea2d9026376f9a1035eff38a;
        private ComboBox c1caafad7a80a5022ad55808c08a75be3;
        private Label cc55e0000d31a15c615406ac334ab846d;
        private ComboBox c3a62add00ae6e06da7793928908c54f4;
        private Label cb07eb5982c748353a80fd3a6b75c9cd7;
        private ComboBox c80fea10911150e29e06fd6c220be3eb1;
        private Label c83c36c162cf0d321c0abf3af0cf6e9b3;
        private TextBox cbcdbb316ece81919ced611f01cd6a72a;
        private Button ca32d5e422fcd7ce5cf5952b3f326d0a5;
        private Label c0edb166b4438aba7c8a3fc9732d24787;
        private Label c9f6f7fa4ea2274b290f217f34cff7ae3;
        private TextBox c78b8efc62de13d573c2aaaf23a5cc550;
        private Label c0dededfbadab237de0ce16546a391ff5;
        private TextBox c14fcde02de21ab6c1cfd58fe4cb77f06;
        private CheckBox cd4bd0877dbc92766a542cd69d299da51;
        private CheckBox c40addd8622013e6309268189c45931ae;
        private Button c76cb3ebccebd4cf6803144a5aaf4dcc1;
        private CheckBox rbtnPST;

        private string c6ae649d1d363b6caaa3a37f6c4a1fe57 = "OLM Converter Wizard";
        private Thread cdcadab8f2bfe267eaf0145e9ac9562fd;
        private volatile bool c0608cbfa2f71d65630919b95fe81f6a6;
        private bool c854c5e52b9ec42f16bd6d9541d75b14e;
        private int c9a8c8b261947b6e33f81caf179513c62;
        private string cea31f4d64596f3c1899f2b646f66909c = string.Empty;
        private int cb776fa4c36aa29c67a80b5827bbba5eb;
        private int c4cc7102b042508ace8a52b380e196f4f;
        private bool ca03eb33ddb7225cbea527d2ffa5a4404;
        private bool c79baf2b7ec7d1f806f3ebed98a512b54;
        private string c911adc16623bbdf24bb0758227c9d7bb;
        private string cd12128187e007500803ab11752d9f99c;
        private string c1f84554c3a10b3e7409fea1e96d64b76;
        private string c347ea9d716403e7255f5781aa5de768d;
        private bool cdef44ff2fb57d77acb41cf81434629e9;
        private string c8ef31987ec0f3ce34d54313006d39783;
        private int c4fefaa5ccb5442e61bd80610acd4f677;
        private Domino.NotesDocument c7d754debf024f2b1c2d0e0d7b55342f0;
        private string c7f617563bafd61553f9ac06e1288a0c8;
        private string c87131ea2c8d5921b79ae09aa9eaaef5e;
        private string ccdc0172b4dcda3c1da1b22f29c72d2f9;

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
            cfc39d84cb366f4f5a7bf4a08987e46f6 = new Label();
            cd09e6932ea2d9026376f9a1035eff38a = new ProgressBar();
            panelOLMElite = new Panel();
            label11 = new Label();
            c1caafad7a80a5022ad55808c08a75be3 = new ComboBox();
            cc55e0000d31a15c615406ac334ab846d = new Label();
            c3a62add00ae6e06da7793928908c54f4 = new ComboBox();
            cb07eb5982c748353a80fd3a6b75c9cd7 = new Label();
            label12 = new Label();
            c80fea10911150e29e06fd6c220be3eb1 = new ComboBox();
            linkLabel1 = new LinkLabel();
            c83c36c162cf0d321c0abf3af0cf6e9b3 = new Label();
            cbcdbb316ece81919ced611f01cd6a72a = new TextBox();
            ca32d5e422fcd7ce5cf5952b3f326d0a5 = new Button();
            c0edb166b4438aba7c8a3fc9732d24787 = new Label();
            c9f6f7fa4ea2274b290f217f34cff7ae3 = new Label();
            c78b8efc62de13d573c2aaaf23a5cc550 = new TextBox();
            c0dededfbadab237de0ce16546a391ff5 = new Label();
            c14fcde02de21ab6c1cfd58fe4cb77f06 = new TextBox();
            rbtnPST = new CheckBox();
            cd4bd0877dbc92766a542cd69d299da51 = new CheckBox();
            c40addd8622013e6309268189c45931ae = new CheckBox();
            c76cb3ebccebd4cf6803144a5aaf4dcc1 = new Button();
            button2 = new Button();
            button3 = new Button();
            groupBox1 = new GroupBox();
            btnDetails = new Button();
            c152c0b03acbb4483998aedc4da16a5f2 = new Panel();
            cbc6c4a2d00460661eb0527f130d8facb = new Label();
            cb5cf3b16eb58f10cfd0a205399332a1c = new ProgressBar();
            c3f339995fd805a5dcbea50927797875d = new Label();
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
            cfc39d84cb366f4f5a7bf4a08987e46f6.Text = "Loading mail folders, please wait...";
            cfc39d84cb366f4f5a7bf4a08987e46f6.SetBounds(200, 140, 220, 20);
            cfc39d84cb366f4f5a7bf4a08987e46f6.Visible = false;
            cd09e6932ea2d9026376f9a1035eff38a.Style = ProgressBarStyle.Marquee;
            cd09e6932ea2d9026376f9a1035eff38a.SetBounds(200, 164, 220, 16);
            cd09e6932ea2d9026376f9a1035eff38a.Visible = false;
            treeViewFolders.CheckBoxes = true;
            treeViewFolders.SetBounds(12, 12, 592, 316);
            treeViewFolders.BeforeExpand += new TreeViewCancelEventHandler(treeViewFolders_BeforeExpand);
            panelSource.Dock = DockStyle.Fill;
            panelSource.Controls.AddRange(new Control[] { lblSourcePath, txtSourcePath, btnBrowseFile, btnBrowseFolder, lblSourceInfo,
                cfc39d84cb366f4f5a7bf4a08987e46f6, cd09e6932ea2d9026376f9a1035eff38a, treeViewFolders });

            // Options page
            label11.Text = "Output format:";
            label11.SetBounds(12, 16, 135, 20);
            c1caafad7a80a5022ad55808c08a75be3.DropDownStyle = ComboBoxStyle.DropDownList;
            c1caafad7a80a5022ad55808c08a75be3.Items.AddRange(new object[] { "PST", "MSG", "EML", "TXT", "DXL", "HTML", "XML", "DOC", "DOCX", "TGZ", "NSF", "Office 365", "MBOX", "Backup", "Migration" });
            c1caafad7a80a5022ad55808c08a75be3.SetBounds(150, 12, 200, 24);
            c1caafad7a80a5022ad55808c08a75be3.SelectedIndexChanged += new System.EventHandler(c1caafad7a80a5022ad55808c08a75be3_SelectedIndexChanged);
            cc55e0000d31a15c615406ac334ab846d.Text = "File naming:";
            cc55e0000d31a15c615406ac334ab846d.SetBounds(12, 48, 135, 20);
            c3a62add00ae6e06da7793928908c54f4.DropDownStyle = ComboBoxStyle.DropDownList;
            c3a62add00ae6e06da7793928908c54f4.Items.AddRange(new object[] { "Subject_DD-MM-YYYY", "From_Subject_YYYY-MM-DD", "From_Subject_DD-MM-YYYY", "DD-MM-YYYY_From_Subject",
                "YYYY-MM-DD HH_MM_SS_From_Subject", "YYYY-MM-DD-HHMM", "From_YYYY-MM-DD-HHMM", "MM-DD-YYYY_Subject_From", "YYYY-MM-DD_From_Subject", "Sequence number" });
            c3a62add00ae6e06da7793928908c54f4.SetBounds(150, 44, 300, 24);
            c3a62add00ae6e06da7793928908c54f4.SelectedIndexChanged += new System.EventHandler(c3a62add00ae6e06da7793928908c54f4_SelectedIndexChanged);
            cb07eb5982c748353a80fd3a6b75c9cd7.Text = "The name given to each message file";
            cb07eb5982c748353a80fd3a6b75c9cd7.SetBounds(150, 70, 300, 18);
            label12.Text = "Attachment tags (TXT):";
            label12.SetBounds(12, 98, 135, 20);
            c80fea10911150e29e06fd6c220be3eb1.DropDownStyle = ComboBoxStyle.DropDownList;
            c80fea10911150e29e06fd6c220be3eb1.Items.AddRange(new object[] { "Standard tags", "Tags with XLS and XML", "Office 2007 tags", "Office 2010 tags" });
            c80fea10911150e29e06fd6c220be3eb1.SetBounds(150, 94, 200, 24);
            c80fea10911150e29e06fd6c220be3eb1.SelectedIndexChanged += new System.EventHandler(c80fea10911150e29e06fd6c220be3eb1_SelectedIndexChanged);
            linkLabel1.Text = "Supported attachment formats";
            linkLabel1.SetBounds(370, 98, 220, 20);
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(DisplayAttachmentFileTypes);
            c83c36c162cf0d321c0abf3af0cf6e9b3.Text = "Destination:";
            c83c36c162cf0d321c0abf3af0cf6e9b3.SetBounds(12, 134, 135, 20);
            cbcdbb316ece81919ced611f01cd6a72a.SetBounds(150, 130, 350, 22);
            ca32d5e422fcd7ce5cf5952b3f326d0a5.Text = "Browse";
            ca32d5e422fcd7ce5cf5952b3f326d0a5.SetBounds(510, 128, 95, 26);
            ca32d5e422fcd7ce5cf5952b3f326d0a5.Click += new System.EventHandler(SelectPath);
            c0edb166b4438aba7c8a3fc9732d24787.Text = "The converted mail is written here";
            c0edb166b4438aba7c8a3fc9732d24787.SetBounds(150, 156, 350, 18);
            c9f6f7fa4ea2274b290f217f34cff7ae3.Text = "Office 365 user:";
            c9f6f7fa4ea2274b290f217f34cff7ae3.SetBounds(12, 134, 135, 20);
            c78b8efc62de13d573c2aaaf23a5cc550.SetBounds(150, 130, 250, 22);
            c0dededfbadab237de0ce16546a391ff5.Text = "Password:";
            c0dededfbadab237de0ce16546a391ff5.SetBounds(12, 164, 135, 20);
            c14fcde02de21ab6c1cfd58fe4cb77f06.PasswordChar = '*';
            c14fcde02de21ab6c1cfd58fe4cb77f06.SetBounds(150, 160, 250, 22);
            c9f6f7fa4ea2274b290f217f34cff7ae3.Visible = c78b8efc62de13d573c2aaaf23a5cc550.Visible = false;
            c0dededfbadab237de0ce16546a391ff5.Visible = c14fcde02de21ab6c1cfd58fe4cb77f06.Visible = false;
            rbtnPST.Text = "Create one PST file per mailbox";
            rbtnPST.SetBounds(150, 192, 350, 22);
            cd4bd0877dbc92766a542cd69d299da51.Text = "Convert folders to Gmail labels (EML)";
            cd4bd0877dbc92766a542cd69d299da51.SetBounds(12, 222, 290, 22);
            cd4bd0877dbc92766a542cd69d299da51.CheckedChanged += new System.EventHandler(checkbox2Labels_CheckedChanged);
            c40addd8622013e6309268189c45931ae.Text = "Export folders for IMAP upload (EML)";
            c40addd8622013e6309268189c45931ae.SetBounds(310, 222, 290, 22);
            c76cb3ebccebd4cf6803144a5aaf4dcc1.Text = "Create Google IMAP XML";
            c76cb3ebccebd4cf6803144a5aaf4dcc1.SetBounds(12, 256, 180, 28);
            c76cb3ebccebd4cf6803144a5aaf4dcc1.Click += new System.EventHandler(btnCreate_Click);
            button2.Text = "Migration Settings";
            button2.SetBounds(12, 256, 180, 28);
            button2.Click += new System.EventHandler(button2_Click);
            c76cb3ebccebd4cf6803144a5aaf4dcc1.Visible = button2.Visible = button3.Visible = false;
            panelOLMElite.Dock = DockStyle.Fill;
            panelOLMElite.Controls.AddRange(new Control[] { label11, c1caafad7a80a5022ad55808c08a75be3, cc55e0000d31a15c615406ac334ab846d, c3a62add00ae6e06da7793928908c54f4,
                cb07eb5982c748353a80fd3a6b75c9cd7, label12, c80fea10911150e29e06fd6c220be3eb1, linkLabel1, c83c36c162cf0d321c0abf3af0cf6e9b3, cbcdbb316ece81919ced611f01cd6a72a,
                ca32d5e422fcd7ce5cf5952b3f326d0a5, c0edb166b4438aba7c8a3fc9732d24787, c9f6f7fa4ea2274b290f217f34cff7ae3, c78b8efc62de13d573c2aaaf23a5cc550,
                c0dededfbadab237de0ce16546a391ff5, c14fcde02de21ab6c1cfd58fe4cb77f06, rbtnPST, cd4bd0877dbc92766a542cd69d299da51, c40addd8622013e6309268189c45931ae,
                c76cb3ebccebd4cf6803144a5aaf4dcc1, button2, button3, groupBox1, btnDetails });

            // Wizard page and tabs
            rtbWelcome.Dock = DockStyle.Fill;
            rtbWelcome.ReadOnly = true;
            tabPageWizard.Controls.AddRange(new Control[] { panelOLMElite, rtbWelcome, panelSource });
            tabControlMain.TabPages.Add(tabPageWizard);
            tabControlMain.SetBounds(8, 8, 624, 370);

            // Status and buttons
            cbc6c4a2d00460661eb0527f130d8facb.SetBounds(0, 0, 624, 18);
            cb5cf3b16eb58f10cfd0a205399332a1c.SetBounds(0, 20, 400, 16);
            c3f339995fd805a5dcbea50927797875d.SetBounds(410, 20, 214, 18);
            cbc6c4a2d00460661eb0527f130d8facb.Visible = cb5cf3b16eb58f10cfd0a205399332a1c.Visible = c3f339995fd805a5dcbea50927797875d.Visible = false;
            c152c0b03acbb4483998aedc4da16a5f2.Controls.AddRange(new Control[] { cbc6c4a2d00460661eb0527f130d8facb, cb5cf3b16eb58f10cfd0a205399332a1c, c3f339995fd805a5dcbea50927797875d });
            c152c0b03acbb4483998aedc4da16a5f2.SetBounds(8, 384, 624, 40);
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
            Controls.AddRange(new Control[] { tabControlMain, c152c0b03acbb4483998aedc4da16a5f2, btnBack, btnNext });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "OLM Converter Wizard";
            FormClosing += new FormClosingEventHandler(MainWindow_FormClosing);
            Load += new System.EventHandler(MainWindow_Load);
        }
    }
}
