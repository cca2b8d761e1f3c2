using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using OLMConverterWizard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OLMConverterWizard.Tests
{
    /// <summary>The main window as Program.Main makes it, with every message box answered and recorded.</summary>
    public sealed class Wizard : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();
        public readonly MainWindow Window = new MainWindow();
        public readonly List<string> Messages = new List<string>();
        public Func<string, DialogResult> Answer = text => DialogResult.Yes;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "olmtest-" + Guid.NewGuid().ToString("N"));

        public Wizard()
        {
            Directory.CreateDirectory(Dir);
            timer.Tick += delegate { AnswerDialogs(); };
            timer.Start();
            Window.Show();
        }

        private void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name != "MessageBoxForm" || !answered.Add(form))
                    continue;
                string text = (string)form.GetType().GetField("msgbox_text", Private).GetValue(form);
                Messages.Add(text);
                DialogResult result = (MessageBoxButtons)form.GetType().GetField("msgbox_buttons", Private).GetValue(form) == MessageBoxButtons.OK ? DialogResult.OK : Answer(text);
                form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = result; });
            }
        }

        public T Get<T>(string name)
        {
            return (T)typeof(MainWindow).GetField(name, Private | BindingFlags.Public).GetValue(Window);
        }

        public void Set(string name, object value)
        {
            typeof(MainWindow).GetField(name, Private | BindingFlags.Public).SetValue(Window, value);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Pump(() => false, 200);
        }

        public void Pump(Func<bool> done, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Welcome → Source → Folders, with the tree loaded and every node expanded.</summary>
        public TreeView OpenTree(string source)
        {
            Click("btnNext");
            Get<TextBox>("txtSourcePath").Text = source;
            Click("btnNext");
            TreeView tree = Get<TreeView>("treeViewFolders");
            Pump(() => tree.Nodes.Count > 0);
            tree.ExpandAll();
            return tree;
        }

        /// <summary>Ticks the named folder nodes of a made .olm, chooses the format and destination on the options page, and converts.</summary>
        public string Convert(int format, string destination, string ticked = "Inbox", Action options = null)
        {
            TreeView tree = OpenTree(MakeOlm("test.olm"));
            Find(tree.Nodes, ticked).Checked = true;
            Click("btnNext");
            Get<ComboBox>("cmbFormat").SelectedIndex = format;
            Get<TextBox>("txtDestinationPath").Text = destination;
            if (options != null)
                options();
            Start();
            return destination;
        }

        /// <summary>Presses Next on the options page and waits until the run has ended with its message.</summary>
        public void Start()
        {
            int before = Messages.Count;
            Thread run = null;
            Click("btnNext");
            Pump(() =>
            {
                run = Get<Thread>("thConversion") ?? run;
                return Messages.Count > before && Get<Thread>("thConversion") == null && (run == null || !run.IsAlive);
            });
            Pump(() => false, 300);
        }

        public static TreeNode Find(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath.EndsWith(path))
                    return node;
                TreeNode found = Find(node.Nodes, path);
                if (found != null)
                    return found;
            }
            return null;
        }

        public string[] Files(string folder, string pattern)
        {
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f).ToArray();
        }

        /// <summary>An .olm (zip) with mail folders Inbox, Inbox/Projects and Sent of one account; the first message has an attachment. Returns its path as the wizard writes paths.</summary>
        public string MakeOlm(string name)
        {
            string path = Path.Combine(Dir, name);
            const string Box = "Accounts/a@example.com/com.microsoft.__Messages/";
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)))
            {
                Put(zip, Box + "Inbox/message_00001.xml", Message("Hello there", "2022-05-26T17:55:40", "First body", "<messageAttachment OPFAttachmentName=\"a.pdf\" OPFAttachmentContentType=\"application/pdf\" OPFAttachmentURL=\"Accounts/a@example.com/com.microsoft.__Attachments/a.pdf\"/>"));
                Put(zip, "Accounts/a@example.com/com.microsoft.__Attachments/a.pdf", "%PDF-1.4 attachment");
                Put(zip, Box + "Inbox/Projects/message_00002.xml", Message("Project plan", "2022-06-01T09:00:00", "Plan body", ""));
                Put(zip, Box + "Sent/message_00003.xml", Message("Sent note", "2022-07-02T10:30:00", "Sent body", ""));
            }
            return path.Replace(Path.DirectorySeparatorChar, '\\');
        }

        private static string Message(string subject, string date, string body, string attachment)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><emails><email><OPFMessageCopySubject>" + subject + "</OPFMessageCopySubject>"
                + "<OPFMessageCopySentTime>" + date + "</OPFMessageCopySentTime>"
                + "<OPFMessageCopySenderAddress><emailAddress OPFContactEmailAddressAddress=\"a@example.com\" OPFContactEmailAddressName=\"Ann Lee\"/></OPFMessageCopySenderAddress>"
                + "<OPFMessageCopyToAddresses><emailAddress OPFContactEmailAddressAddress=\"b@example.com\" OPFContactEmailAddressName=\"Bob Ray\"/></OPFMessageCopyToAddresses>"
                + "<OPFMessageCopyCCAddresses><emailAddress OPFContactEmailAddressAddress=\"c@example.com\" OPFContactEmailAddressName=\"Cy Dee\"/><emailAddress OPFContactEmailAddressAddress=\"d@example.com\" OPFContactEmailAddressName=\"Dan Fox\"/></OPFMessageCopyCCAddresses>"
                + "<OPFMessageCopyBody>" + body + "</OPFMessageCopyBody><OPFMessageCopyAttachmentList>" + attachment + "</OPFMessageCopyAttachmentList></email></emails>";
        }

        private static void Put(ZipOutputStream zip, string name, string text)
        {
            zip.PutNextEntry(new ZipEntry(name));
            byte[] data = Encoding.UTF8.GetBytes(text);
            zip.Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            timer.Stop();
            Window.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
