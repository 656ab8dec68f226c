// Stand-in for the EWS Managed API service and folders, and for the Exchange / Office 365 server and its sign-in:
// no network; the mailbox is a local folder (EWS_STANDIN_DIR, default <ApplicationData>/ews-mailbox), logins checked against users.txt there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }
    public enum WellKnownFolderName { MsgFolderRoot, Inbox }

    public abstract class ExchangeCredentials { }

    public class WebCredentials : ExchangeCredentials
    {
        internal readonly string User, Password;
        public WebCredentials(string username, string password) { User = username; Password = password; }
    }

    /// <summary>What the server answers to a refused request.</summary>
    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message) { }
    }

    public class Mailbox
    {
        public Mailbox(string smtpAddress) { }
    }

    public class FolderView
    {
        internal readonly int PageSize;
        public FolderView(int pageSize) { PageSize = pageSize; }
    }

    /// <summary>Names a folder of the store by its directory.</summary>
    public class FolderId
    {
        internal readonly string Path;
        internal FolderId(string path) { Path = path; }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        readonly List<Folder> folders;
        internal FindFoldersResults(IEnumerable<Folder> found) { folders = found.ToList(); }
        public IEnumerator<Folder> GetEnumerator() => folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ExchangeService
    {
        // Well-known folders made in each mailbox on first use: directory (display name) and folder class.
        static readonly string[][] WellKnown = { new[] { "Inbox", "IPF.Note" }, new[] { "Contacts", "IPF.Contact" }, new[] { "Calendar", "IPF.Appointment" }, new[] { "Tasks", "IPF.Task" } };

        public ExchangeService() { }
        public ExchangeService(ExchangeVersion requestedServerVersion) { }

        /// <summary>Not contacted: every URL reaches the local store.</summary>
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }

        internal static string Store
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("EWS_STANDIN_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ews-mailbox") : dir;
            }
        }

        /// <summary>Signs the request in, as every call to the server does, and gives the mailbox root (MsgFolderRoot).</summary>
        internal string Login()
        {
            var c = UseDefaultCredentials ? null : Credentials as WebCredentials;
            string users = Path.Combine(Store, "users.txt");
            if (c?.User == null || !File.Exists(users) || !File.ReadLines(users).Any(l =>
                {
                    int i = l.IndexOf(':');
                    return i > 0 && string.Equals(l.Substring(0, i).Trim(), c.User.Trim(), StringComparison.OrdinalIgnoreCase) && l.Substring(i + 1) == c.Password;
                }))
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            string root = Path.Combine(Store, Names.Safe(c.User.Trim().ToLowerInvariant()));
            foreach (var w in WellKnown)
                if (!Directory.Exists(Path.Combine(root, w[0]))) Folder.Write(Path.Combine(root, w[0]), w[0], w[1]);
            return root;
        }

        internal string Resolve(WellKnownFolderName name)
        {
            string root = Login();
            return name == WellKnownFolderName.Inbox ? Path.Combine(root, "Inbox") : root;
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view) => Find(Resolve(parentFolderName), view);

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            Login();
            return Find(parentFolderId.Path, view);
        }

        // Direct subfolders only; a folder is a directory holding the folder file.
        FindFoldersResults Find(string dir, FolderView view) =>
            new FindFoldersResults(Directory.GetDirectories(dir).Where(d => File.Exists(Path.Combine(d, Folder.Meta)))
                .OrderBy(d => d, StringComparer.Ordinal).Take(view.PageSize).Select(d => Folder.Read(this, d)));
    }

    public class Folder
    {
        /// <summary>File in each folder's directory: display name on the first line, folder class on the second.</summary>
        internal const string Meta = ".folder";
        readonly ExchangeService service;

        public Folder(ExchangeService service) { this.service = service; }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name) => Read(service, service.Resolve(name));

        public void Save(FolderId parentFolderId)
        {
            service.Login();
            string dir = Names.Unique(parentFolderId.Path, DisplayName, "");
            Write(dir, DisplayName, FolderClass);
            Id = new FolderId(dir);
        }

        internal static void Write(string dir, string name, string folderClass)
        {
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, Meta), new[] { name ?? "", folderClass ?? "" });
        }

        internal static Folder Read(ExchangeService service, string dir)
        {
            string meta = Path.Combine(dir, Meta);
            string[] l = File.Exists(meta) ? File.ReadAllLines(meta) : new string[0];
            return new Folder(service) { Id = new FolderId(dir), DisplayName = l.Length > 0 ? l[0] : Path.GetFileName(dir), FolderClass = l.Length > 1 ? l[1] : null };
        }
    }

    /// <summary>File names in the store: made from a subject or name, and unique in their directory.</summary>
    static class Names
    {
        internal static string Safe(string s)
        {
            var b = new StringBuilder();
            foreach (char ch in (s ?? "").Trim()) b.Append(ch < 32 || "\\/:*?\"<>|".IndexOf(ch) >= 0 ? '_' : ch);
            string r = b.ToString().Trim('.', ' ');
            if (r.Length > 80) r = r.Substring(0, 80).TrimEnd('.', ' ');
            return r == "" ? "Untitled" : r;
        }

        static bool Taken(string p) => File.Exists(p) || Directory.Exists(p);

        /// <summary>Path without extension whose name+ext (and name+also, if given) is free.</summary>
        internal static string Unique(string dir, string name, string ext, string also = null)
        {
            string b = Path.Combine(dir, Safe(name)), c = b;
            for (int i = 2; Taken(c + ext) || also != null && Taken(c + also); i++) c = b + " (" + i + ")";
            return c;
        }
    }
}
