using System;
using System.IO;
using Aspose.Email.Mapi;

namespace WelraVia
{
    public partial class Form1
    {
        /// <summary>
        /// Fills objMapiMessage with one message per listed row, in row order, so the export
        /// dialog's row positions (SelectedIndices, clsMessageHeader.no - 1) point at its items.
        /// </summary>
        void FillListedMessages()
        {
            objMapiMessage.Clear();
            foreach (clsMessageHeader row in itemList.Objects)
            {
                objMapiMessage.Add(ToMapiMessage(row));
            }
        }

        /// <summary>
        /// A row as a message: its header fields, the html body (else the plain one) as the
        /// preview shows them, and the attachment files extracted when the folder was loaded.
        /// </summary>
        static MapiMessage ToMapiMessage(clsMessageHeader row)
        {
            var message = new MapiMessage { Subject = row.szSubject };
            string name, address;
            SplitAddress(row.szFrom, out name, out address);
            message.SenderName = name;
            message.SenderEmailAddress = address;
            foreach (var (list, type) in new[] { (row.szTo, MapiRecipientType.MAPI_TO), (row.szCc, MapiRecipientType.MAPI_CC), (row.szBcc, MapiRecipientType.MAPI_BCC) })
            {
                foreach (string one in list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    SplitAddress(one, out name, out address);
                    message.Recipients.Add(address, name, type);
                }
            }
            DateTime date;
            if (DateTime.TryParse(row.szDate, out date))
            {
                message.DeliveryTime = message.ClientSubmitTime = date;
            }
            if (row.htmlbody != "")
            {
                message.SetBodyContent(row.htmlbody, BodyContentType.Html);
            }
            else
            {
                message.SetBodyContent(row.plainbody, BodyContentType.PlainText);
            }
            foreach (AttachmentList file in row.List_Attachment)
            {
                if (File.Exists(file.filepath))
                {
                    message.Attachments.Add(Path.GetFileName(file.fileName), File.ReadAllBytes(file.filepath));
                }
            }
            return message;
        }

        /// <summary>"Name &lt;address&gt;" gives both; a bare address gives it as both; a bare name has no address.</summary>
        static void SplitAddress(string text, out string name, out string address)
        {
            text = text.Trim();
            int open = text.IndexOf('<');
            name = open < 0 ? text : text.Substring(0, open).Trim().Trim('"');
            address = open < 0 ? (text.Contains("@") ? text : "") : text.Substring(open + 1).TrimEnd('>', ' ');
        }
    }
}
