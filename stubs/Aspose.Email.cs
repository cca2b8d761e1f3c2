// Stand-in for Aspose.Email, which no package registry serves: only the members that
// OLM Converter Wizard calls. Messages are built here and handed on to MimeKit (EML, mbox text)
// and MsgKit (Outlook .msg). The licence is never accepted.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>Licence check: this stand-in always refuses a licence.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The Aspose.Email licence is refused.");
        }
    }

    public class MailAddress
    {
        public MailAddress(string address, string displayName)
        {
            Address = address ?? string.Empty;
            DisplayName = displayName ?? string.Empty;
        }

        public string Address { get; private set; }
        public string DisplayName { get; private set; }

        public override string ToString()
        {
            return DisplayName.Length == 0 ? Address : DisplayName + " <" + Address + ">";
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }

    public class Attachment
    {
        public Attachment(Stream contentStream, string name, string contentType)
        {
            ContentStream = contentStream;
            Name = name;
            ContentType = contentType;
        }

        public Stream ContentStream { get; private set; }
        public string Name { get; private set; }
        public string ContentType { get; private set; }
    }

    public class SaveOptions
    {
        public static readonly SaveOptions DefaultEml = new SaveOptions();
    }

    public class MailMessage
    {
        public MailMessage()
        {
            Subject = Body = HtmlBody = MessageId = string.Empty;
            To = new MailAddressCollection();
            CC = new MailAddressCollection();
            Bcc = new MailAddressCollection();
            Attachments = new List<Attachment>();
        }

        public string Subject { get; set; }
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; private set; }
        public MailAddressCollection CC { get; private set; }
        public MailAddressCollection Bcc { get; private set; }
        public DateTime Date { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public string MessageId { get; set; }
        public List<Attachment> Attachments { get; private set; }

        public void Save(string fileName, SaveOptions options)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream, options);
        }

        public void Save(Stream stream, SaveOptions options)
        {
            ToMimeMessage().WriteTo(stream);
        }

        /// <summary>The message as MimeKit builds it.</summary>
        public MimeMessage ToMimeMessage()
        {
            MimeMessage mime = new MimeMessage();
            if (From != null)
                mime.From.Add(new MailboxAddress(From.DisplayName, From.Address));
            foreach (MailAddress a in To) mime.To.Add(new MailboxAddress(a.DisplayName, a.Address));
            foreach (MailAddress a in CC) mime.Cc.Add(new MailboxAddress(a.DisplayName, a.Address));
            foreach (MailAddress a in Bcc) mime.Bcc.Add(new MailboxAddress(a.DisplayName, a.Address));
            mime.Subject = Subject;
            mime.Date = Date;
            if (MessageId.Length > 0)
                mime.MessageId = MessageId.Trim('<', '>');
            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = Body;
            if (HtmlBody.Length > 0)
                builder.HtmlBody = HtmlBody;
            foreach (Attachment a in Attachments)
            {
                a.ContentStream.Position = 0;
                builder.Attachments.Add(a.Name, a.ContentStream, ContentType.Parse(a.ContentType ?? "application/octet-stream"));
            }
            mime.Body = builder.ToMessageBody();
            return mime;
        }
    }
}

namespace Aspose.Email.Mapi
{
    /// <summary>An Outlook message; saved as .msg by MsgKit from the message's MIME form.</summary>
    public class MapiMessage
    {
        private readonly MailMessage message;

        private MapiMessage(MailMessage message)
        {
            this.message = message;
        }

        /// <summary>
        /// Keeps a reference to the MailMessage, so changes made to it after this call reach the
        /// saved .msg. Aspose.Email converts the message at this call.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return new MapiMessage(message);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream);
        }

        public void Save(Stream stream)
        {
            using (MemoryStream eml = new MemoryStream())
            {
                message.Save(eml, SaveOptions.DefaultEml);
                eml.Position = 0;
                MsgKit.Converter.ConvertEmlToMsg(eml, stream);
            }
        }
    }
}
