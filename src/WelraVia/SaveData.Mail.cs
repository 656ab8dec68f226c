/*
 * Exports the entries of one Domino view to files in the format held in exportFormat. Each entry
 * is read twice through GetNthEntry: once for its Body item, split into plain text and HTML from
 * MIME parts or rich text, and once for subject, address, date and "$FILE" attachment items.
 * EmlMessage then builds an EML from these values. That EML is kept as it is, handed to AddMail
 * for PST, converted through Aspose's MapiMessage into EMLX, HTML or MSG, or appended to one mbox
 * file. The mbox writer is opened before the item loop and disposed after it. Progress updates go
 * through folderTree.Invoke whenever they are called off the UI thread.
 */
using Aspose.Email.Mapi;
using MarkupConverter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WelraVia
{
    public partial class SaveData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Walks every entry of the named view and writes each one to folderbackupPath in the
        /// format held in exportFormat. Any failure for a single item is caught inside the loop, so
        /// that item is skipped and the rest still export; an error with the view or database is
        /// passed on to the caller.
        /// </summary>
        private void ExportViewItems(
              string viewName,
              string folderbackupPath)
        {
            // bodyFormat is declared outside the loop but is set again for every item at the body
            // clean-up step, so one item's format does not carry into the next.
            string bodyFormat = "Text";
            // The writer stays null unless exportFormat is "MBOX". In that case it is created
            // before the loop and disposed after it.
            Aspose.Email.Storage.Mbox.MboxrdStorageWriter writer = null;
            try
            {

                // i becomes the number of entries to process once the view is open. The starting
                // value of 1 is always replaced before the loop runs.
                int i = 1;
                // With no open database nothing is exported and the method returns without an
                // error.
                if (database != null)
                {
                    // If the view cannot be opened, reading AllEntries fails. The outer catch then
                    // passes that failure on to the caller.
                    Domino.NotesView view = database.GetView(viewName);
                    List<AttachmentList> attachmentList = new List<AttachmentList>();
                    // Entries in this collection are fetched by position starting at 1, which is
                    // why the item loop below starts at 1 rather than 0.
                    Domino.NotesViewEntryCollection docCollection = view.AllEntries;
                    // The progress bar belongs to the UI thread, so when this runs on another
                    // thread the maximum is set through Invoke on folderTree.
                    if (folderTree.InvokeRequired)
                        folderTree.Invoke((MethodInvoker)delegate
                        {
                            // The maximum is never below 100, so setting progressBar.Value = index
                            // later cannot exceed it. For example, a 40-entry view gets a maximum
                            // of 100, and a 250-entry view gets 250.
                            if (docCollection.Count > 100)
                                progressBar.Maximum = docCollection.Count;
                            else
                                progressBar.Maximum = 100;
                        });
                    else
                    {
                        // This is the same maximum rule, applied directly when the method already
                        // runs on the UI thread.
                        if (docCollection.Count > 100)
                            progressBar.Maximum = docCollection.Count;
                        else
                            progressBar.Maximum = 100;
                    }



                    // In "Demo" mode the export stops at the first 30 entries. For example, a
                    // 120-entry view exports 30 items and a 12-entry view exports all 12. In any
                    // other mode every entry is processed.
                    if (SoftwareAs == "Demo")
                    {
                        if (docCollection.Count > 30)
                            i = 30;
                        else
                            i = docCollection.Count;
                    }
                    else
                        i = docCollection.Count;

                    // mboxPath is filled only for MBOX. The other formats build their own paths
                    // inside the loop.
                    string mboxPath = "";
                    if (exportFormat == "MBOX")
                    {
                        // The mbox file is named after the last backslash-separated part of the
                        // view name. For example, a view named "Folders\Inbox" gives "Inbox.mbox"
                        // inside folderbackupPath.
                        mboxPath = folderbackupPath + @"\" + viewName.Split('\\').Last() + ".mbox";
                        writer = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(mboxPath, true);
                    }
                    // index runs from 1 to i inclusive. It is used for GetNthEntry, for the
                    // per-item file names and temp folders, and as the progress bar value.
                    for (int index = 1; index <= i; index++)
                    {
                        try
                        {
                            // abortFlag is checked at the start of every item. Breaking leaves
                            // items already written in place and still reaches the mbox writer's
                            // Dispose after the loop.
                            if (abortFlag == 1)
                            {
                                break;
                            }
                            #region ItemExport
                            #region BodyReading

                            // body gets the plain-text parts and htmlBody gets the HTML
                            // parts. When no plain text is found, the HTML is used as the message
                            // body.
                            string body = "", bodycontent = "", htmlContent = "",
                                htmlBody = "";
                            // A failure anywhere in body reading is swallowed. body and htmlBody
                            // then stay empty while the header and attachment reading below still
                            // runs for the same index.
                            try
                            {
                                // This entry is used only for the body. The headers fetch the same
                                // index again separately, so a failure in one read does not stop
                                // the other.
                                Domino.NotesViewEntry ventry = docCollection.GetNthEntry(index);
                                if (ventry != null)
                                {
                                    Domino.NotesDocument doc = ventry.Document;
                                    // Without a Body item both body strings stay empty, and the
                                    // message is later written with an empty HTML body.
                                    Domino.NotesItem item = doc.GetFirstItem("Body");
                                    string toBody = "";
                                    if (item != null)
                                    {
                                        // A null MIME entity means the Body is stored as rich
                                        // text, which is handled in the final else branch.
                                        Domino.NotesMIMEEntity MIMEEntity = item.GetMIMEEntity();
                                        if (MIMEEntity != null)
                                        {
                                            // Only a top-level multipart entity triggers the walk
                                            // over child parts. Any other content type is read as
                                            // a single part.
                                            if (MIMEEntity.ContentType.ToLower() == "multipart")
                                            {
                                                // The walk starts at the first child and visits
                                                // parts in document order, collecting every plain
                                                // and every HTML part it meets.
                                                Domino.NotesMIMEEntity e = MIMEEntity.GetFirstChildEntity();
                                                while (e != null)
                                                {
                                                    // The encoding is compared by its name.
                                                    // Quoted-printable parts are decoded through
                                                    // SolidBody, while parts in any other encoding are
                                                    // taken as their raw text.
                                                    if (e.Encoding.ToString() == "QuotedPrintable")
                                                    {
                                                        if (e.ContentSubType.ToLower() == "plain")
                                                        {
                                                            // Plain parts are appended to toBody, so several
                                                            // plain parts end up joined in walk order.
                                                            bodycontent = e.ContentAsText;
                                                            bodycontent = SolidBody(bodycontent);
                                                            bodycontent = bodycontent.Replace("=\r\n", "=");
                                                            bodycontent = bodycontent.Replace("=" + Environment.NewLine, "");
                                                            toBody += bodycontent;

                                                        }
                                                        else if (e.ContentSubType.ToLower() == "html")
                                                        {
                                                            // HTML parts are decoded and appended to htmlContent
                                                            // in the same order.
                                                            bodycontent = e.ContentAsText;
                                                            // html body content    

                                                            htmlContent += SolidBody(bodycontent);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (e.ContentSubType.ToLower() == "plain")
                                                        {
                                                            bodycontent = e.ContentAsText;
                                                            bodycontent = bodycontent.Replace("=\r\n", "=");
                                                            bodycontent = bodycontent.Replace("=" + Environment.NewLine, "");
                                                            toBody += bodycontent;

                                                        }
                                                        else if (e.ContentSubType.ToLower() == "html")
                                                        {
                                                            bodycontent = e.ContentAsText;
                                                            // html body content    

                                                            htmlContent += bodycontent;
                                                        }
                                                    }

                                                    // The next part is chosen as the first child, then
                                                    // the next sibling, then the parent's next sibling.
                                                    // For example, with mixed containing alternative
                                                    // (plain, html) followed by an attachment part, the
                                                    // walk goes alternative, plain, html, then back up
                                                    // to the attachment part. Only one level is climbed,
                                                    // so the walk ends when the parent has no next
                                                    // sibling.
                                                    Domino.NotesMIMEEntity next = e.GetFirstChildEntity();
                                                    if (next == null)
                                                    {
                                                        next = e.GetNextSibling();
                                                        if (next == null)
                                                        {
                                                            next = e.GetParentEntity();
                                                            if (next != null)
                                                            {
                                                                next = next.GetNextSibling();
                                                            }
                                                        }
                                                    }
                                                    e = next;
                                                }
                                            }
                                            else
                                            {
                                                // A single non-multipart entity is handled here,
                                                // again split by encoding and by the subtype plain
                                                // or html.
                                                if (MIMEEntity.Encoding.ToString() == "QuotedPrintable")
                                                {
                                                    try
                                                    {
                                                        if (MIMEEntity.ContentSubType.ToLower() == "plain")
                                                        {
                                                            bodycontent = MIMEEntity.ContentAsText;
                                                            bodycontent = SolidBody(bodycontent);
                                                            bodycontent = bodycontent.Replace("=\r\n", "=");
                                                            // After decoding, every remaining "=" in a
                                                            // quoted-printable plain body is removed.
                                                            bodycontent = bodycontent.Replace("=", "");
                                                            toBody += bodycontent;
                                                        }
                                                        else if (MIMEEntity.ContentSubType.ToLower() == "html")
                                                        {
                                                            bodycontent = MIMEEntity.ContentAsText;
                                                            htmlContent += SolidBody(bodycontent);
                                                        }
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        if (MIMEEntity.ContentSubType.ToLower() == "plain")
                                                        {
                                                            // For a non-quoted-printable single plain part the
                                                            // text is assigned rather than appended. toBody is
                                                            // still empty at this point, so the result is the
                                                            // same.
                                                            toBody = MIMEEntity.ContentAsText;
                                                        }
                                                        else if (MIMEEntity.ContentSubType.ToLower() == "html")
                                                        {
                                                            htmlContent += MIMEEntity.ContentAsText;
                                                        }
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                    }
                                                }
                                                // When the single part was neither plain nor html,
                                                // or reading it failed, the item's own text is used
                                                // as the plain body.
                                                if (string.IsNullOrEmpty(toBody) && string.IsNullOrEmpty(htmlContent))
                                                {
                                                    toBody = item.Text;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A Body item that is not MIME is rich text. It is
                                            // read either through DXL or from the item text,
                                            // depending on extactBodyByDXL.
                                            try
                                            {
                                                // The extactBodyByDXL setting decides how rich text
                                                // is read: through extactDXLBody on the whole
                                                // document, or from the Body item's text.
                                                if (extactBodyByDXL)
                                                {
                                                    toBody = extactDXLBody(doc);
                                                }
                                                else
                                                {
                                                    toBody = item.Text;
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // body holds only plain text and htmlBody only HTML. The
                                        // choice between them is made in the clean-up step below.
                                        body = toBody;
                                        htmlBody = htmlContent;
                                    }
                                }
                                // This drops the reference to the body-reading entry before the
                                // header reading fetches the same index again.
                                ventry = null;
                            }
                            catch (Exception Ex)
                            {
                            }
                            #endregion
                            #region EntityReading                            
                            // The headers and attachments are read from a fresh fetch of the same
                            // position.
                            Domino.NotesViewEntry entry = docCollection.GetNthEntry(index);
                            string subject = "";
                            // The address lists stay null when the entry is missing or reading
                            // fails, and they are passed to EmlMessage in that state.
                            List<NSFEmailAddress> TO = null;
                            List<NSFEmailAddress> CC = null;
                            List<NSFEmailAddress> BCC = null;
                            List<NSFEmailAddress> from = null;
                            String stringSendon = "";
                            object objectSentOn = null;
                            if (entry != null)
                            {
                                try
                                {
                                    Domino.NotesDocument document = entry.Document;
                                    // Each item value goes through createString for single strings
                                    // or returnMailstobjects for address lists before it is used.
                                    subject = createString(document.GetItemValue("Subject"));
                                    TO = returnMailstobjects(document.GetItemValue("SendTo"));
                                    CC = returnMailstobjects(document.GetItemValue("CopyTo"));
                                    BCC = returnMailstobjects(document.GetItemValue("BlindCopyTo"));
                                    from = returnMailstobjects(document.GetItemValue("From"));
                                    // PostedDate is tried first. When it is empty or null,
                                    // DeliveredDate is used instead, so the date filter and
                                    // EmlMessage still get a date for items without one.
                                    stringSendon = createString(document.GetItemValue("PostedDate"));
                                    // The received-item text is kept as an object and passed
                                    // through unchanged to EmlMessage as objectSentOn.
                                    objectSentOn = document.GetReceivedItemText();
                                    if (stringSendon == "" || stringSendon == null)
                                    {
                                        stringSendon = createString(document.GetItemValue("DeliveredDate"));
                                    }
                                    // A new list is started for each document read here, so
                                    // attachments from the previous item are not reused for this
                                    // one.
                                    attachmentList = new List<AttachmentList>();

                                    // The item list is scanned for attachments only when the
                                    // document reports embedded objects.
                                    if (document.HasEmbedded)
                                    {
                                        object[] rtItems = (object[])document.Items;

                                        foreach (Domino.NotesItem itemvalue in rtItems)
                                        {
                                            // Only items named "$FILE" hold attachments. Their
                                            // first value is the attachment name used for both
                                            // extraction and display.
                                            if (itemvalue.Name.Equals("$FILE"))
                                            {
                                                // The $FILE item's values are taken as an array, and
                                                // the first value is the stored attachment name.
                                                object[] FileName = (object[])itemvalue.Values;
                                                string outputFileName = FileName[0].ToString();
                                                // Each item gets its own extraction folder, tempPath
                                                // followed by the index digits. This keeps
                                                // attachments with the same name in different
                                                // messages from overwriting each other.
                                                string outputfilePath = tempPath + index.ToString();
                                                Directory.CreateDirectory(outputfilePath);
                                                // GetFileName keeps only the last path segment of
                                                // the stored name, so directory parts in it do not
                                                // create sub-folders.
                                                string entryName = Path.GetFileName(outputFileName);
                                                var filePath = outputfilePath + @"\" + entryName;
                                                // The folder path is normalised to end with exactly
                                                // one separator, so the prefix test below cannot
                                                // match a sibling folder whose name merely starts
                                                // the same way.
                                                string fullFolder = Path.GetFullPath(outputfilePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                                // An attachment is skipped when its name is empty or
                                                // its resolved path falls outside the item's folder.
                                                // Skipped attachments are neither listed nor
                                                // extracted.
                                                if (string.IsNullOrEmpty(entryName) || !Path.GetFullPath(filePath).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
                                                    continue;
                                                AttachmentList attachlistvalue = new AttachmentList();
                                                // fileName keeps the name as stored in the document,
                                                // while filepath points to the extracted copy on
                                                // disk.
                                                attachlistvalue.fileName = outputFileName;
                                                attachlistvalue.filepath = filePath;
                                                attachmentList.Add(attachlistvalue);
                                                // The file is extracted only after it has been
                                                // recorded in attachmentList. If extraction throws,
                                                // the entry remains listed and the rest of the
                                                // document's attachments are still extracted.
                                                try
                                                {
                                                    // Extraction uses the stored name to find the
                                                    // attachment and writes it to the path already
                                                    // recorded in the list.
                                                    document.GetAttachment(FileName[0].ToString()).ExtractFile(filePath);
                                                }
                                                catch { }
                                            }
                                        }
                                    }

                                }
                                catch (Exception Ex)
                                {
                                }
                            }
                            // This drops the header entry reference once all of its values have
                            // been copied into locals.
                            entry = null;
                            #endregion
                            #region EmailConvertor

                            // When plain text exists, it gets a fixed series of removals of
                            // leftover quoted-printable sequences. The order matters: "=C2=A0"
                            // must be removed before "=C2" and "=A0" separately, and "=3D20"
                            // before "3D".
                            if (!string.IsNullOrEmpty(body))
                            {
                                // A non-empty plain body always wins, even when HTML parts were
                                // also found.
                                bodyFormat = "Text";
                                body = body.Replace("[IG]", "");
                                body = body.Replace("[EMAIL", "");
                                body = body.Replace("=\r\n", "");
                                body = body.Replace("=3C", "");
                                body = body.Replace("=3E", "");
                                // "=2D" is the only sequence here that is turned into a character,
                                // a hyphen; the others are removed outright.
                                body = body.Replace("=2D", "-");
                                body = body.Replace("=C2=A0", "");
                                body = body.Replace("=C2", "");
                                body = body.Replace("=A0", "");
                                body = body.Replace("&nbsp;", "");
                                body = body.Replace("=3D20", "");
                                body = body.Replace("3D7B", "");
                                body = body.Replace("3D22", "");
                                body = body.Replace("3D", "");
                                body = body.Replace("=7E", "");
                                body = body.Replace("==\r\n", "");
                            }
                            else
                            {
                                // "HTML" in bodyFormat tells EmlMessage that the body is
                                // the HTML content rather than plain text.
                                bodyFormat = "HTML";
                                // htmlBody may also be empty, in which case the message is written
                                // with an empty HTML body.
                                body = htmlBody;
                            }
                            // outsideDateRange true means the item is outside the chosen range and is not
                            // written. If the date cannot be parsed, outsideDateRange stays false and the
                            // item is exported anyway.
                            bool outsideDateRange = false;
                            // Filtering happens only while the date filter checkbox is ticked.
                            // Otherwise every item is written.
                            if (useDateFilter.Checked == true)
                            {
                                try
                                {
                                    // DateTime.Parse reads the stored date string with the current
                                    // culture settings. A string it cannot read throws, and the
                                    // catch leaves the item to be exported.
                                    DateTime sentDate = DateTime.Parse(stringSendon);
                                    // IsBetween compares the sent date with the two picker values,
                                    // and the result decides whether the item is written.
                                    if (IsBetween(sentDate, fromPicker.Value, toPicker.Value) == true)
                                        outsideDateRange = false;
                                    else
                                        outsideDateRange = true;
                                }
                                catch { }
                            }
                            if (outsideDateRange == false)
                            {
                              
                                if (exportFormat == "PST")
                                {
                                    // For PST each message goes to the same fixed temporary EML,
                                    // which is overwritten for every item before AddMail is given
                                    // its path.
                                    string tempfilePath = tempPath + @"Eml_.eml";
                                    EmlMessage(tempfilePath, "", body, bodyFormat, attachmentList, from, TO, CC, BCC, stringSendon, subject, objectSentOn);
                                    AddMail(tempfilePath);
                                }
                                else if (exportFormat == "EML")
                                {
                                    string emlfileName = subject;
                                    // The subject is passed through RemoveSpecialCharacters before
                                    // it is used as a file name.
                                    emlfileName = RemoveSpecialCharacters(emlfileName);
                                    // The path ends with a dot so that the index and extension can
                                    // be appended after it.
                                    string msgfilePath = folderbackupPath + @"\" + emlfileName + ".";
                                    #region filelength
                                    // Paths over 250 characters fall back to the first 50
                                    // characters of the cleaned subject, or all of a shorter one.
                                    if ((msgfilePath + @"" + index.ToString() + ".eml").Length > 250)
                                      msgfilePath = folderbackupPath + @"\" + (emlfileName.Substring(0, Math.Min(50, emlfileName.Length))) + ".";
                                    #endregion
                                    // The index is added to the file name, so messages with
                                    // identical subjects get distinct files. For example,
                                    // "Report.7.eml" and "Report.8.eml".
                                    EmlMessage(msgfilePath + @"" + index.ToString() + ".eml", "", body, bodyFormat, attachmentList, from, TO, CC, BCC, stringSendon, subject, objectSentOn);

                                }
                                else if (exportFormat == "EMLX" || exportFormat == "HTML" || exportFormat == "MSG")
                                {
                                    // EMLX, HTML and MSG share the same fixed temporary EML as
                                    // PST. It is only an intermediate file that is parsed and
                                    // converted below.
                                    string tempfilePath = tempPath + @"Eml_.eml";
                                    EmlMessage(tempfilePath, "", body, bodyFormat, attachmentList, from, TO, CC, BCC, stringSendon, subject, objectSentOn);

                                    string emlfileName = subject;
                                    emlfileName = RemoveSpecialCharacters(emlfileName);
                                    string filePath = folderbackupPath + @"\" + emlfileName + ".";
                                    #region
                                    // This is the same 250-character check as for EML, but it
                                    // includes the real extension, so for example "Subject.12.MSG"
                                    // is measured as a whole.
                                    if ((filePath + @"" + index.ToString() + "." + exportFormat).Length > 250)
                                       filePath = folderbackupPath + @"\" + (emlfileName.Substring(0, Math.Min(50, emlfileName.Length))) + ".";
                                    #endregion
                                    // Any failure in parsing, converting or saving skips only this
                                    // item, and no output file is written for it.
                                    try
                                    {
                                        // The temporary EML is read twice. The Mime parse supplies
                                        // headers, attachments and body, while Aspose's
                                        // MailMessage supplies the base MapiMessage that is
                                        // rebuilt and saved.
                                        Mime mime = Mime.Parse(tempfilePath);
                                        MimeEntity[] entities = mime.MimeEntities;
                                        Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(tempfilePath);
                                        // The conversion uses Unicode format options. The result
                                        // starts with the recipients, attachments and body that
                                        // FromMailMessage copied.
                                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                        // When the Mime parse yields no entities, the rebuild is
                                        // skipped and the message is saved exactly as
                                        // FromMailMessage produced it.
                                        if (entities != null)
                                        {
                                            #region Attachment
                                            try
                                            {
                                                // Header copying and the read flag are best-effort.
                                                // A failure here still lets the attachments and body
                                                // be set. The recipients and attachments copied by
                                                // FromMailMessage are cleared first, as both are added
                                                // again from the MIME parse, so each appears once.
                                                mapiMessage.Recipients.Clear();
                                                mapiMessage.Attachments.Clear();
                                                // GetMessageHeader is given both the parsed Mime and
                                                // the MapiMessage after they have been cleared, so
                                                // the headers it sets come from the Mime parse.
                                                GetMessageHeader(mime, mapiMessage);
                                                // The subject is replaced with the parsed one, so
                                                // the status label later shows the subject as read
                                                // back from the EML.
                                                subject = mime.MainEntity.Subject;
                                                mapiMessage.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
                                            }
                                            catch
                                            {
                                            }
                                            #endregion //Attachment
                                            // Only attachments that carry a Content-Disposition
                                            // file name are copied. Parts without one are left out
                                            // of the saved message.
                                            for (int attachmentCount = mime.Attachments.Length, attachmentIndex = 0; attachmentIndex < attachmentCount; attachmentIndex++)
                                            {
                                                if (mime.Attachments[attachmentIndex].ContentDisposition_FileName != null)
                                                {
                                                    try
                                                    {
                                                        // The decoded data is tried first. If adding it
                                                        // throws, the encoded data is added under the same
                                                        // name, and if that also fails the attachment is
                                                        // dropped.
                                                        mapiMessage.Attachments.Add(mime.Attachments[attachmentIndex].ContentDisposition_FileName, mime.Attachments[attachmentIndex].Data);
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            mapiMessage.Attachments.Add(mime.Attachments[attachmentIndex].ContentDisposition_FileName, mime.Attachments[attachmentIndex].DataEncoded);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                            }                                            

                                            try
                                            {
                                                // The body is chosen in this order: parsed HTML,
                                                // then parsed text, then raw entity data. For
                                                // example, a text body that contains "<html" is
                                                // stored as HTML, while "Hello" is stored as plain
                                                // text.
                                                if (mime.BodyHtml != null)
                                                    mapiMessage.SetBodyContent(mime.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
                                                else if (mime.BodyText != null)
                                                {
                                                    if (mime.BodyText.Contains("<html"))
                                                    {
                                                        mapiMessage.SetBodyContent(mime.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
                                                    }
                                                    else
                                                    {
                                                        mapiMessage.SetBodyContent(mime.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                    }
                                                }
                                                else
                                                {
                                                    // Each entity with data replaces the body set by the
                                                    // one before it. For example, with three parts where
                                                    // parts 0 and 2 have data, the body ends up as part
                                                    // 2's content.
                                                    int partsCount = mime.MimeEntities.Length;
                                                    if (partsCount > 0)
                                                    {
                                                        for (int partcounter = 0; partcounter < partsCount; partcounter++)
                                                        {
                                                            MimeEntity mimePart = mime.MimeEntities[partcounter];
                                                            if (mimePart.Data != null)
                                                            {
                                                                byte[] tempByte = mimePart.Data;
                                                                // The raw bytes of the part go through
                                                                // ConvertBytesFromStream and are set as a plain-text
                                                                // body.
                                                                mapiMessage.SetBodyContent(ConvertBytesFromStream(tempByte), Aspose.Email.Mapi.BodyContentType.PlainText);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // Conversion into Different files
                                        if (exportFormat == "EMLX")
                                        {
                                            // Save single item to EMLX
                                            mapiMessage.Save(filePath + @"" + index.ToString() + "." + exportFormat, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                                        }
                                        else if (exportFormat == "HTML")
                                        {
                                            // Save single item to HTML
                                            mapiMessage.Save(filePath + @"" + index.ToString() + "." + exportFormat, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                                        }
                                        else if (exportFormat == "MSG")
                                        {
                                            // Save single item to MSG
                                            mapiMessage.Save(filePath + @"" + index.ToString() + "." + exportFormat, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormat));
                                        }
                                    }
                                    catch
                                    {
                                    }


                                }
                                else if (exportFormat == "MBOX")
                                {

                                    // Any failure for an MBOX item is swallowed, so that message
                                    // is missing from the mbox file and the loop continues.
                                    try
                                    {
                                        string emlfileName = subject;
                                        emlfileName = RemoveSpecialCharacters(emlfileName);
                                        // The temporary EML name includes the cleaned subject and
                                        // the index, for example "Report.7.eml" inside tempPath.
                                        string temporaryEMLpath = tempPath + @"\" + emlfileName + "." + index.ToString() + ".eml";

                                        #region
                                        // Here the whole temporary path is measured, including the
                                        // index and ".eml", before the subject is cut to 50
                                        // characters.
                                        if (temporaryEMLpath.Length > 250)
                                            temporaryEMLpath = tempPath + @"\" + (emlfileName.Substring(0, Math.Min(50, emlfileName.Length))) + "." + index.ToString() + ".eml";
                                        #endregion

                                        EmlMessage(temporaryEMLpath, "", body, bodyFormat, attachmentList, from, TO, CC, BCC, stringSendon, subject, objectSentOn);
                                        // The EML written by EmlMessage is loaded back and
                                        // appended to the one mbox file opened before the loop.
                                        Aspose.Email.MailMessage mboxMessage = Aspose.Email.MailMessage.Load(temporaryEMLpath);
                                        writer.WriteMessage(mboxMessage);
                                        // The temporary EML is deleted only after a successful
                                        // write. When a step before this throws, the file stays in
                                        // tempPath.
                                        File.Delete(temporaryEMLpath);
                                    }
                                    catch { }
                                }
                            }
                            #endregion
                            #endregion
                            // Status and progressBar are updated after every item, including items
                            // skipped by the date filter. The value stays within the maximum set
                            // before the loop.
                            if (folderTree.InvokeRequired)
                                folderTree.Invoke((MethodInvoker)delegate
                                {
                                    // For EMLX, HTML and MSG the label shows the subject from the
                                    // Mime parse. For the other formats it shows the subject read
                                    // from the document.
                                    statusLabel.Text = "Exporting Email Item: " + subject;
                                    progressBar.Value = index;
                                });
                            else
                            {
                                statusLabel.Text = "Exporting Email Item: " + subject;
                                progressBar.Value = index;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The writer is disposed once after the loop, including after an abort, so
                    // that the messages appended so far are kept in the mbox file. A failure while
                    // disposing is swallowed.
                    if (exportFormat == "MBOX")
                    {
                        try
                        {
                            writer.Dispose();
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // The rethrow keeps the original exception and stack trace for the caller,
                // covering failures that happen outside the per-item catch.
                throw;
            }
        }

        /// <summary>
        /// Decodes quoted-printable text: soft line breaks are joined and each =XX becomes its byte;
        /// the bytes are read as UTF-8. An '=' not followed by two hex digits stays as it is.
        /// </summary>
        private string SolidBody(string text)
        {
            // Decoded bytes are collected first and turned into text only at the end, so
            // multi-byte UTF-8 sequences split across several =XX codes come out as one character.
            var bytes = new List<byte>();
            // Soft line breaks in both CRLF and bare LF form are removed before decoding, so the
            // lines they split are joined. For example, "ab=\r\ncd" becomes "abcd".
            text = text.Replace("=\r\n", "").Replace("=\n", "");
            // An "=" followed by two hex digits adds one byte, and i skips those two digits. Every
            // other character is re-encoded as UTF-8, so non-ASCII text already in the string
            // survives the round trip. For example, "caf=C3=A9" yields the bytes 63 61 66 C3 A9,
            // which decode to "café".
            for (int i = 0; i < text.Length; i++)
                if (text[i] == '=' && i + 2 < text.Length && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2])) { bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16)); i += 2; }
                else bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(text[i].ToString()));
            // The collected bytes are decoded as UTF-8.
            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
