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
				if (message.Subject.ToString().Length > 0)
				{
					subject = message.Subject.ToString();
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
			if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 0)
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 1)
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 2)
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 3)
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 4)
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 5)
			{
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
			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 6)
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

			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 7)
			{
				fileName = (month + "-" + dd + "-" + year + "_" + subject + "_" + from);
			}

			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 8)
			{
				fileName = (year + "-" + month + "-" + dd + "_" + from + "_" + subject);
			}

			else if (this.cb776fa4c36aa29c67a80b5827bbba5eb == 9)
			{
				fileName = saveMode.ToString();
			}
			return fileName;
		}

		private void ConvertOLM()
		{
			try
			{
				DirectoryInfo directoryInfo2 = null;
				int i = 0;
				while (i < this.srcMboxFiles.Count)
				{
					if (!this.c0608cbfa2f71d65630919b95fe81f6a6)
					{
						string name = string.Empty;
						int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (num != -1)
						{
							name = this.srcMboxFiles[i].ToString().Substring(num + 1);
							this.c8ef31987ec0f3ce34d54313006d39783 = name;
						}
						string workDir = this.txtDestinationPath.Text + "\\" + name;
						directoryInfo2 = Directory.CreateDirectory(workDir);
						this.ReadFolderStructure(9, null, workDir, this.srcMboxFiles[i].ToString(), "");
						try
						{
							this.UpdateArchiveProgress(-1);

							Tar tar = new Tar();
							bool success = tar.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");

							if (success)
							{
								tar.WriteFormat = EncodedStrings.Get(11407);

								success = tar.AddDirRoot(workDir);

								if (success)
								{
									int num2 = name.LastIndexOf('.');
									if (num2 != -1)
										name = name.Remove(num2, name.Length - num2);
									this.c4fefaa5ccb5442e61bd80610acd4f677 = 0;
									string tgzPath = this.txtDestinationPath.Text + "\\" + name + ".tgz";
									success = tar.WriteTarGz(tgzPath);

									if (success)
									{
										this.UpdateArchiveProgress(-2);

										Directory.Delete(workDir, true);
									}
								}
							}
							if (!success)
								MainWindow.TopMostMessageBox.Show("The TGZ archive of " + name + " was not created; the converted messages are in " + workDir, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
						}
						catch (Exception ex)
						{
							MainWindow.TopMostMessageBox.Show("TGZ archive of " + name + ": " + ex.Message, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
						}
					}
					i++;
				}
				string text = this.c0608cbfa2f71d65630919b95fe81f6a6 ? "Backup completed" : "Conversion completed";
				text += string.Concat(". The path is in ", this.txtDestinationPath.Text.Trim());
				string tgzFilePath = this.txtDestinationPath.Text;
				this.BackUpButtonsStats();
				DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);

				if (this.ca03eb33ddb7225cbea527d2ffa5a4404)
				{
					text = EncodedStrings.Get(11589);
					DialogResult dialogResult2 = MainWindow.TopMostMessageBox.Show(text, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
				}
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
					DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text, this.c6ae649d1d363b6caaa3a37f6c4a1fe57, MessageBoxButtons.OK);
					this.BackUpButtonsStats();
					return;
				}
				this.blNsfURL = true;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						if (!this.c0608cbfa2f71d65630919b95fe81f6a6)
						{
							DBName = string.Empty;
							int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
							if (num != -1)
							{
								DBName = this.srcMboxFiles[i].ToString().Substring(num + 1);
								DBName = DBName.Substring(0, DBName.Length - 4);
							}
							try
							{
								this.c7d754debf024f2b1c2d0e0d7b55342f0 = null;
								this.MyMailFileDatabase = null;

								this.c7f617563bafd61553f9ac06e1288a0c8 = this.txtDestinationPath.Text + "\\" + DBName + ".olm";

								string dbpath = this.txtDestinationPath.Text + "\\" + DBName + ".nsf";

								string templatePath = EncodedStrings.Get(12048) + version + EncodedStrings.Get(12057);

								NotesDatabase templateDatabase = this.MyNotesSession.GetDatabase("", templatePath, true);
								this.MyMailFileDatabase = templateDatabase.CreateFromTemplate("", dbpath, true, 0);
								this.MyMailFileDatabase.GrantAccess(EncodedStrings.Get(12066), ACLLEVEL.ACLLEVEL_READER);

								this.ReadFolderStructure(10, null, "", this.srcMboxFiles[i].ToString(), "");

								this.c7d754debf024f2b1c2d0e0d7b55342f0 = null;
								this.MyMailFileDatabase = null;
							}
							catch
							{
								string text2 = "CONNECTION ERROR : Please use valid database name Only";
								DialogResult dialogResult2 = MainWindow.TopMostMessageBox.Show(text2, this.c6ae649d1d363b6caaa3a37f6c4a1fe57, MessageBoxButtons.OK);
								break;
							}
						}
					}
					catch
					{
					}
				}
				this.MyNotesSession = null;

				string text3 = this.c0608cbfa2f71d65630919b95fe81f6a6 ? "Backup completed" : "Conversion completed";
				text3 += string.Concat(". The path is in ", this.txtDestinationPath.Text.Trim());

				string development = this.txtDestinationPath.Text;
				this.BackUpButtonsStats();
				var text4 = MainWindow.TopMostMessageBox.Show(text3, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);

				if (this.ca03eb33ddb7225cbea527d2ffa5a4404)
				{
					text3 = EncodedStrings.Get(11589);
					MainWindow.TopMostMessageBox.Show(text3, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
				}
				if (Directory.Exists(development))
				{
					Process.Start(EncodedStrings.Get(11837), development);
				}
			}
			catch (Exception ex)
			{
				DialogResult dialogResult3 = MessageBox.Show(ex.Message);
				this.BackUpButtonsStats();
			}
		}

		private void ExportToExchange()
		{
			int i = 0;
			try
			{
				while (i < this.srcMboxFiles.Count)
				{
					try
					{
						if (!this.c0608cbfa2f71d65630919b95fe81f6a6)
						{
							string name = string.Empty;
							int num = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
							if (num != -1)
							{
								name = this.srcMboxFiles[i].ToString().Substring(num + 1);
								this.c8ef31987ec0f3ce34d54313006d39783 = name;
								name = name.Substring(0, name.Length - 4);
							}
							string subDirectory = this.txtDestinationPath.Text.ToString() + EncodedStrings.Get(12206) + name;
							this.c87131ea2c8d5921b79ae09aa9eaaef5e = subDirectory;
							this.myFolder = this.Client.CreateFolder(this.MyInfo.RootUri, subDirectory);
							this.ccdc0172b4dcda3c1da1b22f29c72d2f9 = this.srcMboxFiles[i].ToString();
							this.ReadFolderStructure(11, null, "", this.srcMboxFiles[i].ToString(), "");
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
						this.BackUpButtonsStats();
						return;
					}
					i++;
				}
				string text = this.c0608cbfa2f71d65630919b95fe81f6a6 ? "Backup completed" : "Conversion completed";
				text += string.Concat(EncodedStrings.Get(12209), this.txtDestinationPath.Text.Trim());
				this.BackUpButtonsStats();
				DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
				if (this.ca03eb33ddb7225cbea527d2ffa5a4404)
				{
					text = EncodedStrings.Get(11589);
					MainWindow.TopMostMessageBox.Show(text, this.c6ae649d1d363b6caaa3a37f6c4a1fe57);
				}
			}
			catch (Exception ex2)
			{
				DialogResult dialogResult2 = MessageBox.Show(ex2.Message);
				this.BackUpButtonsStats();
			}
		}
	}
}
