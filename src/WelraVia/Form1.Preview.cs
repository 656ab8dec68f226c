/*
 * Drives the converter form's preview pane and its toolbar and menu handlers. DisplayMessage takes
 * the selected message header and clears the attachment list. It then picks a layout from the
 * row's type string, writes an HTML page to one fixed file under TempPath and points the Browser
 * control at that file, so each preview overwrites the page shown before. Field values pass
 * through EncodeText before being spliced into that markup. The save handler opens a modal
 * SaveData dialog filled from the form's own fields, and the other click handlers start URLs held
 * in pd, forward to another handler or close the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Net;
using Strings;
using System.Diagnostics;

namespace WelraVia
{
    /// <summary>
    /// This is the main converter form
    /// </summary>
    ///
    public partial class Form1 : Form
    {
        /// <summary>
        /// Renders one header into the labels, the attachment list and the Browser control. A null
        /// header, or one whose no is zero or below, only gets the attachment list cleared, and the
        /// browser keeps whatever page it last loaded. Every previewing branch ends the same way:
        /// write the temp file, close it, then navigate to it.
        /// </summary>
        private void DisplayMessage(clsMessageHeader m)
        {
            // msghtmldisplay accumulates the calendar and task pages and starts empty, so the
            // first piece appended becomes the start of the page; HtmlBody and PlainBody start
            // empty and are overwritten by the branch that runs.
            int MessageNumber = 0; clsMessageHeader msg;
            string msghtmldisplay = "";
            String HtmlBody = "";
            String PlainBody = "";

            // The thread test uses MessageTree for AttachmentsView as well, because both controls
            // belong to this form and share its UI thread; off that thread the clearing goes
            // through Invoke, which waits until the delegate has run before continuing.
            if (this.MessageTree.InvokeRequired)
                this.MessageTree.Invoke(new MethodInvoker(ClearAttachments));
            else
                this.AttachmentsView.Items.Clear();

            if (m != null)
            {
                MessageNumber = m.no;

                // Rows numbered zero or below are not previewed at all, and msg is only set once
                // this check passes.
                if (MessageNumber > 0)
                {

                    msg = m;

                    // The type string is compared with == against string-table entries, which is
                    // an ordinal, case-sensitive match. The mail test's last clause admits every
                    // type that is none of the four later types, so the else-if branches below are
                    // reached only for those four exact values.
                    string MsgType = msg.szTYPE;

                    // Mail, and any row no other branch previews.
                    if (MsgType == StringTable.Get(45750)
                        || MsgType == StringTable.Get(1846)
                        || (MsgType != StringTable.Get(34966) && MsgType != StringTable.Get(874) && MsgType != StringTable.Get(38270) && MsgType != StringTable.Get(306)))
                    {

                        #region Mail Body

                        // Any exception while listing attachments is swallowed, including a null
                        // List_Attachment failing on Count or an icon lookup throwing; items
                        // already added stay, the remaining ones are skipped, and the preview
                        // carries on with the labels and body.
                        try
                        {
                            if (msg.List_Attachment.Count > 0)
                            {
                                System.Collections.Generic.List<AttachmentList> attachit = msg.List_Attachment;
                                foreach (AttachmentList list in attachit)
                                {
                                   
                                    // When called off the UI thread each item is added through a
                                    // synchronous Invoke, so the loop does not move to the next
                                    // attachment until the current one is in the list.
                                    if (this.MessageTree.InvokeRequired)
                                        this.MessageTree.Invoke((MethodInvoker)delegate {
                                            // The file name becomes the item text, and the value
                                            // AddFileIcon returns for the stored path is passed as
                                            // the second argument, which selects the item's image.
                                            AttachmentsView.Items.Add(list.fileName, iconListManager.AddFileIcon(list.filepath));
                                        });
                                    else
                                        AttachmentsView.Items.Add(list.fileName, iconListManager.AddFileIcon(list.filepath));
                                }
                            }
                        }
                        catch (Exception EmptyListEx)
                        {
                        }

                        // Displaying the header informations 
                        FromLabel.Text = msg.szFrom;
                        SubjectLabel.Text = msg.szSubject;
                        DateLabel.Text = msg.szDate;
                        // Only the mail branch fills the To and Cc labels; the calendar and task
                        // branches leave these two showing the text from an earlier preview.
                        ToLabel.Text = msg.szTo;
                        CcLabel.Text = msg.szCc;
                        // Both bodies are kept so the plain text can stand in when the HTML body
                        // turns out null or empty.
                        HtmlBody = msg.htmlbody;
                        PlainBody = msg.plainbody;

                        #endregion

                        #region HTML Body
                        // displaying the Html file
                        HtmlBody = HtmlBody?.Replace(StringTable.Get(8078), StringTable.Get(7094));
                        // Every branch writes to this same path, so each preview replaces the file
                        // the browser loaded last time.
                        string HtmlFilePath = TempPath + StringTable.Get(45762);

                        // StreamWriter(path) creates the file or truncates an existing one and
                        // writes UTF-8; it must be closed before navigation so the buffered text
                        // is on disk when the browser reads it.
                        StreamWriter SWForBuff = new StreamWriter(HtmlFilePath);

                        // A body that was null before the Replace above stays null and also lands
                        // in the plain-text fallback.
                        if (!string.IsNullOrEmpty(HtmlBody))
                        {
                            // These removals run one after another on the previous result, so
                            // moving one of them, or the single substitution among them, can
                            // change what the later ones match.
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2532), "");

                            HtmlBody = HtmlBody.Replace(StringTable.Get(2542), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2338), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2552), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2562), "");
                            // Unlike its neighbours this step substitutes instead of deleting, and
                            // every removal after it runs on text that already contains the
                            // substitute.
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2572), StringTable.Get(2582));
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2588), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2598), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2608), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2618), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2628), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2638), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2648), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(18278), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2658), "");
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2668), "");
                            // Only occurrences followed directly by Environment.NewLine, CRLF on
                            // Windows, are removed; the same text without that line break is left
                            // in place.
                            HtmlBody = HtmlBody.Replace(StringTable.Get(2348) + Environment.NewLine, "");




                            // The cleaned HTML is written without encoding, so its markup is what
                            // the browser renders.
                            SWForBuff.Write(HtmlBody);
                        }
                        else
                        {
                            // Plain text is encoded first and line breaks are swapped afterwards,
                            // so the inserted separator is not itself escaped; for example "a<b",
                            // CRLF, "c" becomes "a&lt;b", then the separator, then "c".
                            HtmlBody = EncodeText(PlainBody);
                            // Only the full Environment.NewLine sequence is matched here, so a
                            // lone line feed inside the plain text is left as it is.
                            HtmlBody = HtmlBody.Replace(Environment.NewLine, StringTable.Get(45792));
                            SWForBuff.Write(HtmlBody);
                        }
                        
                       
                        // Closing flushes and releases the file before the browser is pointed at
                        // it.
                        SWForBuff.Close();

                        if (System.IO.File.Exists(HtmlFilePath))
                        {
                            // new Uri turns the absolute local path into a file URI, and assigning
                            // Url makes the Browser control load it; the @ on the identifier has
                            // no effect.
                            Browser.Url = new Uri(@HtmlFilePath);
                        }
                        #endregion
                    }
                    else if (MsgType == StringTable.Get(34966))
                    {

                        #region Calendar body

                        // The calendar page is built by plain concatenation: fixed opening text, a
                        // title piece, then one entry per field made of a label, the encoded value
                        // and the same separator the plain-text fallback uses for line breaks.
                        msghtmldisplay = msghtmldisplay + StringTable.Get(45804);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(45914);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(45990) + EncodeText(msg.szFrom) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46020) + EncodeText(msg.szSubject) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46056) + EncodeText(msg.locations) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46094) + EncodeText(msg.startdate) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46136) + EncodeText(msg.enddate) + StringTable.Get(45792);
                        // The HTML body is appended without EncodeText, so its markup renders
                        // instead of being shown as text; a null field that passes through
                        // EncodeText yields null, which string concatenation treats as empty.
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46174) + msg.htmlbody + StringTable.Get(45792);

                        // Attachment errors are swallowed here in the same way as in the mail
                        // branch, leaving the page to be built regardless.
                        try
                        {
                            if (msg.List_Attachment.Count > 0)
                            {
                                System.Collections.Generic.List<AttachmentList> attachit = msg.List_Attachment;
                                foreach (AttachmentList list in attachit)
                                {
                                    AttachmentsView.Items.Add(list.fileName, iconListManager.AddFileIcon(list.filepath));
                                }
                            }
                        }
                        catch (Exception EmptyListEx)
                        {
                        }

                        // From, Subject and Date are refreshed for calendar rows, while the To and
                        // Cc labels keep whatever an earlier preview put there.
                        FromLabel.Text = msg.szFrom;
                        SubjectLabel.Text = msg.szSubject;
                        DateLabel.Text = msg.szDate;
                        HtmlBody = msg.htmlbody;
                        PlainBody = msg.plainbody;
                        // Same temp file as the mail branch, now overwritten with the calendar
                        // page.
                        string path = TempPath + StringTable.Get(45762);

                        StreamWriter SWForBuff = new StreamWriter(path);
                        SWForBuff.Write(msghtmldisplay);                       
                        SWForBuff.Close();

                        if (System.IO.File.Exists(path))
                        {
                            Browser.Url = new Uri(@path);
                        }
                        #endregion
                    }
                    else if (MsgType == StringTable.Get(874))
                    {

                        #region Task body

                        // The task page reuses the calendar page's opening text and its subject
                        // and start labels, but has its own title, from and end labels and carries
                        // no location or body.
                        msghtmldisplay = msghtmldisplay + StringTable.Get(45804);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46228);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46296) + EncodeText(msg.szFrom) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46020) + EncodeText(msg.szSubject) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46094) + EncodeText(msg.startdate) + StringTable.Get(45792);
                        msghtmldisplay = msghtmldisplay + StringTable.Get(46326) + EncodeText(msg.enddate) + StringTable.Get(45792);

                        // As in the other branches, a failure while listing attachments is
                        // swallowed and the task page is still written.
                        try
                        {

                            if (msg.List_Attachment.Count > 0)
                            {
                                System.Collections.Generic.List<AttachmentList> attachit = msg.List_Attachment;
                                foreach (AttachmentList list in attachit)
                                {
                                    AttachmentsView.Items.Add(list.fileName, iconListManager.AddFileIcon(list.filepath));
                                }
                            }
                        }
                        catch (Exception EmptyListEx)
                        {
                        }
                        FromLabel.Text = msg.szFrom;
                        SubjectLabel.Text = msg.szSubject;
                        DateLabel.Text = msg.szDate;
                        HtmlBody = msg.htmlbody;
                        PlainBody = msg.plainbody;
                        // Same shared temp file, replaced with the task page before navigation.
                        string path = TempPath + StringTable.Get(45762);
                        StreamWriter SWForBuff = new StreamWriter(path);
                        SWForBuff.Write(msghtmldisplay);
                        SWForBuff.Close();
                        if (System.IO.File.Exists(path))
                        {
                            Browser.Url = new Uri(@path);
                        }
                        #endregion
                    }
                    else if (MsgType == StringTable.Get(38270) || MsgType == StringTable.Get(306))
                    {

                        #region Contact Preview
                        // The contact page has no opening text or title; it is only the non-empty
                        // fields in this fixed order, each written as label, encoded value and
                        // separator. If every field is empty the file is still written empty and
                        // navigated to. Labels are not touched for contacts.
                        string tmp_body_final = string.Empty;
                        // Each test compares only with the empty string; a null field passes it,
                        // EncodeText returns null and concatenation treats that as empty, so the
                        // label is printed with no value after it.
                        if (msg.ShortName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46364) + EncodeText(msg.ShortName) + StringTable.Get(45792);
                        }
                        if (msg.CompanyName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46406) + EncodeText(msg.CompanyName) + StringTable.Get(45792);
                        }
                        if (msg.JobTitle != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46452) + EncodeText(msg.JobTitle) + StringTable.Get(45792);
                        }
                        if (msg.Department != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46492) + EncodeText(msg.Department) + StringTable.Get(45792);
                        }
                        if (msg.Location != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46056) + EncodeText(msg.Location) + StringTable.Get(45792);
                        }
                        if (msg.Comment != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46534) + EncodeText(msg.Comment) + StringTable.Get(45792);
                        }
                        if (msg.Assistant != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46570) + EncodeText(msg.Assistant) + StringTable.Get(45792);
                        }
                        if (msg.Manager != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46610) + EncodeText(msg.Manager) + StringTable.Get(45792);
                        }
                        if (msg.Spouse != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46646) + EncodeText(msg.Spouse) + StringTable.Get(45792);
                        }
                        if (msg.Children != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46680) + EncodeText(msg.Children) + StringTable.Get(45792);
                        }
                        if (msg.OfficePhoneNumber != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46718) + EncodeText(msg.OfficePhoneNumber) + StringTable.Get(45792);
                        }
                        if (msg.OfficeFAXPhoneNumber != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46778) + EncodeText(msg.OfficeFAXPhoneNumber) + StringTable.Get(45792);
                        }
                        if (msg.CellPhoneNumber != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46846) + EncodeText(msg.CellPhoneNumber) + StringTable.Get(45792);
                        }
                        if (msg.PhoneNumber_6 != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46902) + EncodeText(msg.PhoneNumber_6) + StringTable.Get(45792);
                        }
                        if (msg.PhoneNumber != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46952) + EncodeText(msg.PhoneNumber) + StringTable.Get(45792);
                        }
                        if (msg.HomeFAXPhoneNumber != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(46998) + EncodeText(msg.HomeFAXPhoneNumber) + StringTable.Get(45792);
                        }
                        if (msg.WebSite != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47062) + EncodeText(msg.WebSite) + StringTable.Get(45792);
                        }
                        if (msg.OfficeZIP != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47098) + EncodeText(msg.OfficeZIP) + StringTable.Get(45792);
                        }
                        if (msg.OfficeCountry != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47140) + EncodeText(msg.OfficeCountry) + StringTable.Get(45792);
                        }
                        if (msg.Zip != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47190) + EncodeText(msg.Zip) + StringTable.Get(45792);
                        }
                        if (msg.country != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47190) + EncodeText(msg.country) + StringTable.Get(45792);
                        }
                        if (msg.Birthday != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47218) + EncodeText(msg.Birthday) + StringTable.Get(45792);
                        }
                        if (msg.Form != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47258) + EncodeText(msg.Form) + StringTable.Get(45792);
                        }
                        if (msg.HomeAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47288) + EncodeText(msg.HomeAddress) + StringTable.Get(45792);
                        }
                        if (msg.FullName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47334) + EncodeText(msg.FullName) + StringTable.Get(45792);
                        }
                        if (msg.AreaCodeFromLoc != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47374) + EncodeText(msg.AreaCodeFromLoc) + StringTable.Get(45792);
                        }
                        if (msg.MiscPhone1 != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47432) + EncodeText(msg.MiscPhone1) + StringTable.Get(45792);
                        }
                        if (msg.MiscPhone2 != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47476) + EncodeText(msg.MiscPhone2) + StringTable.Get(45792);
                        }
                        if (msg.MiscPhone3 != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47520) + EncodeText(msg.MiscPhone3) + StringTable.Get(45792);
                        }
                        if (msg.PersPager != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47564) + EncodeText(msg.PersPager) + StringTable.Get(45792);
                        }
                        if (msg.Anniversary != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47606) + EncodeText(msg.Anniversary) + StringTable.Get(45792);
                        }
                        if (msg.AltFullNameSort != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47650) + EncodeText(msg.AltFullNameSort) + StringTable.Get(45792);
                        }
                        if (msg.MailDomain != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47708) + EncodeText(msg.MailDomain) + StringTable.Get(45792);
                        }
                        if (msg.MailSystem != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47752) + EncodeText(msg.MailSystem) + StringTable.Get(45792);
                        }
                        if (msg.NameDisplayPref != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47796) + EncodeText(msg.NameDisplayPref) + StringTable.Get(45792);
                        }
                        if (msg.Title != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47852) + EncodeText(msg.Title) + StringTable.Get(45792);
                        }
                        if (msg.Suffix != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47884) + EncodeText(msg.Suffix) + StringTable.Get(45792);
                        }
                        if (msg.Categories != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47918) + EncodeText(msg.Categories) + StringTable.Get(45792);
                        }
                        if (msg.OfficeStreetAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(47960) + EncodeText(msg.OfficeStreetAddress) + StringTable.Get(45792);
                        }
                        if (msg.OfficeCity != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48024) + EncodeText(msg.OfficeCity) + StringTable.Get(45792);
                        }
                        if (msg.OfficeState != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48068) + EncodeText(msg.OfficeState) + StringTable.Get(45792);
                        }
                        if (msg.StreetAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48114) + EncodeText(msg.StreetAddress) + StringTable.Get(45792);
                        }
                        if (msg.City != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48164) + EncodeText(msg.City) + StringTable.Get(45792);
                        }
                        if (msg.State != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48194) + EncodeText(msg.State) + StringTable.Get(45792);
                        }
                        if (msg.FirstName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48226) + EncodeText(msg.FirstName) + StringTable.Get(45792);
                        }
                        if (msg.MiddleInitial != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48268) + EncodeText(msg.MiddleInitial) + StringTable.Get(45792);
                        }
                        if (msg.LastName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48318) + EncodeText(msg.LastName) + StringTable.Get(45792);
                        }
                        if (msg.MailAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48358) + EncodeText(msg.MailAddress) + StringTable.Get(45792);
                        }
                        if (msg.AltFullName != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48404) + EncodeText(msg.AltFullName) + StringTable.Get(45792);
                        }
                        if (msg.AltFullNameLanguage != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48452) + EncodeText(msg.AltFullNameLanguage) + StringTable.Get(45792);
                        }
                        if (msg.InternetAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48518) + EncodeText(msg.InternetAddress) + StringTable.Get(45792);
                        }
                        if (msg.BusinessAddress != "")
                        {
                            tmp_body_final = tmp_body_final + StringTable.Get(48572) + EncodeText(msg.BusinessAddress) + StringTable.Get(45792);
                        }

                        // Same temp file as every other branch, so the contact page replaces
                        // whatever preview came before.
                        string path = TempPath + StringTable.Get(45762);
                        StreamWriter SWForBuff = new StreamWriter(path);
                        SWForBuff.Write(tmp_body_final);
                        SWForBuff.Close();
                        if (System.IO.File.Exists(path))
                        {
                            Browser.Url = new Uri(@path);
                        }

                        #endregion
                    }
                }
            }
        }


        /// <summary>
        /// Null in gives null out; any other value is turned into text with ToString and
        /// HTML-encoded, so "Tom &amp; Co &lt;x&gt;" becomes "Tom &amp;amp; Co &amp;lt;x&amp;gt;".
        /// </summary>
        private static string EncodeText(object value)
        {
            return value == null ? null : WebUtility.HtmlEncode(value.ToString());
        }

        /// <summary>
        /// Opens the about page.
        /// </summary>        
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelpClicked(object sender, EventArgs e)
        {
            // The URL string held in pd is handed to Process.Start, and how it opens depends on
            // the system's handler for that URL.
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }

        /// <summary>
        ///  Start the conversion process 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowSaveDialog(object sender, EventArgs e)
        {

            // With no nodes in the tree there is nothing to save, so the dialog is not shown and
            // IsSaving is left as it was.
            if (MessageTree.Nodes.Count == 0)
            {
                return;
            }
            // IsSaving is raised before the dialog is built, and this method never lowers it
            // again.
            IsSaving = true;
            SaveData saveDialog = new SaveData();
            // Owner ties the dialog to this form so it stays in front of it while shown.
            saveDialog.Owner = this;

            //Required data to pass to Savedata
            saveDialog.tempPath = TempPath;
            // These assignments have to happen before ShowDialog, which does not return until the
            // dialog has closed.
            saveDialog.SoftwareAs = SoftwareAs;
            saveDialog.SourceOSTPath = szDominoPath;
            saveDialog.extactBodyByDXL = this.extactBodyByDXL;
            saveDialog.sourceFileListData = sourceFiles;
            saveDialog.pd = pd;
            saveDialog.sqldata = sqlData;
            saveDialog.nscnList = smtpConnections;
            // The destination store name is taken from the current source file name.
            saveDialog.DestinationStoreName = currentSourceFileName;

            //Form properties
            saveDialog.StartPosition = FormStartPosition.CenterParent;
            // The handler delegate is created once and cached on the form; each new SaveData
            // instance subscribes that same delegate, so OnSaveDataClosed runs once per dialog
            // that closes.
            if (SaveFormClosedHandler == null)
            {
                SaveFormClosedHandler = new FormClosedEventHandler(OnSaveDataClosed);
            }
            saveDialog.FormClosed += SaveFormClosedHandler;

            // ShowDialog is modal: this form stays blocked and the method returns only after the
            // dialog closes.
            saveDialog.ShowDialog();
        }       

        /// <summary>
        /// Opens the purchage form where user can buy the converter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBuyClicked(object sender, EventArgs e)
        {
            // Starts pd.pd_buyurl through Process.Start, in the same way the about handlers start
            // their URL.
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        /// <summary>
        /// Opens the support form where user can ask for support and help.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSupportClicked(object sender, EventArgs e)
        {
            // Starts pd.pd_support_url through Process.Start, with no check of its value first.
            System.Diagnostics.Process.Start(pd.pd_support_url);
        }       

        /// <summary>
        /// Forwards to the convert handler.
        /// </summary>        
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConvertClicked(object sender, EventArgs e)
        {
            // Passes null sender and event args, so OnOpenClicked runs with no source control or
            // event data.
            OnOpenClicked(null, null);
        }

        /// <summary>
        /// Start the conversion process 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveClicked(object sender, EventArgs e)
        {
            // ShowSaveDialog never reads its arguments, so passing nulls is enough to run it from
            // this button.
            ShowSaveDialog(null, null);
        }

        /// <summary>
        /// Exits the converter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExitClicked(object sender, EventArgs e)
        {
            // Close raises the form's closing events, where a FormClosing handler can still
            // cancel; if this is the form given to Application.Run, closing it ends the message
            // loop.
            Close();
        }

        /// <summary>
        /// Opens the about page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAboutMenuClicked(object sender, EventArgs e)
        {
            // Same action as OnHelpClicked: starts the about URL held in pd.
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }
    }
}
