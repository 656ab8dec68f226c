/*
 * Reads a Notes document's Body item as text through a DXL export, and turns a Notes multi-value
 * address item into NSFEmailAddress objects. extactDXLBody copies Body into a scratch document in
 * the shared database, exports it with the shared dxlExporter, parses the lines with TextCleaner
 * and takes the value keyed "Body". returnMailstobjects parses each entry with
 * System.Net.Mail.MailAddress and falls back to cleaned raw text when parsing fails. Errors are
 * swallowed, so callers get an empty string or a partial list instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mail;
using System.Data.SQLite;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms.VisualStyles;
using Aspose.Email;
using Domino;
using System.Net.Mail;
using TextProcessing;

namespace WelraVia
{
    public partial class SaveData : System.Windows.Forms.Form
    {
        /// <summary>
        /// method to extract body from DXL
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            // Stays empty when the exporter or database is null, when any step throws, or when no
            // parsed node has the key "Body".
            string StrBody = "";
            try
            {
                if (dxlExporter != null && database != null)
                {
                    var dxldata = new dxlfiledataobject();
                    string strdxlitemBody = "";
                    // Only Body is copied into this scratch document, so the export holds just
                    // that item rather than the whole note.
                    NotesDocument docDXL = database.CreateDocument();
                    try
                    {
                        docDXL.CopyItem(doc.GetFirstItem("Body"), "Body");
                        strdxlitemBody = dxlExporter.Export(docDXL);
                        // The namespace attribute is stripped from the exported text before
                        // parsing, so element names reach the parser without it.
                        strdxlitemBody = strdxlitemBody.Replace(" xmlns:domino=\"http://www.lotus.com/dxl\"", "");
                        // Splits on '\n' alone, so any '\r' stays at the end of each line handed
                        // to the parser.
                        var lines = strdxlitemBody.Split('\n');
                        TextCleaner objDXLParser = new TextCleaner();
                        dxldata = objDXLParser.ParseDxl(lines);

                        // The true argument forces the removal; a failure here is ignored so the
                        // parsed result is still used.
                        try { docDXL.Remove(true); } catch { }
                        if (dxldata != null && dxldata.dxldata != null)
                        {
                            foreach (NodeDataValue dxlnodedata in dxldata.dxldata)
                            {
                                // The first node keyed "Body" wins; any later ones are ignored.
                                if (dxlnodedata.Key == "Body")
                                {
                                    StrBody = dxlnodedata.Value;
                                    break;
                                }
                            }
                        }


                    }
                    catch
                    {
                    }

                }
            }
            catch
            {
            }
            return StrBody;
        }
        private List<NSFEmailAddress> returnMailstobjects(object vntemailarray)
        {
            var lstemailArray = new List<NSFEmailAddress>();
            string strDisplayaddress = "";
            // Null input returns null, while a value that is not an object array makes the cast
            // throw and returns an empty list.
            if (vntemailarray == null)
            {
                return null;
            }
            try
            {
                object[] values = (object[])vntemailarray;

                if (values.Count() > 0)
                {
                    foreach (object value in values)
                    {
                        // A null element would throw here, and the outer catch then returns only
                        // the entries gathered before it.
                        strDisplayaddress = value.ToString();
                        if (!string.IsNullOrEmpty(strDisplayaddress))
                        {
                            var objEmails = new NSFEmailAddress();
                            objEmails.DisplayString = strDisplayaddress;
                            try
                            {
                                // Only entries containing a double quote are cleaned before
                                // parsing.
                                if (strDisplayaddress.ToLower().Contains("\""))
                                {
                                    if (useDottedAddresses)
                                    {
                                        strDisplayaddress = checkEmailValidityConvertToDot(strDisplayaddress);
                                    }
                                    strDisplayaddress = strDisplayaddress.Replace("\"", "");

                                    strDisplayaddress = strDisplayaddress.Replace("O=RENROVAN", "");
                                    strDisplayaddress = strDisplayaddress.Replace("EX:", "/");

                                    strDisplayaddress = strDisplayaddress.Replace("EXCH:", "/");
                                    if (strDisplayaddress.Contains("/"))
                                    {
                                        strDisplayaddress = strDisplayaddress.Split('/')[0];
                                    }
                                }
                                // Accepts either "Name <address>" or a bare address and throws on
                                // anything else, which sends the entry to the fallback below.
                                System.Net.Mail.MailAddress objmail = new System.Net.Mail.MailAddress(strDisplayaddress);
                                objEmails.Address = objmail.Address;
                                objEmails.Name = objmail.DisplayName;
                                // A bare address has an empty DisplayName, so the address doubles
                                // as the name.
                                if (string.IsNullOrEmpty(objmail.DisplayName))
                                {
                                    objEmails.Name = objmail.Address;
                                }
                            }
                            catch
                            {
                                // The same cleaning is repeated here because unquoted entries
                                // reach this point uncleaned; for example, CN=Jo Doe/O=Acme fails
                                // to parse and is cut to CN=Jo Doe.
                                if (!string.IsNullOrEmpty(strDisplayaddress))
                                {
                                    strDisplayaddress = strDisplayaddress.Replace("\"", "");

                                    strDisplayaddress = strDisplayaddress.Replace("O=RENROVAN", "");
                                    strDisplayaddress = strDisplayaddress.Replace("EX:", "/");
                                    strDisplayaddress = strDisplayaddress.Replace("EXCH:", "/");
                                }
                                if (strDisplayaddress.Contains("/"))
                                {
                                    strDisplayaddress = strDisplayaddress.Split('/')[0];
                                }
                                // Address stays unset in this path, and the cleaned text replaces
                                // the raw DisplayString only when both Address and Name are empty.
                                if (string.IsNullOrEmpty(objEmails.Address) && string.IsNullOrEmpty(objEmails.Name))
                                {
                                    objEmails.Name = strDisplayaddress;
                                    objEmails.DisplayString = strDisplayaddress;
                                }
                            }

                            // Every non-empty entry is added, whether or not it parsed as a mail
                            // address.
                            lstemailArray.Add(objEmails);
                        }
                    }
                }

            }
            catch
            {

            }



            return lstemailArray;
        }

        /// <summary>
        /// Blanks inside the angle-bracketed address become dots, so "J S" &lt;John Smith@x.org&gt; gives
        /// "J S" &lt;John.Smith@x.org&gt;; text without such an address is returned as it is.
        /// </summary>
        private string checkEmailValidityConvertToDot(string address)
        {
            // The search for '>' starts at '<' so that an earlier '>' is not matched; Math.Max
            // keeps the start index valid when '<' is absent.
            int start = address.IndexOf('<'), end = address.IndexOf('>', Math.Max(start, 0));
            if (start < 0 || end < 0)
                return address;
            // The middle part runs from '<' up to but not including '>', so only blanks inside the
            // brackets change.
            return address.Substring(0, start) + address.Substring(start, end - start).Replace(' ', '.') + address.Substring(end);
        }
    }
}
