/*
 * Turns an XML note export, given as lines of text, into a flat list of key/value/type entries
 * plus base64-decoded attachments, and offers helpers that work on such data. ParseDxl walks the
 * root note element, choosing a branch by element name and by the value of an element's first
 * attribute, and builds each entry through GetNode and rich-text HTML through walkTreenode. Both
 * helpers create a new MessageTextHelper for every call. BuildMessageBodies takes a list of the
 * same entry type and reads MIME-style Content-Type and charset lines out of matching values to
 * produce message bodies. CleanText, NormalizeDate and ToAsciiString are standalone string
 * conversions, and the separator array is the only field the methods read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.Linq;

namespace TextProcessing
{
    partial class TextCleaner
    {
        /// <summary>
        /// Separator for the text branch of ParseDxl: the CRLF pair is matched as a whole, so a
        /// lone "\r" or "\n" does not split a value.
        /// </summary>
        string[] StringSeperators = new string[] { "\r\n" };

        /// <summary>
        /// ParseDxl passes the element category or the first attribute value as key, the extracted
        /// text as value, and the XML element name as type.
        /// </summary>
        WelraVia.NodeDataValue GetNode(string key, string value, string type) => new TextProcessing.MessageTextHelper().CreateNode(key, value, type);

        /// <summary>
        /// ParseDxl appends this string after its own html/body prefix and keeps the result only
        /// when this call returns something other than whitespace.
        /// </summary>
        string walkTreenode(XmlNode node) => new TextProcessing.MessageTextHelper().RichTextToHtml(node);
        /// <summary>
        /// Loads the joined lines as XML and visits the children of the root note element, adding
        /// entries to one list and attachments to another. The lists are attached to the result
        /// only after the whole walk succeeds. Any exception, such as malformed XML or invalid
        /// base64, makes the method return null, so callers must check for null. The doctype
        /// property stays unset when neither the noteinfo attribute nor the Memo attribute is
        /// found.
        /// </summary>
        public WelraVia.dxlfiledataobject ParseDxl(string[] FileContents)
        {
            List<WelraVia.NodeDataValue> dxltreevalues = new List<WelraVia.NodeDataValue>();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.ValidationType = ValidationType.DTD;
            readerSettings.ProhibitDtd = false;
            XmlSchema schema = new XmlSchema();
            WelraVia.dxlfiledataobject dxlfiledata = new WelraVia.dxlfiledataobject();
            List<WelraVia.NodeDataValue> cd_dxltreevalues = new List<WelraVia.NodeDataValue>();
            List<WelraVia.AttachmentFal> attachmentfalcontineur = new List<WelraVia.AttachmentFal>();



            string strdoctype = "";

            string strFileContents = "";
            StringBuilder stb_filecontents = new StringBuilder();
            // Any line containing "<!doctype", in any case, becomes an empty line instead of being
            // dropped, so the declaration never reaches LoadXml and later lines keep their
            // positions. The whole line is blanked, including any other markup on it.
            foreach (string str in FileContents)
            {
                string str2 = str;
                if (str2.ToLower().Contains("<!doctype"))
                {
                    str2 = "";
                }
                stb_filecontents.AppendLine(str2);
            }
            strFileContents = stb_filecontents.ToString();
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch any external entity or DTD.
            doc.XmlResolver = null;
            try
            {

                //loads the xml file
                doc.LoadXml(strFileContents);

                // Only the document's direct children are visited: the root element plus any
                // declaration, comments or processing instructions. The note branch therefore runs
                // only when note is the root element.
                foreach (System.Xml.XmlNode n in doc.ChildNodes)
                {
                    if (n.Name == "note")
                    {

                        // The value of the root's noteinfo attribute becomes the doctype. XML
                        // allows each attribute name once, so at most one assignment happens here.
                        foreach (System.Xml.XmlAttribute nAt in n.Attributes)
                        {
                            if (nAt.Name == "noteinfo")
                            {
                                strdoctype = nAt.Value;
                                dxlfiledata.doctype = strdoctype;
                            }
                        }
                        if (n.HasChildNodes == true)
                        {
                            // Direct children of the note are dispatched by element name. Deeper
                            // elements are reached only through the branches below.
                            foreach (System.Xml.XmlNode n2 in n.ChildNodes)
                            {

                                switch (n2.Name)
                                {
                                    // Elements named item are handled here and never reach the
                                    // attachment or attribute-driven branches in the default case.
                                    // For each typed child, only its direct run children are
                                    // recorded, with the typed child's name as key and "run" as
                                    // type. For example, <item><text><run>Hi</run></text></item>
                                    // yields key "text", value "Hi" and type "run". Text placed
                                    // directly in <text> without a run is ignored.
                                    case "item":
                                        if (n2.HasChildNodes == true)
                                        {
                                            foreach (System.Xml.XmlNode n3 in n2.ChildNodes)
                                            {

                                                switch (n3.Name)
                                                {
                                                    case "text":
                                                        if (n3.HasChildNodes == true)
                                                        {
                                                            foreach (System.Xml.XmlNode n4 in n3.ChildNodes)
                                                            {
                                                                if ((n4.Name == "run"))
                                                                {
                                                                    dxltreevalues.Add(GetNode("text", n4.InnerText, n4.Name));
                                                                }
                                                            }
                                                        }

                                                        break;
                                                    case "richtext":

                                                        if (n3.HasChildNodes == true)
                                                        {
                                                            foreach (System.Xml.XmlNode n5 in n3.ChildNodes)
                                                            {
                                                                if (n5.Name == "run")
                                                                {
                                                                    dxltreevalues.Add(GetNode("richtext", n5.InnerText, n5.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "textlist":
                                                        if (n3.HasChildNodes == true)
                                                        {
                                                            foreach (System.Xml.XmlNode n6 in n3.ChildNodes)
                                                            {
                                                                if (n6.Name == "run")
                                                                {
                                                                    dxltreevalues.Add(GetNode("textlist", n6.InnerText, n6.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "number":
                                                        if (n3.HasChildNodes == true)
                                                        {
                                                            foreach (System.Xml.XmlNode n7 in n3.ChildNodes)
                                                            {
                                                                if (n7.Name == "run")
                                                                {
                                                                    dxltreevalues.Add(GetNode("number", n7.InnerText, n7.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case "datetime":
                                                        if (n3.HasChildNodes == true)
                                                        {
                                                            foreach (System.Xml.XmlNode n8 in n3.ChildNodes)
                                                            {
                                                                if (n8.Name == "run")
                                                                {
                                                                    dxltreevalues.Add(GetNode("datetime", n8.InnerText, n8.Name));
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    // For a richtext element directly under the note, only its
                                    // name children are recorded, each with key and type "name"
                                    // and its inner text as value.
                                    case "richtext":

                                        if (n2.HasChildNodes == true)
                                        {
                                            foreach (System.Xml.XmlNode nameNode in n2.ChildNodes)
                                            {
                                                if (nameNode.Name == "name")
                                                {
                                                    dxltreevalues.Add(GetNode("name", nameNode.InnerText, nameNode.Name));
                                                }
                                            }
                                        }
                                        break;
                                    default:
                                        {
                                            // The first attribute in document order decides the
                                            // branch, whatever its name. A value of exactly
                                            // "Attachment" selects attachment extraction, and any
                                            // other value selects the general extraction below.
                                            if (n2.Attributes.Count > 0)
                                            {
                                                if (n2.Attributes[0].Value == "Attachment")
                                                {

                                                    //find the attachment file name
                                                    if (n2.HasChildNodes == true)
                                                    {
                                                        // Attachments are found along the path
                                                        // resourceentry, then resource (which must have
                                                        // children), then data. Other children at each level
                                                        // are skipped.
                                                        foreach (System.Xml.XmlNode n3 in n2.ChildNodes)
                                                        {
                                                            if (n3.Name == "resourceentry")
                                                            {

                                                                if (n3.HasChildNodes == true)
                                                                {
                                                                    foreach (System.Xml.XmlNode attach_node in n3.ChildNodes)
                                                                    {
                                                                        if (attach_node.Name == "resource" && attach_node.HasChildNodes == true)
                                                                        {
                                                                            // The file name comes from the resource's name
                                                                            // attribute and stays empty when that attribute is
                                                                            // absent.
                                                                            string strfilename = "";
                                                                            foreach (System.Xml.XmlAttribute attach_resourceNodeAt in attach_node.Attributes)
                                                                            {
                                                                                if (attach_resourceNodeAt.Name == "name")
                                                                                {
                                                                                    strfilename = attach_resourceNodeAt.Value;
                                                                                }
                                                                            }
                                                                            foreach (System.Xml.XmlNode aNode in attach_node.ChildNodes)
                                                                            {
                                                                                if (aNode.Name == "data")
                                                                                {
                                                                                    WelraVia.NodeDataValue dxldatavalue = new WelraVia.NodeDataValue();
                                                                                    string strdatatemp = aNode.InnerText;
                                                                                    // Line breaks inside the base64 text are removed
                                                                                    // before decoding. Content that is still invalid
                                                                                    // makes FromBase64String throw, which sends the
                                                                                    // whole parse to the catch and returns null.
                                                                                    strdatatemp = strdatatemp.Replace("\r", "");
                                                                                    strdatatemp = strdatatemp.Replace("\n", "");
                                                                                    byte[] data = Convert.FromBase64String(strdatatemp);
                                                                                    dxldatavalue.Value = strdatatemp;
                                                                                    // Each data child yields one attachment carrying the
                                                                                    // resource's file name, so several data children
                                                                                    // under one resource give several attachments with
                                                                                    // the same name.
                                                                                    WelraVia.AttachmentFal NEW_attachment = new WelraVia.AttachmentFal();
                                                                                    NEW_attachment.filename = strfilename;
                                                                                    NEW_attachment.filedata = data;
                                                                                    attachmentfalcontineur.Add(NEW_attachment);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else //grab all sorts of data from the dxl nodes
                                                {
                                                    // Text, run, datetime and richtext children each
                                                    // become one entry. The key is the parent's first
                                                    // attribute value, or empty when the parent has no
                                                    // attributes, and the type is the child's element
                                                    // name.
                                                    if (n2.HasChildNodes == true)
                                                    {
                                                        foreach (System.Xml.XmlNode itemchildnode in n2.ChildNodes)
                                                        {
                                                            if (itemchildnode.Name == "text")
                                                            {
                                                                string valueString = "";
                                                                string nodeType = "";

                                                                //get the value
                                                                valueString = itemchildnode.InnerText;

                                                                // Text values go through the single-argument
                                                                // CleanText overload first, then through the
                                                                // trimming steps that follow.
                                                                valueString = CleanText(valueString);
                                                                // Spliter is a space followed by a carriage return.
                                                                // Every such pair is removed before the value is
                                                                // split.
                                                                String Spliter = " " + ((char)0x0D);

                                                                string strvaluestring = valueString.Replace(Spliter, "");

                                                                // Only the first non-empty CRLF-separated piece is
                                                                // kept. For example, "a \rb\r\nc" loses " \r" to
                                                                // become "ab\r\nc", and the stored value is "ab". A
                                                                // value with nothing left becomes an empty string.
                                                                string[] strsplit = strvaluestring.Split(StringSeperators, StringSplitOptions.RemoveEmptyEntries);
                                                                valueString = strsplit.Length > 0 ? strsplit[0] : "";

                                                                //get the nodetype
                                                                if (n2.Attributes.Count > 0)
                                                                {
                                                                    nodeType = n2.Attributes[0].Value;
                                                                }
                                                                dxltreevalues.Add(GetNode(nodeType, valueString, itemchildnode.Name));




                                                            }
                                                            else if (itemchildnode.Name == "run")
                                                            {
                                                                // Run text is stored raw, without the cleaning
                                                                // applied to text children.
                                                                string valueString = "";
                                                                string nodeType = "";


                                                                //get the value
                                                                valueString = itemchildnode.InnerText;

                                                                //get the datatype
                                                                if (n2.Attributes.Count > 0)
                                                                {
                                                                    nodeType = n2.Attributes[0].Value;
                                                                }
                                                                dxltreevalues.Add(GetNode(nodeType, valueString, itemchildnode.Name));

                                                            }

                                                            else if (itemchildnode.Name == "datetime")
                                                            {
                                                                // Datetime text is stored exactly as found;
                                                                // NormalizeDate is not applied here.
                                                                string valueString = "";
                                                                string nodeType = "";
                                                                //get the value
                                                                valueString = itemchildnode.InnerText;
                                                                //get the datatype
                                                                if (n2.Attributes.Count > 0)
                                                                {
                                                                    nodeType = n2.Attributes[0].Value;
                                                                }
                                                                dxltreevalues.Add(GetNode(nodeType, valueString, itemchildnode.Name));


                                                            }

                                                            else if (itemchildnode.Name == "richtext")
                                                            {
                                                                string valueString = "";
                                                                string nodeType = "";

                                                                //grab the rich text as string
                                                                valueString = itemchildnode.InnerXml;
                                                                //get the datatype
                                                                if (n2.Attributes.Count > 0)
                                                                {
                                                                    nodeType = n2.Attributes[0].Value;
                                                                }

                                                                string strbody = "<html xmlns:rt=\"http://www.ibm.com/namespaces/da/notes/richtext\"><body>";
                                                                strbody += walkTreenode(itemchildnode);
                                                                // Removing the prefix leaves only what walkTreenode
                                                                // produced. If that is empty or whitespace, the raw
                                                                // inner XML is stored instead of an HTML shell with
                                                                // no content.
                                                                if (strbody.Replace("<html xmlns:rt=\"http://www.ibm.com/namespaces/da/notes/richtext\"><body>", "").Trim() != "")
                                                                {
                                                                    dxltreevalues.Add(GetNode(nodeType, strbody, itemchildnode.Name));
                                                                }
                                                                else
                                                                {
                                                                    dxltreevalues.Add(GetNode(nodeType, valueString, itemchildnode.Name));
                                                                }
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }

                                        break;
                                }
                            }
                        }
                    }
                    else if (n.Name == "noteinfo")
                    {
                        // At the document level, any attribute whose value is exactly "Memo" sets
                        // the doctype to "Memo". Other values are ignored, and attribute names do
                        // not matter here.
                        foreach (System.Xml.XmlAttribute nAt in n.Attributes)
                        {
                            if (nAt.Value == "Memo")
                            {
                                strdoctype = nAt.Value;
                                dxlfiledata.doctype = strdoctype;
                            }
                        }
                    }

                }

                dxlfiledata.dxldata = dxltreevalues;
                dxlfiledata.Attachments = attachmentfalcontineur;
            }
            catch
            {
                // Any failure discards the partial lists and yields null rather than a half-filled
                // object.
                return null;
            }
            return dxlfiledata;
        }



        /// <summary>
        /// Removes every carriage return and line feed first, then every occurrence of
        /// valuetoremove, then trims the ends. Because line breaks go first, a valuetoremove that
        /// contains a line break can never match. For example, "  a\r\nbXb " with "X" becomes "
        /// abXb ", then "  abb ", then "abb". An empty valuetoremove makes String.Replace throw
        /// ArgumentException, and a null one throws ArgumentNullException.
        /// </summary>
        public string CleanText(string strvalue, string valuetoremove)
        {
            strvalue = strvalue.Replace("\r", "");
            strvalue = strvalue.Replace("\n", "");

            strvalue = strvalue.Replace(valuetoremove, "");

            strvalue = strvalue.Trim();
            return strvalue;
        }


        /// <summary>
        /// Produces at most one body per qualifying entry, in input order. Richtext entries are
        /// taken as they are, while other entries are read line by line for Content-Type and
        /// charset headers. The lines from the first Content-Type header onward make up the body
        /// text.
        /// </summary>
        public List<WelraVia.messageBody> BuildMessageBodies(List<WelraVia.NodeDataValue> cd_dxltreevalues, string msgbodytofind)
        {
            List<WelraVia.messageBody> ListOf_messagebodies = new List<WelraVia.messageBody>();
            foreach (WelraVia.NodeDataValue dxltreevalue in cd_dxltreevalues)
            {
                string strDataKey = dxltreevalue.Key.ToLower();
                string strdataValue = dxltreevalue.Value;
                // Each value goes through the single-argument CleanText overload before any key
                // test is made.
                strdataValue = CleanText(strdataValue);
                // The key test is a case-insensitive substring match, but msgbodytofind must also
                // be exactly "body" in lower case. Any other argument makes the method return an
                // empty list. For example, a key of "Body" lowers to "body" and matches.
                if (strDataKey.Contains(msgbodytofind.ToLower()) && msgbodytofind == "body")
                {
                    // Richtext entries skip the header parsing below and use the cleaned value
                    // unchanged, with an empty encoding.
                    if (dxltreevalue.type == "richtext")
                    {
                        if (string.IsNullOrEmpty(dxltreevalue.Value) == false && strDataKey == "richtext1")
                        {

                            WelraVia.messageBody NEW_Message = new WelraVia.messageBody
                            {
                                messagetype = "richtext",
                                encoding = "",
                                MessageBody = strdataValue
                            };
                            ListOf_messagebodies.Add(NEW_Message);
                        }
                    }
                    else
                    {
                        strdataValue = CleanText(strdataValue);
                        String[] strSeparator = new string[] { "\n" };
                        // The value is split on line feeds only, and empty lines are dropped.
                        String[] BodyContents = strdataValue.Split(strSeparator, StringSplitOptions.RemoveEmptyEntries);

                        StringBuilder sb_body = new StringBuilder();

                        // Encoding, type and the found flag are reset for each entry, so headers
                        // from one entry never affect another.
                        bool foundmessageType = false;
                        String strencoding = "";
                        String strmessageType = "";

                        foreach (String BodyContent in BodyContents)
                        {
                            String CurrentLine = BodyContent;
                            if (CurrentLine.ToLower().Contains("charset="))
                            {
                                // Lines were split on "\n" only, so a line may still end in "\r".
                                // The value ends before a ";" (further parameters) or that "\r",
                                // which lets this first pattern succeed. A line with neither falls
                                // through to the quoted-value pattern below.
                                Regex embeddedmarkerparser = new Regex("charset=[^;\\r\\n]*(?=[;\\r\\n$])");
                                Match m = embeddedmarkerparser.Match(CurrentLine.ToLower());
                                if (m.Success == false)
                                {
                                    // The fallback needs a double quote after charset= and matches
                                    // greedily up to the last quote on the line. For example,
                                    // charset="utf-8" yields "utf-8" once the quotes are stripped.
                                    // The NewLine added here stays on CurrentLine, so if this line
                                    // is collected into the body it is followed by two line
                                    // breaks.
                                    embeddedmarkerparser = new Regex("charset=.*[\"]");
                                    CurrentLine = CurrentLine + System.Environment.NewLine;
                                    m = embeddedmarkerparser.Match(CurrentLine.ToLower());
                                }
                                if (m.Success == true)
                                {
                                    String strResult = m.Value;

                                    // Worked example: "charset=utf-8; format=flowed\r" matches
                                    // "charset=utf-8", which becomes "utf-8". Unquoted
                                    // "charset=utf-8" with no ";" or trailing "\r" matches neither
                                    // pattern and leaves the encoding unchanged. A later charset
                                    // line overwrites an earlier one, so the last match wins.
                                    strResult = strResult.Replace("charset=", "");
                                    if (!string.IsNullOrEmpty(strResult))
                                    {
                                        // Quotes are stripped and the result is trimmed, so quoted
                                        // and unquoted values end up in the same form.
                                        strResult = strResult.Replace("\"", "");
                                        strResult = strResult.Trim();
                                        strencoding = strResult;
                                    }
                                }
                            }
                            // Only the first line containing "content-type:" sets the part type;
                            // later Content-Type lines are collected as ordinary body text. The
                            // match runs up to the first ";", so it holds the media type alone.
                            if (foundmessageType == false && CurrentLine.ToLower().Contains("content-type:"))
                            {
                                Regex regex1 = new Regex("content-type:[^;]*");
                                Match match1 = regex1.Match(CurrentLine.ToLower());
                                if (match1.Success == true)
                                {
                                    String strResult = match1.Value;
                                    strResult = strResult.Replace("content-type:", "");
                                    strResult = strResult.Replace("\"", "");
                                    strResult = strResult.Trim();
                                    // Maps the media type to a part type. text/html,
                                    // x-notes/inlineattachment and application/pkcs7-mime map to
                                    // "richtext", text/plain to "text", text/calendar to
                                    // "textlist" and text/directory to "number". Any image/ type
                                    // keeps its own media type, and anything else is "custom". For
                                    // example, "Content-Type: text/html; charset=utf-8" lowers and
                                    // matches "content-type: text/html", which trims to
                                    // "text/html" and then maps to "richtext".
                                    if (strResult == "text/html")
                                    {
                                        strmessageType = "richtext";
                                    }
                                    else if (strResult == "text/plain")
                                    {
                                        strmessageType = "text";
                                    }
                                    else if (strResult == "text/calendar")
                                    {
                                        strmessageType = "textlist";
                                    }
                                    else if (strResult == "text/directory")
                                    {
                                        strmessageType = "number";
                                    }
                                    else if (strResult == "x-notes/inlineattachment")
                                    {
                                        strmessageType = "richtext";
                                    }
                                    else if (strResult == "application/pkcs7-mime")
                                    {
                                        strmessageType = "richtext";
                                    }
                                    else if (strResult.ToLower().Contains("image/"))
                                    {
                                        strmessageType = strResult;
                                    }
                                    else
                                    {
                                        strmessageType = "custom";
                                    }
                                    // The header line is blanked rather than skipped, so it is
                                    // still collected, as an empty line.
                                    CurrentLine = "";
                                }
                                // The pattern [^;]* can match zero characters, so the match
                                // succeeds whenever the line contains the marker, and the flag is
                                // set on the first Content-Type line.
                                foundmessageType = true;
                            }
                            // Lines before the first Content-Type header are never collected. Once
                            // the type is "custom", no lines are collected at all.
                            if (foundmessageType == true && strmessageType != "custom")
                            {
                                sb_body.Append(CurrentLine + System.Environment.NewLine);
                            }
                        }
                        // The blanked header line always adds a NewLine, so any recognized type
                        // produces a body, even when no content lines follow. A custom type
                        // produces none.
                        if (string.IsNullOrEmpty(sb_body.ToString()) == false)
                        {
                            WelraVia.messageBody NEW_Message = new WelraVia.messageBody
                            {
                                messagetype = strmessageType, encoding = strencoding, MessageBody = sb_body.ToString()
                            };
                            ListOf_messagebodies.Add(NEW_Message);
                        }
                    }
                }
            }
            return ListOf_messagebodies;
        }


        /// <summary>
        /// Values that are null, empty or at most six characters long are returned unchanged.
        /// Otherwise it tries a plain parse, then a "GMT" pattern or a full parse with local
        /// conversion. Results are formatted with the current culture's DateTime.ToString, and an
        /// outer failure gives an empty string.
        /// </summary>
        public string NormalizeDate(string strvalue)
        {
            if (!string.IsNullOrEmpty(strvalue) && strvalue.Length > 6)
            {
                DateTime dt = default(DateTime);
                try
                {
                    try
                    {

                        // Splitting on "Z" and "." keeps only the text before the first of them.
                        string[] seperator = new string[] { "Z", "." };

                        // Splitting on "Z" and "." keeps only the text before the first of them,
                        // so the date and time of day stay. Fractional seconds and the UTC marker
                        // are dropped, and the result parses as unspecified local time. The cut
                        // is parsed apart, so the catch below still sees the whole value.
                        string datePart = strvalue.Split(seperator, StringSplitOptions.RemoveEmptyEntries)[0];
                        // Parsing uses the current culture. A failure here, or an empty split
                        // result, moves on to the catch with the original strvalue.
                        dt = DateTime.Parse(datePart);
                        strvalue = dt.ToString();
                    }
                    catch
                    {
                        // This branch handles values shaped like "ddd, dd MMM yyyy HH:mm:ss
                        // GMT+hhmm". The text before " GMT" is kept, and any "+" left in it is
                        // replaced with a space.
                        if ((strvalue.Contains("GMT") && strvalue.Contains("+")))
                        {
                            String regModified = "";
                            if ((strvalue.Contains("GMT")))
                            {
                                regModified = strvalue.Split(new string[] { " GMT" }, StringSplitOptions.None)[0];
                            }
                            if ((regModified.Contains("+")))
                            {
                                regModified = regModified.Replace("+", " ");
                            }
                            try
                            {
                                // A null provider means the current culture's day and month names
                                // must match the text.
                                dt = DateTime.ParseExact(regModified, "ddd, dd MMM yyyy HH':'mm':'ss", null);
                            }
                            catch
                            {
                                if ((regModified.Contains(" ")))
                                {
                                    regModified = (regModified.Split(' ')[0]);
                                    try
                                    {
                                        dt = DateTime.ParseExact(regModified, "ddd, dd MMM yyyy HH':'mm", null);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }


                            // If neither exact parse succeeded, dt is still default(DateTime), so
                            // the string of that default value is returned rather than an empty
                            // string.
                            strvalue = dt.ToString();

                        }
                        else
                        {
                            // Values without both "GMT" and "+" are parsed whole and converted to
                            // local time. A failure here reaches the outer catch, which returns an
                            // empty string.
                            DateTime NotesDate = DateTime.Parse(strvalue);
                            strvalue = (NotesDate.ToLocalTime().ToString());
                        }
                    }
                }
                catch
                {
                    strvalue = "";
                }
            }
            return strvalue;
        }

        /// <summary>
        /// Decodes the UTF-8 bytes and re-encodes them as ASCII, so each character outside ASCII is
        /// replaced with "?". For example, "café" becomes "caf?". A null argument makes GetBytes
        /// throw ArgumentNullException.
        /// </summary>
        public string ToAsciiString(string strvalue)
        {
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            byte[] utf8Bytes = utf8.GetBytes(strvalue);
            byte[] ASCIIBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.ASCII, utf8Bytes);
            System.Text.Encoding ascii = System.Text.Encoding.ASCII;

            return ascii.GetString(ASCIIBytes);
        }
    }
}
