/*
 * Loads the selected folder into the message list on a background thread. LoadFolder_DoWork
 * disables the tree and shows the loading panel, calls Prepare_Details, then restores the controls
 * and raises OnFolderLoadEnded. Every control change goes through Invoke when the caller is off
 * the GUI thread. Prepare_Details maps the folder name to a loader. load_mail and Load_teamDoc
 * walk the entries of the named view in db, extract attached files under TempPath and build one
 * clsMessageHeader per document. Each header is appended to objfileList and added to itemList
 * while progressBar advances, and both loaders share the currentMessageHeader field with the rest
 * of the form.
 */
using Domino;
using MRG.Controls.UI;
using Paravit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Exception = System.Exception;

namespace WelraVia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Written as a BackgroundWorker DoWork handler, so the UI work forms a setup block and a
        /// restore block around the blocking Prepare_Details call. Invoke runs each delegate
        /// synchronously on the GUI thread, so the loading panel is already showing before loading
        /// starts.
        /// </summary>
        private void LoadFolder_DoWork(object sender, DoWorkEventArgs e)
        {
            if (MessageTree.InvokeRequired)
            {
                MessageTree.Invoke((MethodInvoker)delegate
                {
                    // this runs on the GUI thread
                    MessageTree.Enabled = false;
                    statusLabel.Visible = true;
                    loadingPanel.Visible = true;
                    loadingCircle.Active = true;
                    loadingLabel.Text = "Loading";
                });
            }
            else
            {
                MessageTree.Enabled = false;
                loadingPanel.Visible = true;
                loadingCircle.Active = true;
                loadingLabel.Text = "Loading";
            }

            // Blocks this thread for the whole load. The loaders post each row to the GUI thread
            // themselves. Prepare_Details catches any exception and shows it, so the restore block
            // below still runs after a failed load.
            Prepare_Details(currentFolder);
            // Cross thread
            if (MessageTree.InvokeRequired)
            {
                // Undoes the setup: re-enables the tree, hides the panel and loadingPanelButton,
                // resets loadingLabel and clears the status text. Only then does it call
                // OnFolderLoadEnded, so that callback runs on the GUI thread with the controls
                // already restored.
                MessageTree.Invoke((MethodInvoker)delegate
                {
                    // this runs on the GUI thread
                    MessageTree.Enabled = true;
                    loadingPanel.Visible = false;
                    loadingCircle.Active = false;
                    loadingPanelButton.Visible = false;
                    loadingLabel.Text = "Loading";
                    statusLabel.Text = "";
                    loadingPanelButton.Visible = false;
                    OnFolderLoadEnded();
                });
            }
            else
            {
                // Same restore sequence for a caller already on the GUI thread, again ending with
                // OnFolderLoadEnded.
                MessageTree.Enabled = true;
                loadingPanel.Visible = false;
                loadingCircle.Active = false;
                loadingPanelButton.Visible = false;
                loadingLabel.Text = "Loading";
                statusLabel.Text = "";
                loadingPanelButton.Visible = false;
                OnFolderLoadEnded();
            }

        }
        /// <summary>
        /// Picks a loader by substring of the folder name, and the first match wins. "admin" is
        /// tested before "mail", so a name such as "adminmail" is loaded as meetings. "names" must
        /// match exactly. Anything unmatched falls through to FormLoader. A null folder does
        /// nothing.
        /// </summary>
        private void Prepare_Details(FolderList folder)
        {
            try
            {
                // A null folder returns before currentViewName is touched, so the previous view
                // name stays in place.
                if (folder==null)
                {
                    return;
                }

                // currentViewName is a form field set before dispatch, so it holds the chosen
                // folder name even if the loader then fails.
                currentViewName = folder.foldername;
                // Contacts is tested first and wins over every later test. IndexOf(string) is
                // case-sensitive, so a name such as "mycontacts" does not match here and,
                // containing none of the later substrings, reaches FormLoader.
                if (currentViewName.IndexOf("Contacts") != -1)
                {
                    ImportContacts(currentViewName);
                    return;
                }
                if (currentViewName.IndexOf("admin") != -1)
                {
                    load_mail(currentViewName);
                    return;
                }
                if (currentViewName.IndexOf("mail") != -1)
                {
                    load_mail(currentViewName);
                    return;
                }
                // Exact comparison: "names" is loaded as mail, but "names2" is not caught here and
                // falls through to FormLoader.
                if (currentViewName == "names")
                {
                    load_mail(currentViewName);
                    return;
                }
                // team_de and diar views go to the DOCUMENT loader, which replaces objfileList
                // instead of appending to it.
                if (currentViewName.IndexOf("team_de") != -1)
                {
                    Load_teamDoc(currentViewName);
                    return;
                }
                if (currentViewName.IndexOf("diar") != -1)
                {
                    Load_teamDoc(currentViewName);
                    return;
                }  
                FormLoader(currentViewName);
            }
            catch (Exception exception1)
            {
                // Exceptions that reach this catch end here with a message box titled pd.pd_title,
                // for example a null foldername throwing at the first IndexOf. The method then
                // returns normally, so DoWork still restores the controls.
                MessageBox.Show(exception1.Message, pd.pd_title);
            }
        }
        /// <summary>
        /// Returns the path to extract an attachment to, or null to skip it. Only the last
        /// component of fileName is kept, so a stored name like "dir\a.txt" becomes "a.txt"
        /// directly in folder. Names that are empty or made only of dots and spaces, such as "..",
        /// give null.
        /// </summary>
        private static string GetAttachmentPath(string folder, string fileName)
        {
            string name = Path.GetFileName(fileName);
            if (string.IsNullOrEmpty(name) || name.Trim('.', ' ').Length == 0)
            {
                return null;
            }
            // The resolved folder gets exactly one trailing backslash so the prefix test matches
            // only paths inside it. Without it, folder "C:\t\1" would also be a prefix of
            // "C:\t\10\x".
            string fullFolder = Path.GetFullPath(folder).TrimEnd('\\') + "\\";
            string fullPath = Path.GetFullPath(Path.Combine(fullFolder, name));
            // Ordinal, case-insensitive comparison, following Windows path rules. A resolved path
            // outside the folder gives null.
            if (!fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // The result is built from folder as passed, not from the resolved fullFolder, so a
            // relative folder yields a relative path.
            return folder + "\\" + name;
        }
        /// <summary>
        /// Decodes base64 text and reads the bytes as UTF-8. Convert.FromBase64String throws
        /// FormatException for invalid base64, and nothing here catches it.
        /// </summary>
        private string ConvertFromBase64(string base64)
        {
            byte[] data = Convert.FromBase64String(base64);
            return Encoding.UTF8.GetString(data);
        }
        /// <summary>
        /// Appends one MAIL row per view entry to objfileList and the grid. Unlike Load_teamDoc, it
        /// does not clear the list first, so repeated loads accumulate rows.
        /// </summary>
        private void load_mail(string DOM_VIEWNAME)
        {
            try
            {
                // With no open database the method returns without adding rows or touching the
                // progress bar.
                if ((db!=null)) 
                {
                    NotesView view = db.GetView(DOM_VIEWNAME);
                    view.EntryCount.ToString();
                    // AllEntries covers the whole view, and its Count sets both the loop bound and
                    // the progress bar maximum.
                    NotesViewEntryCollection viewEntryCollection = view.AllEntries;
                    viewEntryCollection.Count.ToString();
                    // These locals are reused across entries. Only body is cleared per entry, and
                    // the others are overwritten on every pass by the reads below.
                    string body="",
                           sentto="",
                           subject="",
                           htmlbody="",
                           fromname="",
                           sentDate="",
                           startdate="",
                           enddate="",
                           
                           startdate_timezone="",
                           enddate_timezone="";
                    int no=0;
                    List<AttachmentList> attachments = new List<AttachmentList>();
                    // The progress bar maximum and loadingPanelButton are set up only for views
                    // with more than 100 entries. For example, 250 entries gives Maximum 250 and
                    // shows the button.
                    if (MessageTree.InvokeRequired)
                    {
                        MessageTree.Invoke((MethodInvoker)delegate
                        {
                            // this runs on the GUI thread
                            if (viewEntryCollection.Count > 100)
                            {
                                progressBar.Maximum = viewEntryCollection.Count;
                                loadingPanelButton.Visible = true;
                            }
                        });
                    }
                    else
                    {
                        if (viewEntryCollection.Count > 100)
                        {
                            
                               progressBar.Maximum = viewEntryCollection.Count;
                            
                            loadingPanelButton.Visible = true;
                        }
                    }
                    // One delegate is created and reused. It captures currentMessageHeader and i as
                    // variables, not values, and Invoke is synchronous, so each call sees the
                    // current entry before i++ runs.
                    MethodInvoker methodInvoker = null;
                    // Positions in the entry collection start at 1, so i runs from 1 to Count
                    // inclusive. It also serves as the progress value and as the attachment folder
                    // number.
                    int i = 1;
                    while (i <= viewEntryCollection.Count)
                    {
                        body = "";
                        NotesViewEntry viewEntry = viewEntryCollection.GetNthEntry(i);
                        NotesDocument document = viewEntry.Document;
                        fromname = CStr(document.GetItemValue("Fromname"));
                        sentto = CStr(document.GetItemValue("SentTo"));
                        subject = CStr(document.GetItemValue("Subject"));
                        startdate = CStr(document.GetItemValue("StartDate"));
                        enddate = CStr(document.GetItemValue("EndDat"));

                        startdate_timezone = CStr(document.GetItemValue("StartTimeZone"));
                        enddate_timezone = CStr(document.GetItemValue("EndTimeZone"));
                        htmlbody = CStr(document.GetItemValue("Body"));
                        // A fresh list per document, so one entry's attachments never carry over
                        // to the next header.
                        attachments = new List<AttachmentList>();
                        if (document.HasEmbedded)
                        {
                            // Every item is scanned. Each item whose Name equals
                            // StaticStrings.fileItemName names one attachment through its first
                            // value.
                            object[] items = (object[])document.Items;
                            foreach (NotesItem item in items)
                            {
                                if (item.Name.Equals(StaticStrings.fileItemName))
                                {
                                    object[] values = (object[])item.Values;
                                    // body gathers every attachment name followed by "||",
                                    // including names that are skipped below.
                                    body = body + values[0].ToString() + "||";
                                    string fileName = values[0].ToString();

                                    // Each entry extracts into its own folder, TempPath followed
                                    // by its position, so the third entry uses TempPath + "3".
                                    // Positions restart at 1 on every load, so later loads reuse
                                    // the same folders, and CreateDirectory does nothing when a
                                    // folder already exists.
                                    string attachmentFolder = TempPath + i.ToString();
                                    System.IO.Directory.CreateDirectory(attachmentFolder);
                                    string attachmentPath = GetAttachmentPath(attachmentFolder, fileName);
                                    // A rejected name skips only this item. The name is already in
                                    // body, but no AttachmentList is made and nothing is
                                    // extracted.
                                    if (attachmentPath == null)
                                    {
                                        continue;
                                    }
                                    AttachmentList attachment = new AttachmentList();
                                    attachment.fileName = fileName;
                                    attachment.filepath = attachmentPath;
                                    attachments.Add(attachment);
                                    // Extraction happens after the entry is recorded in attachments. If
                                    // it throws, the catch below ends the whole load, not just
                                    // this entry.
                                    document.GetAttachment(values[0].ToString()).ExtractFile(attachmentPath);
                                }
                            }
                        }
                        no++;
                        // Replaces the form-level header with a new object for every entry.
                        // objfileList and itemList keep references to the earlier objects.
                        currentMessageHeader = new clsMessageHeader();
                        currentMessageHeader.no = no;
                        currentMessageHeader.szFrom = fromname;
                        currentMessageHeader.locations = sentto;
                        currentMessageHeader.szSubject = subject;
                        currentMessageHeader.htmlbody = htmlbody;
                        currentMessageHeader.szDate = sentDate;
                        currentMessageHeader.startdate = startdate;
                        currentMessageHeader.enddate = enddate;

                        currentMessageHeader.szTYPE = "MAIL";

                        // Only attachments that passed GetAttachmentPath count here. With none,
                        // List_Attachment is left unset.
                        if (attachments.Count > 0)
                        {
                            currentMessageHeader.szATTSTAT = "Has Attachments";
                            currentMessageHeader.List_Attachment = attachments;
                        }
                        else
                        {
                            currentMessageHeader.szATTSTAT = "No Attachments";
                        }

                        currentMessageHeader.startdate_timezone = startdate_timezone;
                        currentMessageHeader.enddate_timezone = enddate_timezone;

                        // The row goes into objfileList on this thread before it is shown in
                        // itemList.
                        objfileList.Add(currentMessageHeader);

                        // The row and the progress value are set together. Off the GUI thread,
                        // Invoke blocks until both are done, so the loop never runs ahead of the
                        // display.
                        if (this.itemList.InvokeRequired)
                        {
                            this.itemList.Invoke(methodInvoker ?? (methodInvoker = delegate
                            {
                                itemList.AddObject(currentMessageHeader);
                                progressBar.Value = i;
                            }));
                        }
                        else
                        {
                            itemList.AddObject(currentMessageHeader);
                           
                            progressBar.Value = i;
                            
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from GetView, an item read or ExtractFile, ends the whole
                // load. Rows added so far stay in objfileList and itemList.
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads a view as DOCUMENT rows. Unlike load_mail, it starts objfileList afresh, stops
        /// when bl_On_stop is set and reads fields by item name through item.Text.
        /// </summary>
        private void Load_teamDoc(string DOM_VIEWNAME)
        {
            try
            {

                // A list holding rows is replaced with a new empty one, so objfileList ends up
                // with only this view's rows. itemList is not cleared here.
                if ((objfileList.Count > 0))
                {
                    objfileList = new List<clsMessageHeader>();
                }
                if (db!=null)
                {

                    NotesView view = db.GetView(DOM_VIEWNAME);
                    view.EntryCount.ToString();
                    NotesViewEntryCollection viewEntryCollection = view.AllEntries;
                    viewEntryCollection.Count.ToString();

                    string body="",
                           subject="",
                           htmlbody="",
                           fromname="",
                           sentDate="",
                           startdate="",
                           enddate="",
                           
                           startdate_timezone="",
                           enddate_timezone="";
                    // The field variables are declared outside the loop and cleared for each
                    // document, so a document lacking an item shows that field empty.
                    int no = 0;
                    List<AttachmentList> attachments = new List<AttachmentList>();
                    // Same 100-entry threshold for the progress bar and loadingPanelButton as in
                    // load_mail.
                    if (MessageTree.InvokeRequired)
                    {
                        MessageTree.Invoke((MethodInvoker)delegate
                        {
                            // this runs on the GUI thread
                            if (viewEntryCollection.Count > 100)
                            {
                                progressBar.Maximum = viewEntryCollection.Count;
                                loadingPanelButton.Visible = true;
                            }
                        });
                    }
                    else
                    {
                        if (viewEntryCollection.Count > 100)
                        {
                            
                                progressBar.Maximum = viewEntryCollection.Count;
                            
                            loadingPanelButton.Visible = true;
                        }
                    }
                    MethodInvoker methodInvoker = null;
                    int i = 1;
                    while (i <= viewEntryCollection.Count)
                    {
                        // bl_On_stop is checked before each entry. Once it is set, the loop ends
                        // before the next entry and the rows already added are kept.
                        if (bl_On_stop)
                        {
                            break;
                        }
                        body = "";
                        fromname = subject = sentDate = startdate = enddate = startdate_timezone = enddate_timezone = "";
                        NotesViewEntry viewEntry = viewEntryCollection.GetNthEntry(i);
                        NotesDocument document = viewEntry.Document;
                        object Items = document.Items;
                        // Items are matched by exact name. StartDate fills both sentDate and
                        // startdate, so DOCUMENT rows carry that date in szDate.
                        foreach (NotesItem item in (Array)Items)
                        {
                            if (item.Name == "Fromname")
                            {
                                fromname = item.Text;
                            }
                            if (item.Name == "SentTo")
                            {
                                // SentTo is read and discarded, so DOCUMENT headers leave
                                // locations unset.
                                _ = item.Text;
                            }
                            if (item.Name == "Subject")
                            {
                                subject = item.Text;
                            }
                            if (item.Name == "StartDate")
                            {
                                sentDate = item.Text;
                                startdate = sentDate;
                            }
                            if (item.Name == "EndDat")
                            {
                                enddate = item.Text;
                            }
                            if (item.Name == "StartTimeZone")
                            {
                                startdate_timezone = item.Text;
                            }
                            if (item.Name == "EndTimeZone")
                            {
                                enddate_timezone = item.Text;
                            }
                            attachments = new List<AttachmentList>();
                            if ((document.HasEmbedded))
                            {
                                object items1 = document.Items;
                                foreach (NotesItem item1 in (Array)items1)
                                {
                                    if (item1.Name.Equals(StaticStrings.fileItemName))
                                    {
                                        object[] values = (object[])item1.Values;
                                        body = body + values[0].ToString() + "||";
                                        string fileName = values[0].ToString();

                                        // Same per-entry folder scheme as load_mail: TempPath
                                        // followed by position i.
                                        string attachmentFolder = TempPath + i.ToString();
                                        System.IO.Directory.CreateDirectory(attachmentFolder);
                                        string attachmentPath = GetAttachmentPath(attachmentFolder, fileName);
                                        if (attachmentPath == null)
                                        {
                                            continue;
                                        }

                                        AttachmentList attachment = new AttachmentList();
                                        attachment.fileName = fileName;
                                        attachment.filepath = attachmentPath;
                                        attachments.Add(attachment);
                                        document.GetAttachment(values[0].ToString()).ExtractFile(attachmentPath);
                                    }
                                }
                            }
                        }
                        no++;
                        currentMessageHeader = new clsMessageHeader();
                        currentMessageHeader.no = no;
                        currentMessageHeader.szFrom = fromname;
                        currentMessageHeader.szSubject = subject;
                        currentMessageHeader.htmlbody = htmlbody;


                        currentMessageHeader.szDate = sentDate;
                        currentMessageHeader.startdate = startdate;
                        currentMessageHeader.enddate = enddate;

                        // DOCUMENT marks rows from this loader, while load_mail marks its rows
                        // MAIL.
                        currentMessageHeader.szTYPE = "DOCUMENT";
                        if (attachments.Count > 0)
                        {
                            currentMessageHeader.szATTSTAT = "Has Attachments";
                            currentMessageHeader.List_Attachment = attachments;

                        }
                        else
                        {
                            currentMessageHeader.szATTSTAT = "No Attachments";
                        }
                        currentMessageHeader.startdate_timezone = startdate_timezone;
                        currentMessageHeader.enddate_timezone = enddate_timezone;

                        objfileList.Add(currentMessageHeader);
                        // As in load_mail, the row is added to itemList and the progress value is
                        // set together, with Invoke blocking until both are done.
                        if (this.itemList.InvokeRequired)
                        {
                            // Same reused delegate as in load_mail. It relies on the synchronous
                            // Invoke reading currentMessageHeader and i before they change.
                            this.itemList.Invoke(methodInvoker ?? (methodInvoker = delegate
                            {
                                itemList.AddObject(currentMessageHeader);
                                progressBar.Value = i;
                            }));
                        }
                        else
                        {
                            itemList.AddObject(currentMessageHeader);
                            progressBar.Value = i;
                        }
                        i++;
                    }
                }
            }
            catch (System.Exception x)
            {
                // As in load_mail, a failure ends the loop with a message box and keeps the rows
                // added so far.
                MessageBox.Show(x.Message.ToString());
            }

        }
    }
}
