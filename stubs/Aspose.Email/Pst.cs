// Stands in for Aspose.Email's PST storage. No served package writes PST, so the store is a zip in the file
// the user chose: folders are directory entries, items .msg (mail, tasks), .vcf (contacts) and .ics
// (calendar) entries under them, the store's display name in the root entry "store.name".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }
    public enum StandardIpmFolder { Appointments, Contacts, DeletedItems, Inbox, Journal, Notes, Outbox, SentItems, Tasks }

    public class MessageStore
    {
        internal string DisplayName = "";
        public void ChangeDisplayName(string name) => DisplayName = name ?? "";
    }

    public class FolderInfo
    {
        readonly PersonalStorage store;
        readonly FolderInfo parent;
        readonly List<FolderInfo> children = new List<FolderInfo>();
        internal FolderInfo(PersonalStorage s, FolderInfo p, string name) { store = s; parent = p; DisplayName = name; }

        public string DisplayName { get; }
        // Zip path of the folder, "" for the root, else escaped names each ending in '/'.
        internal string ZipPath => parent == null ? "" : parent.ZipPath + DisplayName.Replace("%", "%25").Replace("/", "%2F").Replace("\\", "%5C") + "/";

        public IEnumerable<FolderInfo> EnumerateFolders() => children.ToList();
        public string RetrieveFullPath() => parent == null ? "\\" : parent.RetrieveFullPath().TrimEnd('\\') + "\\" + DisplayName;

        // The container class is taken for the call shape; the zip keeps no folder classes.
        public FolderInfo AddSubFolder(string name, string containerClass) => AddSubFolder(name);
        public FolderInfo AddSubFolder(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("A folder name must not be empty.", nameof(name));
            if (children.Any(c => c.DisplayName == name)) throw new InvalidOperationException("The folder '" + name + "' already exists.");
            var f = new FolderInfo(store, this, name);
            children.Add(f); store.Folders.Add(f.ZipPath);
            return f;
        }
        internal FolderInfo Child(string name) => children.FirstOrDefault(c => c.DisplayName == name) ?? AddSubFolder(name);

        public void AddMessage(MapiMessage message) => Add(".msg", p => message.Save(p));
        public void AddMapiMessageItem(MapiContact item) => Add(".vcf", p => File.WriteAllText(p, item.ToVCard()));
        public void AddMapiMessageItem(MapiCalendar item) => Add(".ics", p => File.WriteAllText(p, item.ToIcs()));
        public void AddMapiMessageItem(MapiTask item) => Add(".msg", p => item.Save(p, TaskSaveFormat.Msg));

        void Add(string ext, Action<string> write)
        {
            var tmp = Path.GetTempFileName();
            try { write(tmp); var n = 1; while (store.Items.ContainsKey(ZipPath + n + ext)) n++; store.Items[ZipPath + n + ext] = File.ReadAllBytes(tmp); }
            finally { File.Delete(tmp); }
        }
    }

    public class PersonalStorage : IDisposable
    {
        readonly string path;
        internal readonly HashSet<string> Folders = new HashSet<string>();
        internal readonly Dictionary<string, byte[]> Items = new Dictionary<string, byte[]>();
        PersonalStorage(string p) { path = p; RootFolder = new FolderInfo(this, null, ""); }

        public FolderInfo RootFolder { get; }
        public MessageStore Store { get; } = new MessageStore();

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var s = new PersonalStorage(path); s.Dispose(); return s;
        }

        // Reads back the folders and items written before; the flag is taken for the call shape.
        public static PersonalStorage FromFile(string path, bool writable)
        {
            var s = new PersonalStorage(path);
            using (var z = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
                foreach (var e in z.Entries)
                {
                    var parts = e.FullName.Split('/');
                    var f = s.RootFolder;
                    foreach (var name in parts.Take(parts.Length - 1)) f = f.Child(Uri.UnescapeDataString(name));
                    if (e.FullName == "store.name") using (var r = new StreamReader(e.Open())) s.Store.ChangeDisplayName(r.ReadToEnd());
                    else if (!e.FullName.EndsWith("/")) using (var ms = new MemoryStream()) { e.Open().CopyTo(ms); s.Items[e.FullName] = ms.ToArray(); }
                }
            return s;
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder type) => RootFolder.Child(name);

        // Writes the whole store out to its file.
        public void Dispose()
        {
            using (var z = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(z.CreateEntry("store.name").Open(), new UTF8Encoding(false))) w.Write(Store.DisplayName);
                foreach (var f in Folders.OrderBy(x => x, StringComparer.Ordinal)) z.CreateEntry(f);
                foreach (var i in Items) using (var o = z.CreateEntry(i.Key).Open()) o.Write(i.Value, 0, i.Value.Length);
            }
        }
    }
}
