// Stands in for the Lotus Notes client's COM interface (namespace Domino): opens a database kept as
// plain XML (the format is described atop sample/mail.nsf) and offers only the members the program calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public enum MIME_ENCODING { None, SevenBit, EightBit, Binary, QuotedPrintable, base64 }

    public class NotesSession
    {
        public bool ConvertMime { get; set; } = true;
        public void Initialize(string password) { }
        public NotesDXLExporter CreateDXLExporter() => new NotesDXLExporter();
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Database " + path + " does not exist", path);
            try { return new NotesDatabase(XDocument.Load(path).Root); }
            catch (System.Xml.XmlException e) { throw new InvalidDataException(path + " is not a database in the stand-in's XML form", e); }
        }
    }

    public class NotesSessionClass : NotesSession { }

    public class NotesDatabase
    {
        internal readonly List<NotesDocument> Docs = new List<NotesDocument>();
        readonly List<NotesView> views = new List<NotesView>();

        internal NotesDatabase(XElement root)
        {
            if (root == null || root.Name != "database") throw new InvalidDataException("Not a database in the stand-in's XML form");
            foreach (var d in root.Elements("document")) Docs.Add(new NotesDocument(this, d));
            var byId = Docs.ToDictionary(d => d.Id);
            foreach (var v in root.Elements("view"))
            {
                var ids = ((string)v.Attribute("docs") ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                views.Add(new NotesView(((string)v.Attribute("title")).Split('|'), ids.Select(i => byId[i]).ToList()));
            }
        }

        public object Views => views.Cast<object>().ToArray();
        public NotesView GetView(string name) =>
            views.FirstOrDefault(v => v.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
            ?? views.FirstOrDefault(v => v.names.Skip(1).Contains(name, StringComparer.OrdinalIgnoreCase));
        public NotesDocumentCollection AllDocuments => new NotesDocumentCollection(Docs.ToList());
        public NotesDocument CreateDocument() { var d = new NotesDocument(this, null); Docs.Add(d); return d; }
    }

    public class NotesView
    {
        internal readonly string[] names;
        readonly List<NotesDocument> docs;
        internal NotesView(string[] names, List<NotesDocument> docs) { this.names = names; this.docs = docs; }
        public string Name => names[0];
        public object Aliases => names.Skip(1).ToArray();
        public int EntryCount => docs.Count(d => !d.Removed);
        public NotesViewEntryCollection AllEntries => new NotesViewEntryCollection(docs.Where(d => !d.Removed).ToList());
    }

    public class NotesViewEntryCollection
    {
        readonly List<NotesDocument> docs;
        internal NotesViewEntryCollection(List<NotesDocument> docs) { this.docs = docs; }
        public int Count => docs.Count;
        // Counts from 1, as Notes does; out of range gives null.
        public NotesViewEntry GetNthEntry(int n) => n >= 1 && n <= docs.Count ? new NotesViewEntry(docs[n - 1]) : null;
    }

    public class NotesViewEntry
    {
        internal NotesViewEntry(NotesDocument doc) { Document = doc; }
        public NotesDocument Document { get; }
    }

    public class NotesDocumentCollection
    {
        readonly List<NotesDocument> docs;
        internal NotesDocumentCollection(List<NotesDocument> docs) { this.docs = docs.Where(d => !d.Removed).ToList(); }
        public int Count => docs.Count;
        public NotesDocument GetNthDocument(int n) => n >= 1 && n <= docs.Count ? docs[n - 1] : null;
    }

    public class NotesDocument
    {
        readonly NotesDatabase db;
        internal readonly string Id;
        internal readonly List<NotesItem> items = new List<NotesItem>();
        internal bool Removed;

        internal NotesDocument(NotesDatabase db, XElement e)
        {
            this.db = db;
            Id = (string)e?.Attribute("id") ?? Guid.NewGuid().ToString("N");
            if (e != null) foreach (var i in e.Elements("item")) items.Add(new NotesItem(i));
        }

        public object Items => items.Cast<object>().ToArray();
        public bool HasEmbedded => items.Any(i => i.File != null);
        // Item names are case-insensitive; a missing item gives one empty string.
        public NotesItem GetFirstItem(string name) => items.FirstOrDefault(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        public object GetItemValue(string name) => (object)GetFirstItem(name)?.ValueArray ?? new object[] { "" };
        // The values of the Received items (routing headers), one string each.
        public object GetReceivedItemText() => items.Where(i => i.Name.Equals("Received", StringComparison.OrdinalIgnoreCase)).SelectMany(i => (object[])i.Values).ToArray();
        public void CopyItem(NotesItem item, string newName) { if (item != null) items.Add(item.CopyAs(newName)); }
        public NotesEmbeddedObject GetAttachment(string fileName)
        {
            var i = items.FirstOrDefault(x => x.File != null && x.File.Equals(fileName, StringComparison.OrdinalIgnoreCase));
            return i == null ? null : new NotesEmbeddedObject(i.Data);
        }
        public void Remove(bool force) { Removed = true; db.Docs.Remove(this); }
        internal string Form => GetFirstItem("Form")?.Text ?? "";
    }

    public class NotesEmbeddedObject
    {
        readonly byte[] data;
        internal NotesEmbeddedObject(byte[] data) { this.data = data; }
        public void ExtractFile(string path) => File.WriteAllBytes(path, data);
    }

    public class NotesItem
    {
        internal readonly XElement X;   // the <item> element: its values, richtext, mime tree or file
        internal NotesItem(XElement e) : this((string)e.Attribute("name"), e) { }
        NotesItem(string name, XElement e) { Name = name; X = e; }
        internal NotesItem CopyAs(string name) => new NotesItem(name, new XElement(X));

        public string Name { get; }
        internal string File => (string)X.Element("file")?.Attribute("name");
        internal byte[] Data => Convert.FromBase64String(X.Element("file").Value);
        internal IEnumerable<XElement> ValueElements => X.Elements().Where(v => v.Name == "text" || v.Name == "number" || v.Name == "datetime");

        // Strings, doubles and DateTimes, as the COM interop hands them out.
        public object Values
        {
            get
            {
                if (File != null) return new object[] { File };
                // A rich-text item's Values is its text as one string, not an array.
                if (X.Element("richtext") != null) return string.Join("\r\n", X.Element("richtext").Elements("par").Select(p => p.Value));
                var m = GetMIMEEntity();
                if (m != null) return new object[] { m.FirstText("plain") ?? m.FirstText("html") ?? "" };
                return ValueElements.Select(v => v.Name == "number" ? double.Parse(v.Value, CultureInfo.InvariantCulture)
                    : v.Name == "datetime" ? (object)DateTime.Parse(v.Value, CultureInfo.InvariantCulture) : v.Value).ToArray();
            }
        }

        // Values as text, joined with ';' (a date alone without its time).
        internal object[] ValueArray => Values is string rich ? new object[] { rich } : (object[])Values;

        public string Text => Values is string rich ? rich : string.Join(";", ((object[])Values).Zip(ValueElements.Select(v => v.Value).DefaultIfEmpty(""), (v, src) =>
            v is DateTime d ? d.ToString(src.Contains("T") ? "G" : "d") : v is double n ? n.ToString(CultureInfo.CurrentCulture) : (string)v));

        public NotesMIMEEntity GetMIMEEntity() => X.Element("mime") is XElement m ? new NotesMIMEEntity(m) : null;
    }

    public class NotesMIMEEntity
    {
        readonly XElement x;
        internal NotesMIMEEntity(XElement x) { this.x = x; }
        string Type => ((string)x.Attribute("type") ?? "text/plain").ToLowerInvariant();
        public string ContentType => Type.Split('/')[0];
        public string ContentSubType => Type.Split('/').ElementAtOrDefault(1) ?? "";
        // ContentAsText gives the content already decoded, as after Notes' DecodeContent, so the
        // entity reports no transfer encoding and no caller decodes it a second time.
        public MIME_ENCODING Encoding => MIME_ENCODING.None;
        MIME_ENCODING Transfer
        {
            get
            {
                switch (((string)x.Attribute("encoding") ?? "").ToLowerInvariant())
                {
                    case "7bit": return MIME_ENCODING.SevenBit;
                    case "8bit": return MIME_ENCODING.EightBit;
                    case "binary": return MIME_ENCODING.Binary;
                    case "quoted-printable": return MIME_ENCODING.QuotedPrintable;
                    case "base64": return MIME_ENCODING.base64;
                    default: return MIME_ENCODING.None;
                }
            }
        }
        // The content decoded from its transfer encoding; a multipart has none of its own.
        public string ContentAsText => x.Elements("mime").Any() ? "" : Decoded();
        public NotesMIMEEntity GetFirstChildEntity() => Wrap(x.Element("mime"));
        public NotesMIMEEntity GetNextSibling() => Wrap(x.ElementsAfterSelf("mime").FirstOrDefault());
        public NotesMIMEEntity GetParentEntity() => Wrap(x.Parent?.Name == "mime" ? x.Parent : null);
        static NotesMIMEEntity Wrap(XElement e) => e == null ? null : new NotesMIMEEntity(e);

        internal string FirstText(string sub) => x.DescendantsAndSelf("mime")
            .Where(m => !m.Elements("mime").Any() && ((string)m.Attribute("type") ?? "text/plain").Equals("text/" + sub, StringComparison.OrdinalIgnoreCase))
            .Select(m => new NotesMIMEEntity(m).Decoded()).FirstOrDefault();
        string Decoded()
        {
            if (Transfer == MIME_ENCODING.base64) return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(x.Value));
            if (Transfer != MIME_ENCODING.QuotedPrintable) return x.Value;
            var s = x.Value.Replace("=\r\n", "").Replace("=\n", "");
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '=' && i + 2 < s.Length && byte.TryParse(s.Substring(i + 1, 2), NumberStyles.HexNumber, null, out byte b)) { bytes.Add(b); i += 2; }
                else bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(s[i].ToString()));
            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    public class NotesDXLExporter
    {
        public bool ConvertNotesbitmapsToGIF { get; set; }

        // The document as DXL: <note noteinfo='Form'> with one <field> per item.
        public string Export(object document)
        {
            var doc = (NotesDocument)document;
            var note = new XElement("note", new XAttribute("noteinfo", doc.Form));
            foreach (var i in doc.items)
            {
                if (i.File != null)
                {
                    note.Add(new XElement("field", new XAttribute("type", "Attachment"), new XElement("resourceentry",
                        new XElement("resource", new XAttribute("name", i.File), new XElement("data", i.X.Element("file").Value.Trim())))));
                    continue;
                }
                var f = new XElement("field", new XAttribute("name", i.Name));
                if (i.X.Element("richtext") != null || i.X.Element("mime") != null)
                    f.Add(new XElement("richtext", ((string)i.ValueArray[0]).Split('\n').Select(l => new XElement("par", l.TrimEnd('\r')))));
                else
                    f.Add(i.ValueElements.Select(v => v.Name == "datetime" ? new XElement("datetime", DxlDate(v.Value)) : new XElement(v)));
                note.Add(f);
            }
            return "<?xml version='1.0' encoding='utf-8'?>\n<!DOCTYPE note SYSTEM 'xmlschemas/domino_9_0_1.dtd'>\n" + note + "\n";
        }

        // 2024-03-04T09:15:00+01:00 -> 20240304T091500,00+01; a date alone -> 20240304
        static string DxlDate(string v)
        {
            if (!v.Contains("T")) return DateTime.Parse(v, CultureInfo.InvariantCulture).ToString("yyyyMMdd");
            var d = DateTimeOffset.Parse(v, CultureInfo.InvariantCulture);
            var o = d.Offset;
            return d.ToString("yyyyMMdd'T'HHmmss',00'", CultureInfo.InvariantCulture) + (o < TimeSpan.Zero ? "-" : "+") + o.ToString("hh") + (o.Minutes != 0 ? o.ToString("mm") : "");
        }
    }
}
