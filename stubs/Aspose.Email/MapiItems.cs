// Stands in for Aspose.Email's contact, calendar and task items: vCard, MHTML (MimeKit) and iCalendar written
// here, Outlook .msg through MsgKit's Appointment and Task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;

namespace Aspose.Email.Calendar { public enum AppointmentSaveFormat { Ics, Msg } }

namespace Aspose.Email.Mapi
{
    using Aspose.Email.Calendar;
    public enum ContactSaveFormat { VCard, MHtml }
    public enum TaskSaveFormat { Msg }

    // Line writer for vCard / iCalendar: text escaping and folding at 75 octets.
    internal class CardWriter
    {
        readonly StringBuilder b = new StringBuilder();
        public static string Esc(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        public CardWriter Raw(string line)
        {
            int n = 0;
            foreach (var c in line)
            {
                int w = Encoding.UTF8.GetByteCount(c.ToString());
                if (n + w > 75) { b.Append("\r\n "); n = 1; }
                b.Append(c); n += w;
            }
            b.Append("\r\n"); return this;
        }
        public CardWriter Line(string name, string value) => string.IsNullOrEmpty(value) ? this : Raw(name + ":" + Esc(value));
        public override string ToString() => b.ToString();
    }

    public class MapiContactNamePropertySet
    {
        public string GivenName { get; set; } public string MiddleName { get; set; } public string Surname { get; set; }
        public string Initials { get; set; } public string Nickname { get; set; }
        public string DisplayName => string.Join(" ", new[] { GivenName, MiddleName, Surname }.Where(s => !string.IsNullOrEmpty(s)));
    }
    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; } public string DepartmentName { get; set; } public string Title { get; set; }
        public string Assistant { get; set; } public string ManagerName { get; set; } public string OfficeLocation { get; set; } public string Profession { get; set; }
    }
    public class MapiContactPersonalInfoPropertySet
    {
        public string SpouseName { get; set; } public string[] Children { get; set; }
        public string PersonalHomePage { get; set; } public string BusinessHomePage { get; set; }
    }
    public class MapiContactEventPropertySet { public DateTime Birthday { get; set; } public DateTime WeddingAnniversary { get; set; } }
    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; } public string Business2TelephoneNumber { get; set; } public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; } public string CarTelephoneNumber { get; set; } public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; } public string HomeTelephoneNumber { get; set; } public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; } public string OtherTelephoneNumber { get; set; } public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; } public string RadioTelephoneNumber { get; set; } public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
    public class MapiContactElectronicAddress { public string DisplayName { get; set; } public string EmailAddress { get; set; } public string FaxNumber { get; set; } }
    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
    }
    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; } public string Street { get; set; } public string City { get; set; } public string StateOrProvince { get; set; }
        public string PostalCode { get; set; } public string Country { get; set; } public string CountryCode { get; set; }
    }
    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactEventPropertySet Events { get; } = new MapiContactEventPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();

        string FullName => new[] { NameInfo.DisplayName, NameInfo.Nickname, ElectronicAddresses.Email1.DisplayName, ElectronicAddresses.Email1.EmailAddress }.FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? "";
        static string Day(DateTime d) => d.Year > 1 ? d.ToString("yyyy-MM-dd") : null;

        // (label, vCard property, value) of every simple field.
        IEnumerable<(string, string, string)> Fields()
        {
            var t = Telephones; var e = ElectronicAddresses; var p = ProfessionalInfo;
            return new[] {
                ("Nickname", "NICKNAME", NameInfo.Nickname), ("Initials", "X-INITIALS", NameInfo.Initials), ("Title", "TITLE", p.Title),
                ("Profession", "ROLE", p.Profession), ("Office", "X-OFFICE", p.OfficeLocation), ("Manager", "X-MANAGER", p.ManagerName), ("Assistant", "X-ASSISTANT", p.Assistant),
                ("Business phone", "TEL;TYPE=WORK,VOICE", t.BusinessTelephoneNumber), ("Business phone 2", "TEL;TYPE=WORK,VOICE", t.Business2TelephoneNumber),
                ("Home phone", "TEL;TYPE=HOME,VOICE", t.HomeTelephoneNumber), ("Home phone 2", "TEL;TYPE=HOME,VOICE", t.Home2TelephoneNumber),
                ("Mobile", "TEL;TYPE=CELL", t.MobileTelephoneNumber), ("Car phone", "TEL;TYPE=CAR", t.CarTelephoneNumber), ("Pager", "TEL;TYPE=PAGER", t.PagerTelephoneNumber),
                ("ISDN", "TEL;TYPE=ISDN", t.IsdnNumber), ("Primary phone", "TEL;TYPE=PREF", t.PrimaryTelephoneNumber), ("Other phone", "TEL;TYPE=VOICE", t.OtherTelephoneNumber),
                ("Assistant phone", "TEL;TYPE=X-ASSISTANT", t.AssistantTelephoneNumber), ("Callback", "TEL;TYPE=X-CALLBACK", t.CallbackTelephoneNumber),
                ("Company main phone", "TEL;TYPE=WORK,X-COMPANY", t.CompanyMainTelephoneNumber), ("Radio", "TEL;TYPE=X-RADIO", t.RadioTelephoneNumber),
                ("Telex", "TEL;TYPE=X-TELEX", t.TelexNumber), ("TTY/TDD", "TEL;TYPE=X-TTYTDD", t.TtyTddPhoneNumber),
                ("Business fax", "TEL;TYPE=WORK,FAX", e.BusinessFax.FaxNumber), ("Home fax", "TEL;TYPE=HOME,FAX", e.HomeFax.FaxNumber),
                ("E-mail", "EMAIL;TYPE=INTERNET", e.Email1.EmailAddress), ("E-mail display name", "X-EMAIL-DISPLAYNAME", e.Email1.DisplayName),
                ("E-mail 2", "EMAIL;TYPE=INTERNET", e.Email2.EmailAddress), ("E-mail 3", "EMAIL;TYPE=INTERNET", e.Email3.EmailAddress),
                ("Web page", "URL", PersonalInfo.PersonalHomePage), ("Business web page", "URL;TYPE=WORK", PersonalInfo.BusinessHomePage),
                ("Spouse", "X-SPOUSE", PersonalInfo.SpouseName), ("Children", "X-CHILDREN", PersonalInfo.Children == null ? null : string.Join(",", PersonalInfo.Children)),
                ("Birthday", "BDAY", Day(Events.Birthday)), ("Anniversary", "X-ANNIVERSARY", Day(Events.WeddingAnniversary)),
                ("Notes", "NOTE", Body) }.Where(f => !string.IsNullOrEmpty(f.Item3));
        }

        IEnumerable<(string, string, MapiContactPhysicalAddress)> Addresses() =>
            new[] { ("Home", "HOME", PhysicalAddresses.HomeAddress), ("Business", "WORK", PhysicalAddresses.WorkAddress), ("Other", "POSTAL", PhysicalAddresses.OtherAddress) };

        internal string ToVCard()
        {
            var w = new CardWriter().Raw("BEGIN:VCARD").Raw("VERSION:3.0");
            w.Raw("N:" + string.Join(";", new[] { NameInfo.Surname, NameInfo.GivenName, NameInfo.MiddleName, "", "" }.Select(CardWriter.Esc))).Raw("FN:" + CardWriter.Esc(FullName));
            if (!string.IsNullOrEmpty(ProfessionalInfo.CompanyName + ProfessionalInfo.DepartmentName))
                w.Raw("ORG:" + CardWriter.Esc(ProfessionalInfo.CompanyName) + ";" + CardWriter.Esc(ProfessionalInfo.DepartmentName));
            foreach (var (_, type, a) in Addresses())
            {
                if (!string.IsNullOrEmpty(a.Street + a.City + a.StateOrProvince + a.PostalCode + a.Country))
                    w.Raw($"ADR;TYPE={type}:;;" + string.Join(";", new[] { a.Street, a.City, a.StateOrProvince, a.PostalCode, a.Country }.Select(CardWriter.Esc)));
                w.Line("LABEL;TYPE=" + type, a.Address);
            }
            foreach (var (_, prop, v) in Fields()) w.Line(prop, v);
            return w.Raw("END:VCARD").ToString();
        }

        public void Save(string path, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.VCard) { File.WriteAllText(path, ToVCard()); return; }
            string E(string s) => WebUtility.HtmlEncode(s ?? "");
            var rows = new List<(string, string)> { ("Full name", FullName), ("Company", ProfessionalInfo.CompanyName), ("Department", ProfessionalInfo.DepartmentName) };
            foreach (var (label, _, a) in Addresses())
                rows.Add((label + " address", a.Address ?? string.Join(", ", new[] { a.Street, a.City, a.StateOrProvince, a.PostalCode, a.Country }.Where(s => !string.IsNullOrEmpty(s)))));
            rows.AddRange(Fields().Select(f => (f.Item1, f.Item3)));
            var html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + E(FullName) + "</title></head><body>\n<table>\n"
                + string.Concat(rows.Where(r => !string.IsNullOrEmpty(r.Item2)).Select(r => $"<tr><th align=\"left\">{E(r.Item1)}:</th><td>{E(r.Item2).Replace("\n", "<br>")}</td></tr>\n"))
                + string.Concat(Attachments.Select(a => $"<tr><th align=\"left\">Attachment:</th><td><a href=\"{E(Path.GetFileName(a.FileName))}\">{E(Path.GetFileName(a.FileName))}</a></td></tr>\n"))
                + "</table>\n</body></html>\n";
            var related = new Multipart("related") { new TextPart("html") { Text = html } };
            foreach (var a in Attachments)
                related.Add(new MimePart(MimeTypes.GetMimeType(a.FileName)) { Content = new MimeContent(new MemoryStream(a.BinaryData)), FileName = Path.GetFileName(a.FileName),
                    ContentLocation = new Uri(Path.GetFileName(a.FileName), UriKind.Relative), ContentTransferEncoding = ContentEncoding.Base64 });
            var mht = new MimeMessage { Subject = FullName, Body = related };
            mht.Headers.Remove(HeaderId.From); mht.WriteTo(path);
        }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        internal string ToIcs()
        {
            string T(DateTime d) => d.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");
            var w = new CardWriter().Raw("BEGIN:VCALENDAR").Raw("VERSION:2.0").Raw("PRODID:-//WelraVia stand-in//EN").Raw("METHOD:PUBLISH").Raw("BEGIN:VEVENT")
                .Raw("UID:" + Guid.NewGuid()).Raw("DTSTAMP:" + T(DateTime.Now));
            if (StartDate.Year > 1) w.Raw("DTSTART:" + T(StartDate));
            if (EndDate.Year > 1) w.Raw("DTEND:" + T(EndDate));
            w.Line("SUMMARY", Subject).Line("LOCATION", Location).Line("DESCRIPTION", Body);
            foreach (var a in Attachments)
                w.Raw($"ATTACH;FMTTYPE={MimeTypes.GetMimeType(a.FileName)};ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"{Path.GetFileName(a.FileName).Replace("\"", "'")}\":{Convert.ToBase64String(a.BinaryData)}");
            return w.Raw("END:VEVENT").Raw("END:VCALENDAR").ToString();
        }

        public void Save(string path, AppointmentSaveFormat format)
        {
            if (format == AppointmentSaveFormat.Ics) { File.WriteAllText(path, ToIcs()); return; }
            var m = new MsgKit.Appointment(NoSender, Subject ?? "", false) { Location = Location };
            // MsgKit writes both times always: one not set goes in as FILETIME 0 and is left out of the saved file.
            bool start = StartDate.Year > 1601, end = EndDate.Year > 1601;
            m.MeetingStart = start ? StartDate.ToUniversalTime() : DateTime.FromFileTimeUtc(0);
            m.MeetingEnd = end ? EndDate.ToUniversalTime() : DateTime.FromFileTimeUtc(0);
            using (m) Fill(m).Save(path);
            if (!start || !end)
                EditProperties(path, (d, entries) => d.Take(32).Concat(entries    // a PT_SYSTIME (0x0040) entry holding 0 is dropped
                    .Where(i => BitConverter.ToUInt16(d, i) != 0x0040 || BitConverter.ToInt64(d, i + 8) != 0).SelectMany(i => d.Skip(i).Take(16))).ToArray());
        }
    }

    public class MapiTask : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }

        public void Save(string path, TaskSaveFormat format)
        {
            var m = new MsgKit.Task(NoSender, Subject ?? "", false);
            if (StartDate.Year > 1601) m.StartDate = StartDate.ToUniversalTime();
            if (DueDate.Year > 1601) m.DueDate = DueDate.ToUniversalTime();
            using (m) Fill(m).Save(path);
        }
    }
}
