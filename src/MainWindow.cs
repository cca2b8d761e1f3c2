/*
 * Holds the wizard's shared state: the step counter, the checked source paths, the srcMboxFiles
 * list, thread references and the designer controls. It also holds the constructor, a license
 * check and the step-to-panel switch. The constructor loads the welcome RTF and shows step 1
 * through ChangeTabs. CheckValueOfficeVersion turns a resource string into a registry key name by
 * XOR through GetBytes, reads values under that key, and sets the feature flags and window title
 * from them. ChangeTabs shows and hides controls for each step and calls itself again on the UI
 * thread when invoked from another thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SautinSoft;

namespace OLMConverterWizard
{
    public partial class MainWindow : Form
    {
        #region Variables

        private TreeNode MainNode;
        private int iStatusRunFlag;
        private string szLocalFolderName;
        private int iConvertStep;
        private Domino.NotesSession MyNotesSession;
        private Domino.NotesDatabase MyMailFileDatabase;
        private Domino.NotesDatabase MyMailDatabase;
        private Domino.NotesDatabase MyRemoteMailFileDatabase;
        private string MailServerToConnect;
        private string MailFileToConnect;
        private string RemoteMailFileToConnect;
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo MyInfo;
        private Aspose.Email.Clients.Exchange.ExchangeFolderInfo myFolder;
        /// <summary>
        /// FullPath strings of the checked tree nodes, set when the node selection page is
        /// confirmed.
        /// </summary>
        public List<string> ListSelectedPath;
        /// <summary>
        /// Reset to 0 each time a run is started from the Next button.
        /// </summary>
        private int iCurrentMessageProcessed;
        private int iTotalMessagesToProcess;
        /// <summary>
        /// The source text box value captured on leaving the node selection page.
        /// </summary>
        public string strSourceDirectory;
        private bool blStop_Sync;
        private bool blIsOffice2010;
        private Thread thLoad;
        private string strProgressBarJobTime;
        private Thread thOLMElite;
        private TreeNode TreeNodeSource;
        private bool blIsSupportedOffice;
        private bool blBatchProcess;

        private TabControl tabControlMain;
        private TabPage tabPageWizard;
        private Button btnBack;
        private ImageList imageList1;
        private ImageList imageList2;
        private RichTextBox rtbWelcome;
        private Button btnCancel;
        private Panel panelHeader;
        private Label lblHeader;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private Panel panel3;
        private Label label2;
        private Panel panel4;
        private Label label3;
        private Button btnNext;
        private Label label4;
        private Panel panel5;
        private ToolStripMenuItem menuItem1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuItem2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuItem3;
        private ToolStripMenuItem menuItem4;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuItem5;
        private ToolStripMenuItem menuItem6;
        private ContextMenuStrip contextMenuTree;
        private TabPage tabPageAbout;
        private Label label5;
        private LinkLabel linkLabel1;
        private Label label6;
        private LinkLabel linkLabel2;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private LinkLabel linkLabel3;
        private FolderBrowserDialog folderBrowserDialog;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private BackgroundWorker backgroundWorker1;
        private Panel panelOLMElite;
        private ComboBox comboBox1;
        private Label label11;
        private Label label12;
        private TextBox textBox1;
        private Label label13;
        private TextBox textBox2;
        private Button button1;
        private Label label14;
        private Label label15;
        private ComboBox comboBox2;
        private TextBox textBox3;
        private Label label16;
        private ProgressBar progressBar1;
        private Panel panel6;
        private Panel panelSource;
        private TextBox txtSourcePath;
        private TreeView treeViewFolders;
        private Label lblSourcePath;
        private Label label17;
        private Label label18;
        private PictureBox pictureBox1;
        private CheckBox checkBox1;
        private Button button2;
        private Button button3;
        private Button btnBrowseFile;
        private BackgroundWorker backgroundWorker2;
        private Button btnBrowseFolder;
        private ImageList imageList3;
        private OpenFileDialog openFileDialog2;
        private Label lblSourceInfo;
        private ComboBox comboBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private ComboBox comboBox4;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private GroupBox groupBox1;
        private Button btnDetails;
        private Label label19;
        private ProgressBar progressBar2;
        private Label label20;
        private CheckBox checkBox4;

        private Aspose.Email.Clients.Exchange.WebService.IEWSClient _client;
        string szPstPath = String.Empty;
        private List<FolderInfoClass> FolderInfoClassList = new List<FolderInfoClass>();
        private bool IsExchangeFinished = false;
        private int iCurrentFolder = 0;
        private int iCurrentFolderProcessed = 0;
        private int iTotalFolder = 0;
        private Aspose.Email.Storage.Pst.PersonalStorage pst = null;
        private string m_szLotusDeviceDocExportPath = string.Empty;
        /// <summary>
        /// Distinct existing file paths derived from ListSelectedPath. Its count is the progress
        /// bar maximum, and an empty list stops a run from starting.
        /// </summary>
        public ArrayList srcMboxFiles = new ArrayList();
        bool iKernalFound = false;
        string strDestinationPath = String.Empty;
        string strSourcePath = String.Empty;
        public bool blNsfURL = false;	//boolean
        string notesServerName = String.Empty;
        string strOLKDBOutputPath = String.Empty;
        private UseOffice MyOffice = null;
        string strConnectCred = String.Empty;
        private bool blMigrateCalToExc = false;
        private bool blOLM = false;
        private string blKernalPath = string.Empty;
        private string strConvAll = string.Empty;
        private string strDestinationFileExtenstionDefault = string.Empty;
        /// <summary>
        /// Starts at 1, the welcome page. Next raises it and Back lowers it. Pages 5 and up only
        /// start or control a run, so the value stays at 4 or below.
        /// </summary>
        private int iCurrStep = 1;
        Stopwatch sw = new Stopwatch();

        /// <summary>
        /// The designer container, released in Dispose.
        /// </summary>
        private IContainer components = null;
        #endregion

        public MainWindow()
        {
            // Must run first, because the lines below use controls it creates.
            InitializeComponent();

            rtbWelcome.Rtf = Resources.RTFConverterPageContent;
            // Step 1 shows only the welcome text and hides the source and tree controls.
            ChangeTabs(iCurrStep);
        }

        public Aspose.Email.Clients.Exchange.WebService.IEWSClient Client
        {
            get { return _client; }
            set { _client = value; }
        }

        #region Private Methods
        /// <summary>
        /// This function will used to check the valid office version for executing the migration process.
        /// </summary>
        /// <returns>Boolean</returns>
        private bool CheckValueOfficeVersion()
        {
            // All three flags start true. They are cleared only when the registry key exists and
            // holds a non-empty value named by Resources.OLM2PST_MessageEXCOLMProperties. The
            // version value then sets them back in part: Office2K leaves batch off, Office2K3
            // turns batch on, Office2K7 turns batch and calendar migration on, and any other value
            // leaves both off. Registry exceptions are swallowed, keeping the flags as they were,
            // and blFlag is returned true on every path.
            bool blFlag = true;

            blIsSupportedOffice = true;
            blBatchProcess = true;
            blMigrateCalToExc = true;
            string strLicensed = Resources.Licensed;
            byte[] arrrychValues = System.Text.Encoding.UTF8.GetBytes(strLicensed);
            // GetBytes with 10 turns the resource bytes into the registry subkey name stored in
            // strConvAll; applying the same XOR again gives back the original bytes.
            byte[] bs = GetBytes(arrrychValues, 10);
            strConvAll = System.Text.Encoding.UTF8.GetString(bs);
            RegistryKey regKey = null;
            object objValue = null;
            string strOffice = string.Empty;
            try
            {
                regKey = Registry.ClassesRoot.OpenSubKey(strConvAll);
                if (regKey != null)
                {
                    objValue = regKey.GetValue(Resources.OLM2PST_MessageEXCOLMProperties);
                    if (objValue != null && objValue.ToString() != String.Empty)
                    {
                        blIsSupportedOffice = false;
                        blBatchProcess = false;
                        blMigrateCalToExc = false;
                        objValue = regKey.GetValue(Resources.OLNofficeVersion);
                        if (objValue != null && objValue.ToString() != String.Empty)
                        {
                            strOffice = string.Empty;
                            strOffice = objValue.ToString();
                            if (strOffice == Resources.Office2K)
                                blBatchProcess = false;
                            else if (strOffice == Resources.Office2K3)
                                blBatchProcess = true;
                            else if (strOffice == Resources.Office2K7)
                            {
                                blBatchProcess = true;
                                blMigrateCalToExc = true;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            // Picks the title text. The supported case uses the PST resource. Otherwise one of
            // three resources is chosen by the batch and calendar flags, and button2 and button3
            // are hidden. The default extension is PST in both branches.
            if (blIsSupportedOffice)
            {
                blKernalPath = Resources.KernalPathPSTValue;
                strDestinationFileExtenstionDefault = Resources.PSTFileExtension;
            }
            else
            {
                strDestinationFileExtenstionDefault = Resources.PSTFileExtension;
                if (blBatchProcess && blMigrateCalToExc)
                    blKernalPath = Resources.KernalPathEMLCalValue;
                else if (blBatchProcess)
                    blKernalPath = Resources.KernalPathEMLBatchValue;
                else
                    blKernalPath = Resources.KernalPathEMLValue;
                button2.Visible = false;
                button3.Visible = false;
            }
            this.Text = blKernalPath;
            return blFlag;
        }

        /// <summary>
        /// XORs each byte with iValue into a new array of the same length; an empty input gives an
        /// empty array. For example, 0x41 ^ 10 is 0x4B. Convert.ToByte throws OverflowException if
        /// a result falls outside 0 to 255, which can happen when iValue is negative or above 255.
        /// </summary>
        public byte[] GetBytes(byte[] szData, Int32 iValue)
        {
            byte[] b = new byte[szData.Length];
            for (int x = 0; x < szData.Length; x++)
            {
                b[x] = Convert.ToByte(szData[x] ^ iValue);
            }
            return b;
        }

        /// <summary>
        /// When called from a thread other than the one owning tabControlMain, it calls itself
        /// again through a synchronous Invoke with the same id. Otherwise it sets visibility for
        /// steps 1 to 4. Other ids change nothing, and any exception is swallowed.
        /// </summary>
        private void ChangeTabs(int iPanelID)
        {
            try
            {
                if (tabControlMain.InvokeRequired)
                {
                    MethodInvoker method = delegate
                                               {
                                                   ChangeTabs(iPanelID);
                                               };
                    Invoke(method, null);
                }
                else
                {
                    // Step 1 hides every input control and the Back button, leaving only the
                    // welcome text.
                    if (iPanelID == 1)
                    {
                        tabControlMain.TabPages[0].Text = Resources.Welcome;
                        rtbWelcome.Visible = true;
                        btnBack.Visible = false;
                        lblSourcePath.Visible = false;
                        txtSourcePath.Visible = false;
                        btnBrowseFile.Visible = false;
                        btnBrowseFolder.Visible = false;
                        lblSourceInfo.Visible = false;
                        panelSource.Visible = false;
                        treeViewFolders.Visible = false;
                        panelOLMElite.Visible = false;
                        groupBox1.Visible = false;
                        btnDetails.Visible = false;
                    }
                    else if (iPanelID == 2)
                    {
                        // Step 2 shows the source path entry and browse buttons and hides the tree
                        // and the later panels.
                        tabControlMain.TabPages[0].Text = Resources.Information;
                        btnBack.Visible = true;
                        panelSource.Visible = true;
                        txtSourcePath.Visible = true;
                        btnBrowseFile.Visible = true;
                        btnBrowseFolder.Visible = true;
                        lblSourceInfo.Visible = true;
                        lblSourcePath.Visible = true;
                        rtbWelcome.Visible = false;

                        //Not Used Other Tabs
                        treeViewFolders.Visible = false;
                        panelOLMElite.Visible = false;
                        groupBox1.Visible = false;
                        btnDetails.Visible = false;
                    }
                    else if (iPanelID == 3)
                    {
                        // Step 3 keeps panelSource visible but hides the path entry controls, so
                        // only the folder tree is usable.
                        tabControlMain.TabPages[0].Text = Resources.SelectOption;
                        treeViewFolders.Visible = true;
                        btnBack.Visible = true;
                        panelSource.Visible = true;
                        txtSourcePath.Visible = false;
                        btnBrowseFile.Visible = false;
                        btnBrowseFolder.Visible = false;
                        lblSourceInfo.Visible = false;
                        rtbWelcome.Visible = false;
                        lblSourcePath.Visible = false;
                        panelOLMElite.Visible = false;
                        // The Next caption becomes the ModePstOutlook resource on step 3 and goes
                        // back to NEXT on step 4.
                        btnNext.Text = Resources.ModePstOutlook;
                    }
                    else if (iPanelID == 4)
                    {
                        tabControlMain.TabPages[0].Text = Resources.OLMElite;
                        panelOLMElite.Visible = true;
                        treeViewFolders.Visible = false;
                        btnNext.Text = Resources.NEXT;
                        // Runs directly here, on the form's thread, because this branch is reached
                        // only when no Invoke is required.
                        BGWkrDoWork();
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
