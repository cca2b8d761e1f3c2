/*
 * Drives the main window's closing and loading and one conversion run per output format. Each
 * format handler walks the source paths in srcMboxFiles in order and derives a per-file folder
 * under txtDestinationPath from the file name. It passes that file, the folder and a numeric
 * format code to ReadFolderStructure. The shared blStopConversion flag is read before each file
 * and again for the final wording, and after the loop the handler collects statistics, reports
 * Complete or Aborted, and opens the destination in Explorer. The DOC and DOCX runs bracket the
 * loop with Word start-up and shutdown through MyOffice, and closing the window is refused while
 * the thConversion field is set.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Clients;
using Aspose.Email.Storage.Mbox;
using Aspose.Email;
using System.Diagnostics;
using Microsoft.Win32;
using Chilkat;


namespace OLMConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns everything before the last backslash. For example, C:\Mail\Inbox.mbox gives
        /// C:\Mail and C:\Mail\ gives C:\Mail. A path with no backslash comes back unchanged, and a
        /// null sPath throws on LastIndexOf.
        /// </summary>
        private string mGetParentPath(string sPath)
        {
            string sPath1;
            int iIndex = sPath.LastIndexOf("\\");
            if (iIndex != -1) sPath1 = sPath.Substring(0, iIndex);
            else sPath1 = sPath;
            return sPath1;
        }

        /// <summary>
        /// Decides whether the window may close by setting e.Cancel. Any exception inside is
        /// swallowed by the empty catch, so the close then proceeds unless Cancel was already set.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                string msg;
                MessageBoxButtons btn;
                DialogResult dres;
                Process[] parr;
                int index;
                Process p;
                string pname;
                // A non-null thConversion is taken as a conversion in progress. The worker thread
                // is suspended while the modal warning is up and resumed after it, and this path
                // always cancels the close.
                if (thConversion != null)
                {
                    thConversion.Suspend();
                    msg = "Conversion is in progress, so this application cannot be closed. Please close other applications and retry. " +
                          "To did close this application, You no need to wait until conversion finish. " +
                          "Just use Windows Task Manager to kill this application.";
                    btn = System.Windows.Forms.MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(msg, strAppName,
                          btn, System.Windows.Forms.MessageBoxIcon.Warning);
                    // Rechecked so Resume is not called on a null field if it was cleared while
                    // the dialog was open.
                    if (thConversion != null) thConversion.Resume();
                    e.Cancel = true;
                    return;
                }

                msg = "Are you sure you want to kill OLM, the OLM Converter Wizard, and the Contoso Archive services and exit? " +
                      "(Note: You might have files left over).";
                btn = System.Windows.Forms.MessageBoxButtons.YesNo;
                dres = System.Windows.Forms.MessageBox.Show(msg, strAppName,
                      btn, System.Windows.Forms.MessageBoxIcon.Question);
                // On Yes, every running process whose lower-cased name contains olmconverterwizard
                // is killed, and the close continues. On No, the close is cancelled.
                if (dres == System.Windows.Forms.DialogResult.Yes)
                {
                    parr = Process.GetProcesses();
                    for (index = 0; index < parr.Length; index++)
                    {
                        p = parr[index];
                        pname = p.ProcessName.ToLower();
                        if (pname.Contains("olmconverterwizard"))
                        {
                            // Kill throws for a process that has already exited or cannot be
                            // accessed. That exception ends the loop early and lands in the empty
                            // catch, leaving e.Cancel false.
                            p.Kill();
                        }
                    }
                }
                else e.Cancel = true;
            }
            catch
            {
            }
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Runs the Office version check once, when the form first loads.
            CheckValueOfficeVersion();
        }

        /// <summary>
        /// MSG run: passes format code 1 to ReadFolderStructure for each source file, then reports
        /// and opens the destination.
        /// </summary>
        private void MSGButton_OnClick()
        {

            try
            {
                // Each entry is used through ToString as a full source path. With an empty list,
                // the loop does nothing and the run goes straight to the Complete message.
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    // This loop reads the stop flag only before starting each file, so a file
                    // already handed to ReadFolderStructure is not interrupted from here.
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    // The folder name is the source file name with its extension. For example,
                    // D:\Mail\Inbox.mbox with destination D:\Out gives D:\Out\Inbox.mbox. With no
                    // backslash in the path, the name stays empty and output goes into the
                    // destination root.
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }
                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    // CreateDirectory does nothing when the folder already exists, so rerunning
                    // into the same destination reuses it.
                    System.IO.Directory.CreateDirectory(targetPath);
                    // The first argument is this handler's format code; the handlers mostly differ
                    // from one another only in this number.
                    ReadFolderStructure(1, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                // The wording is decided by the same flag after the loop, so a stop request raised
                // during the last file still reads Aborted.
                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");

                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                // Explorer is started on the destination whenever that folder exists, whatever
                // blAskToOpenDestination holds.
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run at the failing file. Its message is shown and
                // BackUpButtonsStats runs, and no statistics or completion dialog follow.
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// EML run: same per-file loop as the MSG handler, with format code 2 for
        /// ReadFolderStructure.
        /// </summary>
        private void EMLButton_OnClick()
        {
            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    // Only a backslash counts as a separator, so a path written with forward
                    // slashes yields an empty name and output lands in the destination root.
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }
                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(2, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, "); 
                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// DXL run: same loop shape with format code 4.
        /// </summary>
        private void DXLButton_OnClick()
        {
            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    // The folder name keeps only the file name. Two sources with the same name in
                    // different folders therefore map to one target folder and share it.
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }

                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(4, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");
                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// DOC run: Word must be started through MyOffice before the loop. Format code 7 is passed
        /// per file, and Word is closed after the loop.
        /// </summary>
        private void DOCButton_OnClick()
        {
            try
            {
                try
                {
                    // Creates a new UseOffice in the MyOffice field for this run. A failure here
                    // is swallowed, and the code continues with whatever MyOffice then holds.
                    MyOffice = new SautinSoft.UseOffice();
                    MyOffice.Serial = "XXXXX-XXXXX-XXXXX-XXXXX";
                }
                catch
                {
                }

                int iWordFlag = 0;

            
                try
                {
                    // A return of 4 from InitWord is taken as Word being unavailable: the user is
                    // told, BackUpButtonsStats runs, and nothing is converted. Any other return
                    // value, or an exception from InitWord, lets the conversion go ahead.
                    iWordFlag = MyOffice.InitWord();
                    if (iWordFlag == 4)
                    {
                        string sMesg = "No MS Word found, Words.DOC is ignored. Please select other format and try again.";
                        TopMostMessageBox.Show(sMesg, strAppName);
                        BackUpButtonsStats();
                        return;
                    }
                }
                catch
                {
                }

                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }

                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(7, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                try
                {
                    // Reached when the loop finishes or breaks on stop. An exception inside the
                    // loop jumps to the outer catch instead, and this call is not made on that
                    // path.
                    MyOffice.CloseWord();
                }
                catch
                {
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, "); 
                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// DOCX run: same Word start-up, availability check and shutdown as the DOC handler, with
        /// format code 8 for ReadFolderStructure.
        /// </summary>
        private void DOCXButton_OnClick()
        {
            try
            {
                try
                {
                    MyOffice = new SautinSoft.UseOffice();
                    MyOffice.Serial = "XXXXX-XXXXX-XXXXX-XXXXX";
                }
                catch
                {
                }

                int iWordFlag = 0;

                try
                {
                    // The run is abandoned before any folder is created when InitWord reports 4,
                    // so the destination is left untouched.
                    iWordFlag = MyOffice.InitWord();
                    if (iWordFlag == 4)
                    {
                        string sMesg = "No MS Word found, Words.DOC is ignored. Please select other format and try again.";
                        TopMostMessageBox.Show(sMesg, strAppName);
                        BackUpButtonsStats();
                        return;
                    }
                }
                catch
                {
                }

                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }

                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(8, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                try
                {
                    MyOffice.CloseWord();
                }
                catch
                {
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");
                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// TXT run: same loop shape with format code 3.
        /// </summary>
        private void TXTButton_OnClick()
        {

            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string targetDirName = string.Empty;
                    int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                    }
                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    // The destination text is read from the text box for every file, so the value
                    // at each iteration is used.
                    ReadFolderStructure(3, null, targetPath, srcMboxFiles[index].ToString(), "");
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");

                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }

        /// <summary>
        /// HTML run: format code 5. The source path is read once into sourceFilePath and reused for
        /// both the name and the call.
        /// </summary>
        private void HTMLButton_OnClick()
        {

            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string sourceFilePath = srcMboxFiles[index].ToString();
                    string targetDirName = string.Empty;
                    int iIndex = sourceFilePath.LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = sourceFilePath.Substring(iIndex + 1);
                    }
                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(5, null, targetPath, sourceFilePath, "");
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");

                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }

        }
        private void TMPButton_OnClick(object sender, EventArgs e)
        {

        }

        private void TMPButton1_OnClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// XML run: format code 6, with the same single read of each source path as the HTML
        /// handler.
        /// </summary>
        private void XMLButton_OnClick()
        {

            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    if (blStopConversion)
                    {
                        break;
                    }
                    string sourceFilePath = srcMboxFiles[index].ToString();
                    string targetDirName = string.Empty;
                    int iIndex = sourceFilePath.LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        targetDirName = sourceFilePath.Substring(iIndex + 1);
                    }
                    string targetPath = this.txtDestinationPath.Text + "\\" + targetDirName;
                    System.IO.Directory.CreateDirectory(targetPath);
                    ReadFolderStructure(6, null, targetPath, sourceFilePath, "");
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");

                string dispMesg = strMesg + "To your destination folder " + txtDestinationPath.Text.Trim();
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }

        }

        /// <summary>
        /// MBOX run: for each source, this builds a name.sbd folder and an empty file named name
        /// beside it in the destination, then passes the .sbd folder with format code 12. Errors
        /// are caught per file, so one failing source does not end the run.
        /// </summary>
        private void MBOXButton_OnClick()
        {
            try
            {
                for (int index = 0; index < srcMboxFiles.Count; index++)
                {
                    try
                    {
                        // The break sits inside the inner try but still leaves the for loop,
                        // skipping all remaining files.
                        if (blStopConversion)
                        {
                            break;
                        }
                        string targetPath = string.Empty;
                        string targetDirName = string.Empty;
                        int iIndex = srcMboxFiles[index].ToString().LastIndexOf('\\');
                        if (iIndex != -1)
                        {
                            targetDirName = srcMboxFiles[index].ToString().Substring(iIndex + 1);
                            // For example, D:\Mail\Inbox with destination D:\Out gives targetPath
                            // D:\Out\Inbox.sbd and the companion file D:\Out\Inbox.
                            targetPath = txtDestinationPath.Text + '\\' + targetDirName + ".sbd";
                            // The folder and file are made only when the .sbd folder is missing,
                            // so an existing folder is reused as is. strTargetPath is updated only
                            // on this branch and otherwise keeps its earlier value.
                            if (!System.IO.Directory.Exists(targetPath))
                            {
                                System.IO.Directory.CreateDirectory(targetPath);
                                strTargetPath = txtDestinationPath.Text + '\\' + targetDirName;
                                // File.Create truncates a same-named file if one exists. The
                                // stream is closed at once so the file is left empty and not held
                                // open.
                                System.IO.FileStream fs = System.IO.File.Create(strTargetPath);
                                fs.Close();
                            }
                        }
                        // With no backslash in the source path, targetPath stays an empty string,
                        // and that is what ReadFolderStructure receives as its target.
                        ReadFolderStructure(12, null, targetPath, srcMboxFiles[index].ToString(), "");
                    }
                    catch (Exception ex)
                    {
                        // The message is prefixed with the failing source path, and the loop then
                        // moves on to the next file.
                        MessageBox.Show(srcMboxFiles[index] + ": " + ex.Message);
                    }
                }

                string strMesg = (blStopConversion ? "Aborted, " : "Complete, ");
                string destination = txtDestinationPath.Text.Trim();
                string dispMesg = strMesg + "To your destination folder " + destination;
                string targetFilePath = txtDestinationPath.Text;

                _GetStatistics();

                TopMostMessageBox.Show(dispMesg, strAppName);
                if (this.blAskToOpenDestination == true)
                {
                    dispMesg = "Do you want to see the Destination Folder ?";
                    TopMostMessageBox.Show(dispMesg, strAppName);
                }
                if (System.IO.Directory.Exists(targetFilePath))
                {
                    System.Diagnostics.Process.Start("explorer", targetFilePath);
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-file catch reach here, such as those from
                // statistics, the dialogs or starting Explorer.
                MessageBox.Show(ex.Message);
                BackUpButtonsStats();
            }
        }
    }
}
