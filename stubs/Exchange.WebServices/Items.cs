// Stand-in for the EWS Managed API items (mail, contact, appointment, task), saved as files of the local mailbox:
// mail as .eml (MimeKit), contacts as .vcf, appointments and tasks as .ics; other items' attachments in "<name> (attachments)" beside them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType { Text }
    public enum MapiPropertyType { Integer }
    public enum FileAsMapping { SurnameCommaGivenName }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhysicalAddressKey { Business, Home, Other }
    public enum PhoneNumberKey { AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone, HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone }

    public class MessageBody
    {
        internal readonly string Text;
        public MessageBody(BodyType bodyType, string text) { Text = text; }
        public static implicit operator MessageBody(string textBody) => new MessageBody(BodyType.Text, textBody);
    }

    public class MimeContent
    {
        internal readonly string CharacterSet;
        internal readonly byte[] Content;
        public MimeContent(string characterSet, byte[] content) { CharacterSet = characterSet; Content = content; }
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly int Tag;
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType) { Tag = tag; }
    }

    public class AttachmentCollection
    {
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();
        public void AddFileAttachment(string name, byte[] content) => Files.Add(new KeyValuePair<string, byte[]>(name, content));
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    public class EmailAddressDictionary
    {
        internal readonly SortedDictionary<EmailAddressKey, EmailAddress> Entries = new SortedDictionary<EmailAddressKey, EmailAddress>();
        public EmailAddress this[EmailAddressKey key] { set => Entries[key] = value; }
    }

    public class PhoneNumberDictionary
    {
        internal readonly SortedDictionary<PhoneNumberKey, string> Entries = new SortedDictionary<PhoneNumberKey, string>();
        public string this[PhoneNumberKey key] { set => Entries[key] = value; }
    }

    public class PhysicalAddressDictionary
    {
        internal readonly SortedDictionary<PhysicalAddressKey, PhysicalAddressEntry> Entries = new SortedDictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public PhysicalAddressEntry this[PhysicalAddressKey key] { set => Entries[key] = value; }
    }

    public abstract class Item
    {
        readonly ExchangeService service;
        protected Item(ExchangeService service) { this.service = service; }

        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        internal abstract string Extension { get; }
        /// <summary>The item file's bytes, and the name to give it.</summary>
        internal abstract byte[] Content(out string name);

        public void Save(FolderId parentFolderId)
        {
            service.Login();
            byte[] data = Content(out string name);
            const string att = " (attachments)";
            string b = Names.Unique(parentFolderId.Path, name, Extension, att);
            File.WriteAllBytes(b + Extension, data);
            if (this is EmailMessage) return;
            foreach (var a in Attachments.Files)
            {
                Directory.CreateDirectory(b + att);
                string n = Names.Safe(a.Key), ext = Path.GetExtension(n);
                File.WriteAllBytes(Names.Unique(b + att, Path.GetFileNameWithoutExtension(n), ext) + ext, a.Value);
            }
        }

        // vCard / iCalendar text: escaped values, one CRLF line per property, empty values left out.
        internal static string Esc(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        internal static void Line(StringBuilder b, string name, string value, bool escape = true)
        {
            if (!string.IsNullOrEmpty(value?.Trim(';'))) b.Append(name).Append(':').Append(escape ? Esc(value) : value).Append("\r\n");
        }
        internal static string When(DateTime d) => d.Kind == DateTimeKind.Utc ? d.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture) : d.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);

        internal byte[] Calendar(string component, Action<StringBuilder> fields)
        {
            var b = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Exchange stand-in//EN\r\n");
            b.Append("BEGIN:" + component + "\r\nUID:" + Guid.NewGuid() + "\r\nDTSTAMP:" + When(DateTime.UtcNow) + "\r\n");
            Line(b, "SUMMARY", Subject);
            fields(b);
            Line(b, "DESCRIPTION", Body?.Text);
            b.Append("END:" + component + "\r\nEND:VCALENDAR\r\n");
            return Encoding.UTF8.GetBytes(b.ToString());
        }
    }

    public class EmailMessage : Item
    {
        readonly SortedDictionary<int, object> props = new SortedDictionary<int, object>();
        public EmailMessage(ExchangeService service) : base(service) { }

        public string ItemClass { get; set; }
        public MimeContent MimeContent { get; set; }
        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value) => props[extendedPropertyDefinition.Tag] = value;

        internal override string Extension => ".eml";

        internal override byte[] Content(out string name)
        {
            MimeMessage m;
            if (MimeContent != null)
                m = MimeMessage.Load(new ParserOptions { CharsetEncoding = Encoding.GetEncoding(MimeContent.CharacterSet ?? "utf-8") }, new MemoryStream(MimeContent.Content));
            else
            {
                var bb = new BodyBuilder { TextBody = Body?.Text ?? "" };
                foreach (var a in Attachments.Files) bb.Attachments.Add(a.Key, a.Value);
                m = new MimeMessage { Date = DateTimeOffset.Now, Body = bb.ToMessageBody() };
            }
            if (Subject != null) m.Subject = Subject;
            if (ItemClass != null) m.Headers["X-Item-Class"] = ItemClass;
            foreach (var p in props) m.Headers["X-MAPI-Property-0x" + p.Key.ToString("X4")] = Convert.ToString(p.Value, CultureInfo.InvariantCulture);
            name = m.Subject;
            var ms = new MemoryStream();
            m.WriteTo(ms);
            return ms.ToArray();
        }
    }

    public class Contact : Item
    {
        // vCard TEL types, in PhoneNumberKey order.
        static readonly string[] TelTypes = { "X-ASSISTANT", "WORK,FAX", "WORK,VOICE", "WORK,VOICE", "X-CALLBACK", "CAR", "WORK,X-COMPANY", "HOME,FAX", "HOME,VOICE", "HOME,VOICE", "ISDN", "CELL", "VOICE", "PAGER", "PREF", "X-RADIO", "X-TELEX", "X-TTYTDD" };
        static readonly string[] AdrTypes = { "WORK", "HOME", "X-OTHER" };

        public Contact(ExchangeService service) : base(service) { }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping? FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();

        internal override string Extension => ".vcf";

        internal override byte[] Content(out string name)
        {
            string fileAs = FileAsMapping == null ? null : string.Join(", ", new[] { Surname, GivenName }.Where(s => !string.IsNullOrEmpty(s)));
            name = new[] { DisplayName, fileAs, string.Join(" ", new[] { GivenName, MiddleName, Surname }.Where(s => !string.IsNullOrEmpty(s))), Subject }
                .FirstOrDefault(s => !string.IsNullOrEmpty(s));
            var b = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            b.Append("FN:" + Esc(name) + "\r\n");
            b.Append("N:" + string.Join(";", new[] { Surname, GivenName, MiddleName, "", "" }.Select(Esc)) + "\r\n");
            Line(b, "X-FILE-AS", fileAs);
            Line(b, "NICKNAME", NickName);
            Line(b, "X-INITIALS", Initials);
            Line(b, "ORG", Esc(CompanyName) + (string.IsNullOrEmpty(Department) ? "" : ";" + Esc(Department)), false);
            Line(b, "ROLE", Profession);
            Line(b, "X-MS-MANAGER", Manager);
            Line(b, "X-MS-ASSISTANT", AssistantName);
            Line(b, "X-MS-SPOUSE", SpouseName);
            Line(b, "X-OFFICE-LOCATION", OfficeLocation);
            Line(b, "URL", BusinessHomePage, false);
            foreach (var e in EmailAddresses.Entries)
                Line(b, "EMAIL;TYPE=INTERNET" + (string.IsNullOrEmpty(e.Value.Name) ? "" : ";X-NAME=\"" + e.Value.Name.Replace("\"", "") + "\""), e.Value.Address);
            foreach (var p in PhoneNumbers.Entries) Line(b, "TEL;TYPE=" + TelTypes[(int)p.Key], p.Value);
            foreach (var a in PhysicalAddresses.Entries)
                Line(b, "ADR;TYPE=" + AdrTypes[(int)a.Key], string.Join(";", new[] { "", "", a.Value.Street, a.Value.City, a.Value.State, a.Value.PostalCode, a.Value.CountryOrRegion }.Select(Esc)), false);
            Line(b, "NOTE", Body?.Text);
            b.Append("END:VCARD\r\n");
            return Encoding.UTF8.GetBytes(b.ToString());
        }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service) { }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }

        internal override string Extension => ".ics";

        internal override byte[] Content(out string name)
        {
            name = Subject;
            return Calendar("VEVENT", b =>
            {
                if (Start != default(DateTime)) Line(b, "DTSTART", When(Start), false);
                if (End != default(DateTime)) Line(b, "DTEND", When(End), false);
                Line(b, "LOCATION", Location);
            });
        }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }

        internal override string Extension => ".ics";

        internal override byte[] Content(out string name)
        {
            name = Subject;
            return Calendar("VTODO", b =>
            {
                if (StartDate != null) Line(b, "DTSTART", When(StartDate.Value), false);
                if (DueDate != null) Line(b, "DUE", When(DueDate.Value), false);
            });
        }
    }
}
