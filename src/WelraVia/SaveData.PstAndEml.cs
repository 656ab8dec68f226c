/*
 * Converts mail between a MIME object model and PST storage through Aspose.Email. EmlMessage
 * builds a .eml file from separate address lists, a body, attachments and header values, and
 * writes it to disk. AddMail reads a .eml file back, turns it into a MapiMessage and stores it in
 * a PST folder. The shared fields link these steps: CreatePST opens or creates the store in
 * targetStorage, initFolder and AddFolder walk or build a backslash-separated folder path under
 * its root, initFolder records the last folder in selectedFolder for AddMail to fill, and
 * ReleaseStore disposes the store. Many steps catch and discard their own exceptions, so a bad
 * address, attachment or folder name skips that item while the rest of the work goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace WelraVia
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Copies the sender, recipients, subject and dates from a parsed MIME message onto a
        /// MapiMessage. Every entity in MimeEntities is visited in turn. A later entity's From or
        /// Subject overwrites an earlier one, while Cc, Bcc and To mailboxes are appended to
        /// msg.Recipients in that order. Nothing happens when MimeEntities is null.
        /// </summary>
        public void GetMessageHeader(Mime mime, Aspose.Email.Mapi.MapiMessage msg)
        {
            MimeEntity[] entities = mime.MimeEntities;
            if (entities != null)
            {
                for (int i = 0, count = entities.Length; i < count; i++)
                {
                    // Each address has its own try block. An entry that is not a MailboxAddress
                    // (the cast throws), or whose address MailAddress cannot parse, is skipped,
                    // and the entries after it are still read.
                    if (entities[i].From != null)
                    {
                        try
                        {
                            AddressList addresses = entities[i].From;
                            for (int e = 0; e < addresses.Count; e++)
                            {
                                if (addresses[e] != null)
                                {
                                    try
                                    {
                                        MailboxAddress mailbox = (MailboxAddress)addresses[e];
                                        if (mailbox != null)
                                        {

                                            // A missing display name is filled with the local part
                                            // of the address, the text before "@", through
                                            // MailAddress.User. The name is written back to the
                                            // mailbox, so the MIME object is changed as well.
                                            if (string.IsNullOrEmpty(mailbox.DisplayName))
                                            {
                                                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(mailbox.EmailAddress);
                                                string user = address.User;
                                                mailbox.DisplayName = user;
                                            }

                                            // With several From mailboxes, each one overwrites
                                            // these two properties, so the last readable mailbox
                                            // becomes the sender.
                                            msg.SenderName = mailbox.DisplayName;
                                            msg.SenderEmailAddress = mailbox.EmailAddress;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // Cc, Bcc and To follow the same steps as From. The difference is that each
                    // mailbox is added as a recipient of the matching type instead of replacing a
                    // single value.
                    if (entities[i].Cc != null)
                    {
                        try
                        {
                            AddressList addresses = entities[i].Cc;
                            for (int m = 0; m < addresses.Count; m++)
                            {
                                if (addresses[m] != null)
                                {
                                    try
                                    {
                                        MailboxAddress mailbox = (MailboxAddress)addresses[m];
                                        if (mailbox != null)
                                        {

                                            if (string.IsNullOrEmpty(mailbox.DisplayName))
                                            {
                                                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(mailbox.EmailAddress);
                                                string user = address.User;
                                                mailbox.DisplayName = user;
                                            }


                                            msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    if (entities[i].Bcc != null)
                    {
                        try
                        {
                            AddressList addresses = entities[i].Bcc;
                            for (int v = 0; v < addresses.Count; v++)
                            {
                                if (addresses[v] != null)
                                {
                                    try
                                    {
                                        MailboxAddress mailbox = (MailboxAddress)addresses[v];
                                        if (mailbox != null)
                                        {

                                            if (string.IsNullOrEmpty(mailbox.DisplayName))
                                            {
                                                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(mailbox.EmailAddress);
                                                string user = address.User;
                                                mailbox.DisplayName = user;
                                            }

                                            msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    if (entities[i].To != null)
                    {
                        try
                        {
                            AddressList addresses = entities[i].To;
                            for (int e = 0; e < addresses.Count; e++)
                            {
                                if (addresses[e] != null)
                                {
                                    try
                                    {
                                        MailboxAddress mailbox = (MailboxAddress)addresses[e];
                                        if (mailbox != null)
                                        {

                                            if (string.IsNullOrEmpty(mailbox.DisplayName))
                                            {
                                                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(mailbox.EmailAddress);
                                                string user = address.User;
                                                mailbox.DisplayName = user;
                                            }

                                            msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // A null Subject keeps the earlier value, so the last entity that has a
                    // subject decides it.
                    if (entities[i].Subject != null)
                    {

                        msg.Subject = entities[i].Subject;

                    }



                }
                // The dates come from the main entity rather than the loop, so both properties
                // get the same value. If no date was set, they get whatever the main
                // entity's Date holds by default.
                msg.DeliveryTime = mime.MainEntity.Date;
                msg.ClientSubmitTime = mime.MainEntity.Date;
            }
        }

        /// <summary>
        /// Loads the .eml file at emlPath and stores it as a MapiMessage in selectedFolder, which
        /// must already be set, for example by initFolder. With no selected folder the method does
        /// nothing. The file is parsed twice: Aspose.Email builds the message and its headers, and
        /// the Mime parse supplies the attachments and body that replace Aspose's own.
        /// </summary>
        public void AddMail(string emlPath)
        {
            if (selectedFolder != null)
            {
                // The parse and the load are outside any try, so a file that cannot be read or
                // parsed sends its exception to the caller, and no message is added.
                Mime tempEml = Mime.Parse(emlPath);
                MimeEntity[] entities = tempEml.MimeEntities;
                Aspose.Email.MailMessage tempMessage = Aspose.Email.MailMessage.Load(emlPath);
                Aspose.Email.Mapi.MapiMessage msg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(tempMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                // When the Mime parse yields no entities, the message converted by Aspose is
                // stored as it is, with its own attachments, body and flags.
                if (entities != null)
                {
                    try
                    {

                        // Marks the message as read. This call and the attachment removal share
                        // one try, so a failure here also skips the removal.
                        msg.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);

                        // ToList copies the collection first, so removing items inside the loop
                        // does not change the sequence being enumerated.
                        foreach (Aspose.Email.Mapi.MapiAttachment attach in msg.Attachments.ToList())
                        {
                            msg.Attachments.Remove(attach);
                        }
                    }
                    catch { }
                    int p;
                    for (p = 0; p < tempEml.Attachments.Length; p++)
                    {
                        // Parts without a Content-Disposition file name are not added as
                        // attachments.
                        if (tempEml.Attachments[p].ContentDisposition_FileName != null)
                        {
                            try
                            {
                                msg.Attachments.Add(tempEml.Attachments[p].ContentDisposition_FileName, tempEml.Attachments[p].Data);
                            }
                            catch
                            {
                                // If adding the decoded Data throws, the still-encoded DataEncoded
                                // bytes are tried under the same name. If that also fails, the
                                // attachment is dropped.
                                try
                                {
                                    msg.Attachments.Add(tempEml.Attachments[p].ContentDisposition_FileName, tempEml.Attachments[p].DataEncoded);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    try
                    {
                        // The body is chosen in this order: HTML body first, then the text body,
                        // then the raw data of the entities. Text that contains "<html>" is stored
                        // with the Html content type rather than as plain text.
                        if (tempEml.BodyHtml != null)
                        {
                            msg.SetBodyContent(tempEml.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
                        }
                        else if (tempEml.BodyText != null)
                        {
                            // The test is case-sensitive, so text that contains only "<HTML>" is
                            // stored as plain text.
                            if (tempEml.BodyText.Contains("<html>"))
                            {
                                msg.SetBodyContent(tempEml.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
                            }
                            else
                            {
                                msg.SetBodyContent(tempEml.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }
                        }
                        else
                        {
                            // This fallback runs when neither body is present. Every entity with
                            // Data sets the body in turn, so the last such entity wins. Its bytes
                            // are read as text by ConvertBytesFromStream and stored with the Rtf
                            // content type.
                            int len = tempEml.MimeEntities.Length;
                            if (len > 0)
                            {
                                for (int i = 0; i < len; i++)
                                {
                                    MimeEntity tempEnt = tempEml.MimeEntities[i];
                                    if (tempEnt.Data != null)
                                    {
                                        byte[] data = tempEnt.Data;

                                        msg.SetBodyContent(ConvertBytesFromStream(data), Aspose.Email.Mapi.BodyContentType.Rtf);
                                    }
                                }
                            }
                        }
                    }
                    catch { }

                }
                // The message is added even when the attachment or body steps above failed,
                // because their exceptions are swallowed.
                selectedFolder.AddMessage(msg);
            }
        }
        /// <summary>
        /// Turns bytes into a string with StreamReader's default decoding: UTF-8, unless a byte
        /// order mark names another Unicode encoding. Both streams are disposed by the using
        /// blocks.
        /// </summary>
        private static string ConvertBytesFromStream(byte[] bytes)
        {
            using (var ms = new System.IO.MemoryStream(bytes))
            {
                using (var reader = new System.IO.StreamReader(ms))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// 计算字符串的实际长度
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        private int GetStringLength(string _value)
        {
            // Returns the length of _value, or 0 when _value is null. In that case the
            // NullReferenceException from Length is caught and _answer keeps its starting value.
            int _answer = 0;
            try
            {
                _answer = _value.Length;
            }
            catch
            {
            }

            return _answer;
        }
        /// <summary>
        /// 写入电子邮件时去除非法字符
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string ConvertContentText(string text)
        {
            // Entities are removed, not decoded. For example, "a &lt;b&gt;" becomes "a b". "&amp;"
            // is removed before the others, so "&amp;lt;" becomes "lt;".
            text = text.Replace("&lt;", "");
            text = text.Replace("&gt;", "");
            text = text.Replace("&amp;", "");
            text = text.Replace("&lt;", "");
            text = text.Replace("&quot;", "");
            text = text.Replace("&Delta;", "");
            text = text.Replace("&lt;", "");
            text = text.Replace("&amp;", "");
            text = text.Replace("&#39;", "");
            // Replace matches ordinally and by case, so only the exact lowercase "<html>" is
            // removed. "<HTML>", "</html>" and entities not listed, such as "&nbsp;", stay in the
            // text.
            text = text.Replace("<html>", string.Empty);
            return text;
        }
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="_ByteArray"></param>
        /// <returns></returns>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            // Writes the whole byte array to _FileName, creating the file or truncating an
            // existing one (FileMode.Create). It returns true on success. Any failure, such as a
            // null array or a missing directory, is written to the console and returns false.
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(_FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(_ByteArray, 0, _ByteArray.Length);
                    fs.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ByteArrayToFile : {0}", ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// 初始化文件夹
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <returns></returns>
        public string initFolder(string FolderPath)
        {
            // Walks the backslash-separated FolderPath from the store root. For each segment it
            // reuses a child whose DisplayName matches, or adds a subfolder when none matches. It
            // then makes the last folder selectedFolder and returns that folder's full path. For
            // example, "Mail\Inbox\Work" reuses or creates Mail, then Inbox under Mail, then Work
            // under Inbox.
            try
            {
                if (!string.IsNullOrEmpty(FolderPath))
                {
                    // "\NotesMail" is removed in three spellings: as written, in capitals and in
                    // lowercase. Any other mix of case stays in the path.
                    FolderPath = FolderPath.Replace(@"\NotesMail", "");
                    FolderPath = FolderPath.Replace(@"\NOTESMAIL", "");
                    FolderPath = FolderPath.Replace(@"\notesmail", "");
                }
                // A null FolderPath makes Split throw. The outer catch then skips the walk, and
                // the earlier selectedFolder is kept and its path returned.
                string[] folderArray = FolderPath.Split('\\');
                Aspose.Email.Storage.Pst.FolderInfo tempFolder = targetStorage.RootFolder;
                foreach (string folder in folderArray)
                {
                    if (targetStorage != null)
                    {
                        try
                        {


                            var children = tempFolder.EnumerateFolders();
                            bool exists = false;
                            // The loop does not stop at the first match, so when several children
                            // share the name, the last one enumerated is used.
                            foreach (var item in children)
                            {
                                if (item.DisplayName == folder)
                                {
                                    exists = true;
                                    tempFolder = item;
                                }
                            }

                            // A failed lookup or AddSubFolder leaves tempFolder at the parent, so
                            // the next segment is looked up under that parent.
                            if (!exists)
                            {
                                tempFolder = tempFolder.AddSubFolder(folder);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                selectedFolder = tempFolder;
            }
            catch { }
            string path = selectedFolder.RetrieveFullPath();
            return path;
        }

        /// <summary>
        /// 建立一个pst文件
        /// </summary>
        /// <param name="path"></param>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (splitPstBox.Checked)
            {
                PSTStoreName = pstFileName;
            }
            else
            {
                PSTStoreName = pstFileName;
            }
            // A missing file is created as a Unicode PST. An existing file is opened instead, so
            // messages added later go into the store it already holds.
            if (!System.IO.File.Exists(Path))
            {
                targetStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                targetStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
            }

            // The store is renamed and the standard folders are created only when the name is not
            // empty. All CreatePredefinedFolder calls share one try, so if one throws, the calls
            // after it are not attempted.
            if (PSTStoreName != "")
            {
                targetStorage.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    targetStorage.CreatePredefinedFolder("Sent Items", Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems);
                    targetStorage.CreatePredefinedFolder("Outbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Outbox);

                    targetStorage.CreatePredefinedFolder("Notes", Aspose.Email.Storage.Pst.StandardIpmFolder.Notes);
                    targetStorage.CreatePredefinedFolder("Inbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Inbox);
                    targetStorage.CreatePredefinedFolder("Journal", Aspose.Email.Storage.Pst.StandardIpmFolder.Journal);
                    targetStorage.CreatePredefinedFolder("Tasks", Aspose.Email.Storage.Pst.StandardIpmFolder.Tasks);
                    targetStorage.CreatePredefinedFolder("DeletedItems", Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 释放pst文件
        /// </summary>
        public void ReleaseStore()
        {
            // Disposes the store opened by CreatePST. initFolder, AddFolder and AddMail all work
            // through targetStorage, so they belong between CreatePST and this call. Any
            // exception, including one from a null targetStorage, is discarded.
            try
            {

                targetStorage.Dispose();
            }
            catch
            {

            }
        }
        /// <summary>
        /// 添加文件夹
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public string AddFolder(string folderPath, string FolderType)
        {
            // Walks and builds folders the same way initFolder does, but passes a folder type
            // string to AddSubFolder for each new folder. It leaves selectedFolder unchanged and
            // returns the root folder's path, not the path of the folder reached.
            if (!string.IsNullOrEmpty(folderPath))
            {
                folderPath = folderPath.Replace(@"\NotesMail", "");
                folderPath = folderPath.Replace(@"\NOTESMAIL", "");
                folderPath = folderPath.Replace(@"\notesmail", "");
            }
            // A leading backslash, as in "\Inbox", gives an empty first segment. That segment is
            // looked up like any other name.
            string[] folderArray = folderPath.Split('\\');

            // Known path forms, with or without the "\IPF" prefix, are mapped to short names; for
            // example, "\Sent Items" and "\IPF\Sent Items" both become "SentItems". An empty
            // string or "\Public" becomes "Public", and any other value is passed on unchanged.
            if (FolderType == "\\Sent Items" || FolderType == "\\IPF\\Sent Items")
            {
                FolderType = "SentItems";
            }
            else if (FolderType == "\\Outbox" || FolderType == "\\IPF\\Outbox")
            {
                FolderType = "Outbox";
            }
            else if (FolderType == "\\Notes" || FolderType == "\\IPF\\Notes")
            {
                FolderType = "Notes";
            }
            else if (FolderType == "\\Inbox" || FolderType == "\\IPF\\Inbox")
            {
                FolderType = "Inbox";
            }
            else if (FolderType == "" || FolderType == "\\Public")
            {
                FolderType = "Public";
            }
            Aspose.Email.Storage.Pst.FolderInfo tempFolder = targetStorage.RootFolder;
            foreach (string folder in folderArray)
            {


                if (targetStorage != null)
                {
                    try
                    {

                        var children = tempFolder.EnumerateFolders();
                        bool exists = false;
                        // As in initFolder, the last child with a matching name wins, and no new
                        // folder is created for that segment.
                        foreach (var item in children)
                        {
                            if (item.DisplayName == folder)
                            {
                                exists = true;
                                tempFolder = item;
                            }
                        }
                        // tempFolder moves to each new subfolder, so later segments are created
                        // beneath it. A failing call leaves tempFolder at the parent, and the loop
                        // goes on with the next segment.
                        if (!exists)
                        {
                            if (FolderType == "")
                            {
                                if (folder == "Inbox")
                                {
                                    FolderType = "None";
                                }
                                else if (folder == "Outbox")
                                {
                                    FolderType = "Public";
                                }
                                else if (folder == "Sent Items")
                                {
                                    FolderType = "SentItems";
                                }
                                else if (folder == "Notes")
                                {
                                    FolderType = "Outbox";
                                }
                                else if (folder == "\\Inbox")
                                {
                                    FolderType = "Inbox";
                                }
                                else if (folder == "\\Public")
                                {
                                    FolderType = "Notes";
                                }
                                else
                                {
                                    FolderType = "None";
                                }
                            }
                            tempFolder = tempFolder.AddSubFolder(folder, FolderType);
                        }
                    }
                    catch { }
                }

            }
            return targetStorage.RootFolder.RetrieveFullPath();
        }
        /// <summary>
        /// 转化object收件人类型
        /// </summary>
        /// <param name="objItem"></param>
        /// <returns></returns>
        private List<string> ReceiversToStringList(object objItem)
        {
            // Turns an object holding an object[] into a list of each item's ToString() value. A
            // null input returns null, not an empty list. Any other type throws
            // InvalidCastException, and a null item throws NullReferenceException.
            List<string> list = new List<string>();
            if (objItem == null)
            {
                return null;
            }

            object[] items = (object[])objItem;
            foreach (object item in items)
            {
                list.Add(item.ToString());
            }

            return list;
        }
        /// <summary>
        /// 根据eml格式创建邮件
        /// </summary>
        /// <param name="emlPath"></param>
        /// <param name="text"></param>
        /// <param name="body"></param>
        /// <param name="format"></param>
        /// <param name="attachList"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="cc"></param>
        /// <param name="bcc"></param>
        /// <param name="date"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        private string EmlMessage(string emlPath, string text, string body, string format, List<AttachmentList> attachList, List<NSFEmailAddress> from, List<NSFEmailAddress> to, List<NSFEmailAddress> cc, List<NSFEmailAddress> bcc, string date, string subject, object Received)
        {
            // Builds a MIME message from the given parts, writes it to emlPath and returns that
            // path. Each address list, the date, the Received headers, the attachments and the
            // body have their own try blocks. A failing section is therefore left out, and the
            // rest is still written.
            string AttachFileName = "";
            try
            {
                Mime tempMime = new Mime();


                MimeEntity tempEntity = tempMime.MainEntity;

                // To, Cc and Bcc are always set, even if only to empty lists. From is set only
                // when a from list is given.
                tempEntity.To = new AddressList();
                if (to != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress item in to)
                        {
                            if (item != null)
                            {
                                // A contact with no address uses its Name as both display name and
                                // address. For example, Name "Sales" with an empty Address gives a
                                // mailbox named "Sales" whose address is also "Sales".
                                if (string.IsNullOrEmpty(item.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Name);
                                    tempEntity.To.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Address);
                                    tempEntity.To.Add(mailbox);
                                }

                            }
                        }
                    }
                    catch { }
                }
                tempEntity.Cc = new AddressList();
                if (cc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress item in cc)
                        {
                            if (item != null)
                            {
                                if (string.IsNullOrEmpty(item.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Name);
                                    tempEntity.Cc.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Address);
                                    tempEntity.Cc.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch { }
                }
                tempEntity.Bcc = new AddressList();
                if (bcc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress item in bcc)
                        {
                            if (item != null)
                            {
                                if (string.IsNullOrEmpty(item.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Name);
                                    tempEntity.Bcc.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Address);
                                    tempEntity.Bcc.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch { }
                }

                if (@from != null)
                {
                    try
                    {
                        tempEntity.From = new AddressList();
                        foreach (NSFEmailAddress item in @from)
                        {
                            if (item != null)
                            {
                                if (string.IsNullOrEmpty(item.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Name);
                                    tempEntity.From.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(item.Name, item.Address);
                                    tempEntity.From.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch { }
                }

                // DateTime.Parse uses the current culture, so the same date text can be read
                // differently under other regional settings. Text that it cannot parse leaves Date
                // as it was.
                if (date != null && date != "")
                {
                    try
                    {
                        tempEntity.Date = DateTime.Parse(date);
                    }
                    catch { }
                }
                // A null subject leaves the Subject header unset, while an empty string is still
                // assigned.
                if (subject != null)
                {
                    tempEntity.Subject = subject;
                }
                try
                {
                    // A null Received makes ReceiversToStringList return null. The foreach then
                    // throws, and because of the catch no Received header is written. Otherwise
                    // each item becomes its own Received header, in list order.
                    List<string> list = ReceiversToStringList(Received);
                    foreach (string item in list)
                    {
                        tempEntity.Header.Add(@"Received", item);
                    }
                }
                catch { }
                try
                {
                    // The main entity is multipart/mixed: the attachment parts are added first and
                    // the body part after them.
                    tempEntity.ContentType = MediaType_enum.Multipart_mixed;
                    // A null attachList throws here and is caught, so the message gets no
                    // attachment parts but still gets a body.
                    if (attachList.Count != 0)
                    {
                        foreach (AttachmentList item in attachList)
                        {
                            if (item != null)
                            {
                                // The file name is taken from the last segment of filepath. The
                                // full path is used only to read the data.
                                AttachFileName = System.IO.Path.GetFileName(item.filepath);

                                MimeEntity attachmentPart = tempEntity.ChildEntities.Add();
                                attachmentPart.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentPart.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentPart.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentPart.ContentDisposition_FileName = AttachFileName;
                                // The part takes its data from the file at filepath and is
                                // Base64-encoded. Its file name is the last segment of that path.
                                // A file that cannot be read leaves its part empty, and the
                                // attachments after it are still added.
                                try
                                {
                                    attachmentPart.DataFromFile(item.filepath);
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch { }
                try
                {
                    // The body part is added before format is checked. A format other than exactly
                    // "Text" or "HTML" (the comparison is case-sensitive) therefore leaves an
                    // empty child part in the message.
                    MimeEntity bodyPart = tempEntity.ChildEntities.Add();

                    // Both formats use quoted-printable encoding and an inline disposition. Only
                    // the media type differs.
                    if (format == "Text")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_plain;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = body;
                    }
                    else if (format == "HTML")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_html;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = body;
                    }
                }
                catch { }


                // A failure of the write is passed on, so the caller does not take a missing or
                // earlier file for this message.
                tempMime.ToFile(emlPath);
            }
            catch { throw; }
            return emlPath;
        }
        /// <summary>
        /// 读取文件并进行转换成UTF8编码
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static string ConvertFile(string filename)
        {
            // Reads a file as text and returns its contents with NUL characters removed.
            System.IO.StreamReader streamReader;

            string text = "";
            char ch;
            int len = 0;
            // The third argument turns on byte order mark detection, so a file that starts with a
            // UTF-16 or UTF-32 mark is decoded in that encoding instead of UTF-8.
            streamReader = new System.IO.StreamReader(filename, System.Text.Encoding.UTF8, true);
            while (!streamReader.EndOfStream)
            {
                // Read returns an int. EndOfStream is checked first, so the end-of-stream value -1
                // never reaches this cast.
                ch = (char)streamReader.Read();
                // NUL characters are dropped from the result. EndOfStream is tested before each
                // read, so an empty file gives "".
                if (System.Convert.ToInt32(ch) != 0)
                {
                    text = text + ch;
                }
                len++;
            }
            streamReader.Close();
            streamReader.Dispose();
            return text;
        }
    }
}
