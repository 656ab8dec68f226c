// Stands in for Aspose.Email's IMAP client: hands on to MailKit, connecting and logging in on first use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients { public enum SecurityOptions { None, Auto, SSLExplicit, SSLImplicit, SSLAuto } }

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder f) { Name = f.FullName; }
        public string Name { get; }
    }
    public class ImapFolderInfoCollection : List<ImapFolderInfo> { }

    public class ImapClient
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public SecurityOptions SecurityOptions { get; set; }
        public ImapFolderInfo CurrentFolder { get; private set; }
        MailKit.Net.Imap.ImapClient client;

        MailKit.Net.Imap.ImapClient C
        {
            get
            {
                if (client != null && client.IsConnected && client.IsAuthenticated) return client;
                client?.Dispose();
                client = new MailKit.Net.Imap.ImapClient();
                // A certificate is taken when it is valid, or when the server is on this machine.
                client.ServerCertificateValidationCallback = (s, cert, chain, errors) =>
                    errors == SslPolicyErrors.None || Host == "localhost" || (IPAddress.TryParse(Host, out var ip) && IPAddress.IsLoopback(ip));
                var mode = SecurityOptions == SecurityOptions.None ? SecureSocketOptions.None : SecurityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
                    : SecurityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.Auto;
                client.Connect(Host, Port, mode);
                client.Authenticate(Username, Password);
                return client;
            }
        }

        IMailFolder Folder(string name) => C.GetFolder(name);

        public ImapFolderInfoCollection ListFolders()
        {
            var r = new ImapFolderInfoCollection();
            r.AddRange(C.GetFolders(C.PersonalNamespaces[0]).Select(f => new ImapFolderInfo(f)));
            return r;
        }

        public bool ExistFolder(string name)
        {
            try { Folder(name); return true; } catch (FolderNotFoundException) { return false; }
        }

        public void CreateFolder(string name)
        {
            var ns = C.PersonalNamespaces[0];
            int i = name.LastIndexOf(ns.DirectorySeparator);
            (i < 0 ? C.GetFolder(ns) : Folder(name.Substring(0, i))).Create(name.Substring(i + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string name) => new ImapFolderInfo(Folder(name));

        public void SelectFolder(string name)
        {
            var f = Folder(name); f.Open(FolderAccess.ReadWrite); CurrentFolder = new ImapFolderInfo(f);
        }

        public void SubscribeFolder(string name) => Folder(name).Subscribe();

        // The message is the .eml file at emlPath.
        public void AppendMessage(string folder, string emlPath) => Folder(folder).Append(MimeMessage.Load(emlPath));
    }
}
