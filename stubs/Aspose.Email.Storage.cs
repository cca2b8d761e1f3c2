// Stand-in for Aspose.Email's storage classes, which no package registry serves.
// PersonalStorage is NOT a real Outlook PST (no package writes one): it is a container file,
// a zip at the given path holding one folder per PST folder and one .msg file per message.
// MboxrdStorageWriter writes real mboxrd files, each message's text coming from MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;
using ICSharpCode.SharpZipLib.Zip;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Ansi, Unicode }

    public class MessageStore
    {
        public string DisplayName { get; private set; }

        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
        }
    }

    public class FolderInfo
    {
        internal readonly List<FolderInfo> SubFolders = new List<FolderInfo>();
        internal readonly List<MapiMessage> Messages = new List<MapiMessage>();

        internal FolderInfo(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public FolderInfo AddSubFolder(string name)
        {
            if (SubFolders.Exists(f => f.Path == Path + name + "/"))
                throw new InvalidOperationException("The folder " + name + " already exists.");
            FolderInfo folder = new FolderInfo(Path + name + "/");
            SubFolders.Add(folder);
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            Messages.Add(message);
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string fileName;

        private PersonalStorage(string fileName)
        {
            this.fileName = fileName;
            Store = new MessageStore();
            RootFolder = new FolderInfo(string.Empty);
        }

        public MessageStore Store { get; private set; }
        public FolderInfo RootFolder { get; private set; }

        public static PersonalStorage Create(string fileName, FileFormatVersion version)
        {
            // Create leaves an empty file, and nothing is written until Dispose. Aspose.Email
            // writes the PST as folders and messages are added.
            File.WriteAllBytes(fileName, new byte[0]);
            return new PersonalStorage(fileName);
        }

        /// <summary>Writes the container: the store's name as the zip comment, then every folder and message.</summary>
        public void Dispose()
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(fileName)))
            {
                zip.SetComment(Store.DisplayName ?? string.Empty);
                Write(zip, RootFolder);
            }
        }

        private static void Write(ZipOutputStream zip, FolderInfo folder)
        {
            if (folder.Path.Length > 0)
                zip.PutNextEntry(new ZipEntry(folder.Path));
            for (int i = 0; i < folder.Messages.Count; i++)
            {
                zip.PutNextEntry(new ZipEntry(folder.Path + (i + 1) + ".msg"));
                using (MemoryStream msg = new MemoryStream())
                {
                    folder.Messages[i].Save(msg);
                    msg.WriteTo(zip);
                }
            }
            foreach (FolderInfo sub in folder.SubFolders)
                Write(zip, sub);
        }
    }
}

namespace Aspose.Email.Storage.Mbox
{
    /// <summary>Appends messages to an mbox file in the mboxrd form.</summary>
    public class MboxrdStorageWriter : IDisposable
    {
        private static readonly Regex FromLine = new Regex("^>*From ", RegexOptions.Multiline);
        private readonly StreamWriter writer;

        public MboxrdStorageWriter(string fileName, bool leaveOpen)
        {
            writer = new StreamWriter(new FileStream(fileName, FileMode.Append), new UTF8Encoding(false));
            writer.NewLine = "\n";
        }

        public void WriteMessage(MailMessage message)
        {
            string sender = message.From == null ? "MAILER-DAEMON" : message.From.Address;
            writer.WriteLine("From " + sender + " " + message.Date.ToUniversalTime().ToString("ddd MMM d HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture));
            using (MemoryStream stream = new MemoryStream())
            {
                message.Save(stream, SaveOptions.DefaultEml);
                string text = Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n");
                writer.Write(FromLine.Replace(text, ">$0").TrimEnd('\n'));
            }
            writer.WriteLine();
            writer.WriteLine();
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
