// Stand-in for the Office 365 (Exchange Web Services) server that Aspose.Email's EWSClient talks to.
// It never uses the network: the mailbox is a local folder, <EWS_MAILBOX_DIR>/<user name>/,
// where EWS_MAILBOX_DIR is an environment variable (default: <temp folder>/Office365Mailbox).
// Each folder is a directory; each appended message is an .eml file written by MimeKit.
using System;
using System.IO;
using System.Net;

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeMailboxInfo
    {
        public string RootUri { get; internal set; }
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo(string mailbox);
        ExchangeFolderInfo CreateFolder(string parentUri, string folderName);
        string AppendMessage(string folderUri, MailMessage message);
    }

    public static class EWSClient
    {
        /// <summary>
        /// mailboxUri and credentials are ignored here, unlike Aspose.Email, which uses them to
        /// reach the server.
        /// </summary>
        public static IEWSClient GetEWSClient(string mailboxUri, NetworkCredential credentials)
        {
            return new LocalMailboxClient();
        }

        private class LocalMailboxClient : IEWSClient
        {
            public bool UseSlashAsFolderSeparator { get; set; }

            public ExchangeMailboxInfo GetMailboxInfo(string mailbox)
            {
                string root = Environment.GetEnvironmentVariable("EWS_MAILBOX_DIR");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(Path.GetTempPath(), "Office365Mailbox");
                root = Path.Combine(root, mailbox);
                Directory.CreateDirectory(root);
                return new ExchangeMailboxInfo { RootUri = root };
            }

            public ExchangeFolderInfo CreateFolder(string parentUri, string folderName)
            {
                if (!UseSlashAsFolderSeparator)
                    folderName = folderName.Replace('/', '_');
                string uri = Path.Combine(parentUri, folderName.Replace('/', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(uri);
                return new ExchangeFolderInfo { Uri = uri };
            }

            public string AppendMessage(string folderUri, MailMessage message)
            {
                string uri = Path.Combine(folderUri, (Directory.GetFiles(folderUri, "*.eml").Length + 1) + ".eml");
                message.Save(uri, SaveOptions.DefaultEml);
                return uri;
            }
        }
    }
}
