/*
 * Converts each selected source file into one of three targets by calling ReadFolderStructure with
 * a mode code. Mode 9 writes messages into a working folder that is then packed into a .tgz
 * archive with Chilkat Tar. Mode 10 fills a new Domino database created from a template through a
 * Notes session, and mode 11 fills a folder created on an Exchange client. Each converter walks
 * srcMboxFiles in order, skips remaining files once blStopConversion is set, and finishes with
 * BackUpButtonsStats and a completion message. Fields such as strCurrentOlmFile,
 * MyMailFileDatabase, myFolder and strExchangeSourceFile are set just before ReadFolderStructure
 * is called for a file.
 */
using Aspose.Email;
using Chilkat;
using Domino;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace OLMConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Builds a name from subject, sender and date in the layout chosen by iFileNaming (0 to
		/// 9); any other value returns an empty string. Each field is read in its own try, so a
		/// field that throws only leaves that part empty. Date parts are not zero-padded: 5 March
		/// 2021 09:07:03 gives dd "5", month "3", hrs "9", min "7", sec "3".
		/// </summary>
		private string GetFileName(MailMessage message, int saveMode)
		{
			string fileName = string.Empty;
			string subject = string.Empty;
			string from = string.Empty;
			string dd = string.Empty;
			string month = string.Empty;
			string year = string.Empty;
			string hrs = string.Empty;
			string min = string.Empty;
			string sec = string.Empty;

			try
			{
				// Characters Windows forbids in file names, plus tab and newline, become
				// underscores; a null subject throws, is caught, and leaves subject empty.
				if (message.Subject.Length > 0)
				{
					subject = message.Subject;
					subject = subject.Trim();
					subject = subject.Replace(':', '_');
					subject = subject.Replace('*', '_');
					subject = subject.Replace('?', '_');
					subject = subject.Replace('>', '_');
					subject = subject.Replace('<', '_');
					subject = subject.Replace('|', '_');
					subject = subject.Replace('"', '_');
					subject = subject.Replace('\\', '_');
					subject = subject.Replace('/', '_');
					subject = subject.Replace('\t', '_');
					subject = subject.Replace('\n', '_');
				}
			}
			catch
			{
			}

			try
			{
				if (message.From.ToString().Length > 0)
				{
					from = message.From.ToString();
					from = from.Trim();
					from = from.Replace(':', '_');
					from = from.Replace('*', '_');
					from = from.Replace('?', '_');
					from = from.Replace('>', '_');
					from = from.Replace('<', '_');
					from = from.Replace('|', '_');
					from = from.Replace('"', '_');
					from = from.Replace('\\', '_');
					from = from.Replace('/', '_');
					from = from.Replace('\t', '_');
					from = from.Replace('\n', '_');
				}

			}
			catch
			{
			}
			try
			{
				dd = message.Date.Day.ToString();
				month = message.Date.Month.ToString();
				year = message.Date.Year.ToString();
				hrs = message.Date.Hour.ToString();
				min = message.Date.Minute.ToString();
				sec = message.Date.Second.ToString();

			}
			catch
			{
			}
			// Example for layout 0: subject "Q1: plan" dated 5 March 2021 gives "Q1_
			// plan_5-3-2021".
			if (this.iFileNaming == 0)
			{
				fileName = string.Concat(new string[]
				{
					subject,
					"_",
					dd,
					"-",
					month,
					"-",
					year
				});
			}
			else if (this.iFileNaming == 1)
			{
				fileName = string.Concat(new string[]
				{
					from,
					"_",
					subject,
					"_",
					year,
					"-",
					month,
					"-",
					dd
				});
			}
			else if (this.iFileNaming == 2)
			{
				fileName = string.Concat(new string[]
				{
					from,
					"_",
					subject,
					"_",
					dd,
					"-",
					month,
					"-",
					year
				});
			}
			else if (this.iFileNaming == 3)
			{
				fileName = string.Concat(new string[]
				{
					dd,
					"-",
					month,
					"-",
					year,
					"_",
					from,
					"_",
					subject
				});
			}
			else if (this.iFileNaming == 4)
			{
				fileName = string.Concat(new string[]
				{
					year,
					"-",
					month,
					"-",
					dd,
					" ",
					hrs,
					"_",
					min,
					"_",
					sec,
					"_",
					from,
					"_",
					subject
				});
			}
			else if (this.iFileNaming == 5)
			{
				// Hours and minutes are joined with no separator, so 11:05 yields "115".
				fileName = string.Concat(new string[]
				{
					year,
					"-",
					month,
					"-",
					dd,
					"-",
					hrs,
					min
				});
			}
			else if (this.iFileNaming == 6)
			{
				fileName = string.Concat(new string[]
				{
					from,
					"_",
					year,
					"-",
					month,
					"-",
					dd,
					"-",
					hrs,
					min
				});
			}

			else if (this.iFileNaming == 7)
			{
				fileName = (month + "-" + dd + "-" + year + "_" + subject + "_" + from);
			}

			else if (this.iFileNaming == 8)
			{
				fileName = (year + "-" + month + "-" + dd + "_" + from + "_" + subject);
			}

			else if (this.iFileNaming == 9)
			{
				// Layout 9 ignores the message and uses the saveMode number as the whole name.
				fileName = saveMode.ToString();
			}
			return fileName;
		}

		/// <summary>
		/// For each source file, creates destination\name, fills it through ReadFolderStructure
		/// mode 9, then archives it as destination\name-without-extension.tgz. The working folder
		/// is deleted only after the archive is written; on any failure it stays and its path is
		/// reported.
		/// </summary>
		private void ConvertOLM()
		{
			try
			{
				int i = 0;
				while (i < this.srcMboxFiles.Count)
				{
					if (!this.blStopConversion)
					{
						string name = string.Empty;
						// The name is the text after the last backslash; with no backslash it
						// stays empty and workDir becomes the destination path plus a trailing
						// backslash.
						int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (num != -1)
						{
							name = this.srcMboxFiles[i].ToString().Substring(num + 1);
							this.strCurrentOlmFile = name;
						}
						string workDir = this.txtDestinationPath.Text + "\\" + name;
						Directory.CreateDirectory(workDir);
						this.ReadFolderStructure(9, null, workDir, this.srcMboxFiles[i].ToString(), "");
						try
						{
							this.UpdateArchiveProgress(-1);

							Tar tar = new Tar();
							// The Tar object must be unlocked before use; a failed unlock leaves
							// success false, which skips archiving and triggers the message below.
							bool success = tar.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");

							if (success)
							{
								tar.WriteFormat = EncodedStrings.Get(11407);

								success = tar.AddDirRoot(workDir);

								if (success)
								{
									// Only the last extension is removed, so "inbox.olm" produces
									// "inbox.tgz" and "a.b.olm" produces "a.b.tgz".
									int num2 = name.LastIndexOf('.');
									if (num2 != -1)
										name = name.Remove(num2, name.Length - num2);
									this.iArchiveProgress = 0;
									string tgzPath = this.txtDestinationPath.Text + "\\" + name + ".tgz";
									success = tar.WriteTarGz(tgzPath);

									if (success)
									{
										// Progress is signalled with -1 before archiving and -2
										// only after the archive has been written.
										this.UpdateArchiveProgress(-2);

										Directory.Delete(workDir, true);
									}
								}
							}
							if (!success)
								MainWindow.TopMostMessageBox.Show("The TGZ archive of " + name + " was not created; the converted messages are in " + workDir, this.strAppName);
						}
						catch (Exception ex)
						{
							MainWindow.TopMostMessageBox.Show("TGZ archive of " + name + ": " + ex.Message, this.strAppName);
						}
					}
					i++;
				}
				// Once the loop ends, the text is "Backup completed" if blStopConversion was set
				// and "Conversion completed" otherwise.
				string text = this.blStopConversion ? "Backup completed" : "Conversion completed";
				text += string.Concat(". The path is in ", this.txtDestinationPath.Text.Trim());
				string tgzFilePath = this.txtDestinationPath.Text;
				this.BackUpButtonsStats();
				MainWindow.TopMostMessageBox.Show(text, this.strAppName);

				if (this.blAskToOpenDestination)
				{
					text = EncodedStrings.Get(11589);
					MainWindow.TopMostMessageBox.Show(text, this.strAppName);
				}
				// The process is started with the destination path as its argument, only when that
				// folder exists.
				if (Directory.Exists(tgzFilePath))
				{
					Process.Start(EncodedStrings.Get(11837), tgzFilePath);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				this.BackUpButtonsStats();
			}
		}

		/// <summary>
		/// Opens one Notes session for all files; if it cannot be initialized, a connection message
		/// is shown, the buttons are restored and nothing is converted. The version text derived
		/// here is inserted into the template path.
		/// </summary>
		private void Convert_NSF()
		{
			try
			{
				string DBName = string.Empty;
				string version = string.Empty;
				try
				{
					this.UpdateNsfProgress(-1);

					this.MyNotesSession = new NotesSessionClass();
					this.MyNotesSession.Initialize("");
					string notesVersion = this.MyNotesSession.NotesVersion;
					notesVersion = notesVersion.Replace(EncodedStrings.Get(11862), "");
					// Keeps the first three characters of the version text; a shorter string
					// throws and is handled as a connection error.
					version = notesVersion.Substring(0, 3);
					if (version.Length > 0)
					{
						version = version.Replace(EncodedStrings.Get(1), "");
						version = version.Replace(EncodedStrings.Get(2302), "");
					}
				}
				catch
				{
					string text = "CONNECTION ERROR : This PC may not have IBM DOMINO Application,if so kindly install IBM DOMINO Application and then run this program.";
					MainWindow.TopMostMessageBox.Show(text, this.strAppName, MessageBoxButtons.OK);
					this.BackUpButtonsStats();
					return;
				}
				this.blNsfURL = true;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						if (!this.blStopConversion)
						{
							DBName = string.Empty;
							int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
							if (num != -1)
							{
								DBName = this.srcMboxFiles[i].ToString().Substring(num + 1);
								// Drops the last four characters, which fits a dot plus
								// three-letter extension: "mail.olm" becomes "mail".
								DBName = DBName.Substring(0, DBName.Length - 4);
							}
							try
							{
								// Clearing both references before each file keeps a document or
								// database from the previous file from being reused.
								this.MyNotesDocument = null;
								this.MyMailFileDatabase = null;

								this.strNsfOlmPath = this.txtDestinationPath.Text + "\\" + DBName + ".olm";

								string dbpath = this.txtDestinationPath.Text + "\\" + DBName + ".nsf";

								string templatePath = EncodedStrings.Get(12048) + version + EncodedStrings.Get(12057);

								NotesDatabase templateDatabase = this.MyNotesSession.GetDatabase("", templatePath, true);
								// The new database is created at destination\DBName.nsf from the
								// template database, and the reader access grant is applied before
								// messages are read into it.
								this.MyMailFileDatabase = templateDatabase.CreateFromTemplate("", dbpath, true, 0);
								this.MyMailFileDatabase.GrantAccess(EncodedStrings.Get(12066), ACLLEVEL.ACLLEVEL_READER);

								this.ReadFolderStructure(10, null, "", this.srcMboxFiles[i].ToString(), "");

								this.MyNotesDocument = null;
								this.MyMailFileDatabase = null;
							}
							catch
							{
								string text2 = "CONNECTION ERROR : Please use valid database name Only";
								MainWindow.TopMostMessageBox.Show(text2, this.strAppName, MessageBoxButtons.OK);
								// A failure on one file stops the whole loop, yet the completion
								// message below is still shown.
								break;
							}
						}
					}
					catch
					{
					}
				}
				this.MyNotesSession = null;

				string text3 = this.blStopConversion ? "Backup completed" : "Conversion completed";
				text3 += string.Concat(". The path is in ", this.txtDestinationPath.Text.Trim());

				string development = this.txtDestinationPath.Text;
				this.BackUpButtonsStats();
				MainWindow.TopMostMessageBox.Show(text3, this.strAppName);

				if (this.blAskToOpenDestination)
				{
					text3 = EncodedStrings.Get(11589);
					MainWindow.TopMostMessageBox.Show(text3, this.strAppName);
				}
				if (Directory.Exists(development))
				{
					Process.Start(EncodedStrings.Get(11837), development);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				this.BackUpButtonsStats();
			}
		}

		/// <summary>
		/// For each file, creates a folder on the Exchange client under its root URI, records the
		/// folder path and source file, then imports through ReadFolderStructure mode 11. Unlike
		/// the other converters, an exception on any file ends the export with no completion
		/// message, and no destination folder is opened.
		/// </summary>
		private void ExportToExchange()
		{
			int i = 0;
			try
			{
				while (i < this.srcMboxFiles.Count)
				{
					try
					{
						if (!this.blStopConversion)
						{
							string name = string.Empty;
							int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
							if (num != -1)
							{
								name = this.srcMboxFiles[i].ToString().Substring(num + 1);
								this.strCurrentOlmFile = name;
								// As in the NSF path, the last four characters are treated as the
								// extension and removed.
								name = name.Substring(0, name.Length - 4);
							}
							string subDirectory = this.txtDestinationPath.Text + EncodedStrings.Get(12206) + name;
							this.strExchangeFolderPath = subDirectory;
							this.myFolder = this.Client.CreateFolder(this.MyInfo.RootUri, subDirectory);
							this.strExchangeSourceFile = this.srcMboxFiles[i].ToString();
							this.ReadFolderStructure(11, null, "", this.srcMboxFiles[i].ToString(), "");
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
						this.BackUpButtonsStats();
						// Returning here skips the remaining files and the completion message,
						// after the buttons have been restored.
						return;
					}
					i++;
				}
				string text = this.blStopConversion ? "Backup completed" : "Conversion completed";
				text += string.Concat(EncodedStrings.Get(12209), this.txtDestinationPath.Text.Trim());
				this.BackUpButtonsStats();
				MainWindow.TopMostMessageBox.Show(text, this.strAppName);
				if (this.blAskToOpenDestination)
				{
					text = EncodedStrings.Get(11589);
					MainWindow.TopMostMessageBox.Show(text, this.strAppName);
				}
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
				this.BackUpButtonsStats();
			}
		}
	}
}
