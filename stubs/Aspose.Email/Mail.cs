// Stands in for Aspose.Email's MailMessage, SaveOptions and mboxrd writer: parsing and writing through MimeKit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal MimeMessage Mime;
        public static MailMessage Load(string path) => new MailMessage { Mime = MimeMessage.Load(path) };
    }

    public class MailMessageSaveType
    {
        internal readonly string Kind;
        MailMessageSaveType(string kind) { Kind = kind; }
        internal static readonly MailMessageSaveType EmlFormat = new MailMessageSaveType("eml");
        public static MailMessageSaveType EmlxFormat { get; } = new MailMessageSaveType("emlx");
        public static MailMessageSaveType HtmlFormat { get; } = new MailMessageSaveType("html");
        public static MailMessageSaveType OutlookMessageFormat { get; } = new MailMessageSaveType("msg");
    }

    public class SaveOptions
    {
        internal MailMessageSaveType Type;
        public static SaveOptions CreateSaveOptions(MailMessageSaveType type) => new SaveOptions { Type = type };
        public static SaveOptions DefaultEml => CreateSaveOptions(MailMessageSaveType.EmlFormat);
        public static SaveOptions DefaultHtml => CreateSaveOptions(MailMessageSaveType.HtmlFormat);
    }

    // Type of MapiMessage.Headers: the message's header lines.
    public class HeaderCollection : System.Collections.Generic.List<Header>
    {
        public override string ToString() => string.Concat(this.Select(h => h.Field + ": " + h.Value + "\r\n"));
    }
}

namespace Aspose.Email.Storage.Mbox
{
    // Writes an mboxrd file: a "From " line before each message, lines matching ^>*From  get one more '>'.
    public class MboxrdStorageWriter : IDisposable
    {
        readonly Stream stream;
        // The flag is taken for the call shape; the file is always created anew.
        public MboxrdStorageWriter(string path, bool leaveOpen) { stream = File.Create(path); }

        public void WriteMessage(MailMessage message)
        {
            var m = message.Mime;
            var from = m.From.Mailboxes.FirstOrDefault()?.Address;
            var d = (m.Date == DateTimeOffset.MinValue ? DateTimeOffset.Now : m.Date).UtcDateTime;
            var head = $"From {(string.IsNullOrEmpty(from) ? "MAILER-DAEMON" : from)} {d.ToString("ddd MMM", CultureInfo.InvariantCulture)} {d.Day,2} {d.ToString("HH:mm:ss yyyy", CultureInfo.InvariantCulture)}\n";
            Write(Encoding.ASCII.GetBytes(head));
            var ms = new MemoryStream();
            m.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, ms);
            var b = ms.ToArray();
            for (int s = 0; s < b.Length;)
            {
                int e = Array.IndexOf(b, (byte)'\n', s); e = e < 0 ? b.Length : e + 1;
                int q = s; while (q < e && b[q] == '>') q++;
                if (e - q >= 5 && Encoding.ASCII.GetString(b, q, 5) == "From ") stream.WriteByte((byte)'>');
                stream.Write(b, s, e - s); s = e;
            }
            Write(Encoding.ASCII.GetBytes(b.Length > 0 && b[b.Length - 1] == '\n' ? "\n" : "\n\n"));
        }

        void Write(byte[] b) => stream.Write(b, 0, b.Length);
        public void Dispose() => stream.Dispose();
    }
}
