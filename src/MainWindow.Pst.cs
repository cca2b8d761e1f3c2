/*
 * Converts each source mailbox file listed in srcMboxFiles into Outlook PST storage, either as one
 * PST per file or as one subfolder per file inside a single PST. ReadFolderStructure fills the
 * chosen target folder from the source path. A failure on one file is recorded and the loop moves
 * on to the next. The method then disposes the last open store, reports a summary and opens the
 * destination folder in Explorer.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using NotesFieldProp = Domino;

namespace OLMConverterWizard
{
	public partial class MainWindow : Form
	{
        private void btnConvert_Click()
		{
			try
			{
				String ErrorString = String.Empty;
				String WarningString = String.Empty;
				pst = null;
				// In shared mode a single store is created up front and every file becomes a
				// subfolder of it.
				if (!rbtnPST.Checked)
				{
				    pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(txtDestinationPath.Text.Trim(), Aspose.Email.Storage.Pst.FileFormatVersion.Unicode );
				    pst.Store.ChangeDisplayName(saveFileDialog.FileName);
				}
				
				int index = 0;
			    while(true)
			    {
			        // An empty list exits at once, and the final dispose still runs.
			        if(index == srcMboxFiles.Count)
			            break;
			        
			        try
			        {
			          if(bRootFolder)
					  {
				        Aspose.Email.Storage.Pst.FolderInfo olFolder = null;
				        String mboxFileName = String.Empty;
				        // The name is the text after the last backslash minus its last four
				        // characters, so "C:\mail\Inbox.mbx" gives "Inbox". With no backslash it
				        // stays empty.
				        if (srcMboxFiles[index].ToString().LastIndexOf('\\') != -1)
				        {
				            mboxFileName = srcMboxFiles[index].ToString().Substring(srcMboxFiles[index].ToString().LastIndexOf('\\') + 1);
				          mboxFileName = mboxFileName.Substring(0, mboxFileName.Length - 4);
				        }
				        
				        if (rbtnPST.Checked)
				        {
				          // The previous file's store is closed before the next is created, so at
				          // most one is open.
				          if (pst != null)
				            pst.Dispose();
				          
				          // A destination of "C:\out\mail.pst" becomes "C:\out\mail-Inbox.pst".
				          String strNewDestFileName = txtDestinationPath.Text.Substring(0, txtDestinationPath.Text.Length - 4);
				      	  strNewDestFileName += "-" + mboxFileName + ".pst";
				          
				          if (File.Exists(strNewDestFileName))
				          {
						    int m = 0;
						    while (m < 100)
						    {
							  strNewDestFileName = txtDestinationPath.Text.Substring(0, txtDestinationPath.Text.Length - 4);
							  // Suffixes accumulate, so tries go "Inbox-0", then "Inbox-0-1".
							  // After 100 tries the last name is kept.
							  mboxFileName = mboxFileName + "-" + m.ToString();
				      	      strNewDestFileName += "-" + mboxFileName + ".pst";
							  if (!File.Exists(strNewDestFileName))
							   	 break;
							  m++;
						    }				          	
				          }
				          
				          String newDisplayName = saveFileDialog.FileName + "-" + mboxFileName;
				          
						  pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(strNewDestFileName.Trim(), Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
						  pst.Store.ChangeDisplayName(newDisplayName);
  						  olFolder = pst.RootFolder;
				        }
				        else
				        {
					      try
					      {
  						    // If adding fails, one retry appends the index. A second failure
  						    // reaches the outer catch and becomes a warning.
  						    olFolder = pst.RootFolder.AddSubFolder(mboxFileName);
					      }
					      catch
					      {
					        //try different name
					        mboxFileName = mboxFileName + "-" + index.ToString();
  						    olFolder = pst.RootFolder.AddSubFolder(mboxFileName);
					      }
				        }
				        
						ReadFolderStructure(0, olFolder, "", srcMboxFiles[index].ToString(), "");
					  }
			        }
				    catch (Exception ex)
					{
					    WarningString += Environment.NewLine + srcMboxFiles[index] + ": " + ex.Message;
				    }
			        
					index++;
			    }
			    
				// This closes the last open store in either mode.
				if (pst != null)
				    pst.Dispose();
				
				if (bRootFolder)
				  ErrorString = "Migration successfully completed... all pst files saved in folder";
				else
				  ErrorString = "Migration successfully completed... file saved in";
				
				String strTemp = txtDestinationPath.Text.Trim();
				if (rbtnPST.Checked)
				{
				  strTemp = strTemp.Substring(0, strTemp.Length - 4);
				  // The placeholder shows the per-file naming pattern in the message.
				  strTemp += "-<mboxFileName>.pst";
				}
				ErrorString += " eg: " + strTemp;
				if (WarningString.Length > 0)
				  ErrorString = "Migration completed with errors, not converted:" + WarningString + Environment.NewLine + "The rest is saved eg: " + strTemp;

				
				String saveDir = String.Empty;
				int iEndIndex;
				// saveDir keeps the destination up to and including the last backslash. Without
				// one it stays empty, and Explorer is not started.
				iEndIndex = txtDestinationPath.Text.LastIndexOf('\\');
				if (iEndIndex != -1)
				{
				  saveDir = txtDestinationPath.Text.Substring(0);
				  saveDir = saveDir.Remove(iEndIndex + 1);
				}
				
				BackUpButtonsStats();
				TopMostMessageBox.Show(ErrorString, strAppName);
				
				if (bHideAttachInHTMLBody)
				{
				  ErrorString = "hiding static attachments tagged as S/ or S/unnamedFolder inside HTML bodies; some static attachment links may be broken";
				  TopMostMessageBox.Show(ErrorString, strAppName); 
				}
				
				if (Directory.Exists(saveDir))
  				  Process.Start("explorer.exe", saveDir);
		    }
		    catch (Exception ex)
		    {
				MessageBox.Show(ex.Message); 
				// Button state is restored on the error path as well as the success path.
				BackUpButtonsStats();
		    }
		}
	}
}
