/*
 * Reads mail from a Notes view into message headers and shows them in a list. Each entry's plain
 * and html bodies are gathered from its MIME parts, its address fields are read, and its
 * attachments are extracted into temp folders. Selecting a folder in the tree finds the matching
 * folder among the loaded source files, points the shared session, database and exporter fields at
 * that file, and starts a BackgroundWorker. The folderLoading, folderPending and bl_On_stop flags
 * make a selection made during a load stop that load; OnFolderLoadEnded then replays the
 * selection. Item values pass through CStr, which joins multiple values and rewrites canonical
 * names through fnNsfToSmtpMail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MRG.Controls.UI;
using Aspose.Email.Mapi;
using Aspose.Email.Exchange;
using Aspose.Email;
using System.Resources;
using System.Reflection;
using Paravit;
using Microsoft.Exchange.WebServices.Data;
using Domino;
namespace WelraVia {
    public partial class Form1 : System.Windows.Forms.Form {
        #region "Form Loader"
        /// <summary>
        /// Builds one clsMessageHeader for each entry of the named view, adding it to objfileList
        /// and to itemList. It can run off the window's thread, so every control change goes
        /// through MessageTree.Invoke. It ends early when bl_On_stop is set. Errors inside one
        /// entry are caught so the loop goes on; any other error ends the load and is shown in a
        /// message box.
        /// </summary>
        private void FormLoader(String FormView)
        {
            try
            {
                // Each load starts with an empty header list. The list is replaced rather than
                // cleared, so a reference to the old list keeps its items.
                if (objfileList.Count > 0)
                {
                    objfileList = new List<clsMessageHeader>();
                }
                if (db != null)
                {
                    //현재 폴더(VIEW)와 연결
                    Domino.NotesView view = db.GetView(FormView);
                    // Declared outside the loop so the header code below can read it; it is
                    // replaced for each entry at the attachment step.
                    List<AttachmentList> _lstAttach = new List<AttachmentList>();
                    //뷰로 읽어온 데이터를 컬렉션으로 리턴
                    Domino.NotesViewEntryCollection entryCol = view.AllEntries;

                    // From the BackgroundWorker the progress bar is set through Invoke.
                    if (MessageTree.InvokeRequired)
                    {
                        // The progress bar and the stop button are set up only when the view has
                        // more than 100 entries; with 80 entries both are left as they were.
                        MessageTree.Invoke((MethodInvoker)delegate { if (entryCol.Count > 100) { progressBar.Maximum = entryCol.Count; loadingPanelButton.Visible = true; } });
                    }
                    else
                    {
                        if (entryCol.Count > 100)
                        {
                            progressBar.Maximum = entryCol.Count;//프로그래스바 셋팅
                            loadingPanelButton.Visible = true;
                        }
                    }

                    // Notes view entries are numbered from 1, so the loop runs from GetNthEntry(1)
                    // to Count inclusive. j also numbers the header and names the entry's temp
                    // folder.
                    for (int j = 1; j <= entryCol.Count; j++)
                    {
                        // Checked once per entry, so a stop takes effect before the next entry
                        // starts; headers already added stay in the list.
                        if (bl_On_stop == true)
                        {
                            break;
                        }
                        // These are reset on each pass, so an entry whose body cannot be read gets
                        // empty bodies and not those of the entry before it.
                        string html = "";
                        string Body_ = "";
                        string Display_Body = "";
                        string plainText = "";
                        try
                        {
                            // The body is read from its own lookup of the entry. The header fields
                            // below fetch the entry again, so a failure here does not keep them
                            // from being read.
                            Domino.NotesViewEntry _nve = entryCol.GetNthEntry(j);
                            if (_nve != null)
                            {
                                Domino.NotesDocument doc = _nve.Document;
                                Domino.NotesItem item;

                                item = doc.GetFirstItem("Body");
                                string DisplayBody = "";
                                if (item != null)
                                {
                                    Domino.NotesMIMEEntity mymime = item.GetMIMEEntity();
                                    if (mymime != null)
                                    {
                                        // Only the lowercased top-level type is compared, so any
                                        // multipart body takes the tree walk below and every other
                                        // type takes the single-part branch.
                                        if (mymime.ContentType.ToLower().ToString() == "multipart")
                                        {
                                            Domino.NotesMIMEEntity mimeChild = mymime.GetFirstChildEntity();
                                            Domino.NotesMIMEEntity nextChild;
                                            // Walks the MIME tree depth first: child first, else
                                            // next sibling, else the parent's next sibling. With
                                            // mixed, then alternative (plain, html), then an
                                            // attachment part, the walk goes from html up to
                                            // alternative and on to the attachment part. It climbs
                                            // only one level, so the walk ends when that parent
                                            // has no sibling.
                                            while (mimeChild != null)
                                            {
                                                // The string comparison is exact and case-sensitive
                                                // against "Quoted-printable". Parts whose encoding
                                                // does not match this spelling go to the branch
                                                // below and skip DecodeQuotedPrintable.
                                                if (mimeChild.Encoding.ToString() == "Quoted-printable")//Quoted printable :인코딩 방식 표현 가능
                                                {
                                                    // Plain parts are appended to DisplayBody and html
                                                    // parts to html, so several parts of one kind are
                                                    // joined in walk order. Parts with other subtypes
                                                    // are skipped.
                                                    if (mimeChild.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        Body_ = mimeChild.ContentAsText;

                                                        Body_ = DecodeQuotedPrintable(Body_);
                                                        // Soft line breaks ("=" followed by a newline) are
                                                        // first marked with "&shy". The next line then
                                                        // removes each marker.
                                                        Body_ = Body_.Replace("=" + Environment.NewLine, "&shy");
                                                        Body_ = Body_.Replace("&shy", "");
                                                        DisplayBody += Body_;
                                                    }
                                                    else if (mimeChild.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        Body_ = mimeChild.ContentAsText;
                                                        html += DecodeQuotedPrintable(Body_);
                                                    }
                                                }
                                                else
                                                {
                                                    // Parts with any other encoding are used as
                                                    // ContentAsText returns them, without
                                                    // DecodeQuotedPrintable; plain parts still lose
                                                    // their soft line breaks.
                                                    if (mimeChild.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        Body_ = mimeChild.ContentAsText;
                                                        Body_ = Body_.Replace("=" + Environment.NewLine, "&shy");
                                                        Body_ = Body_.Replace("&shy", "");
                                                        DisplayBody += Body_;
                                                    }
                                                    else if (mimeChild.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        html += mimeChild.ContentAsText;
                                                    }
                                                }

                                                nextChild = mimeChild.GetFirstChildEntity();
                                                if (nextChild == null)
                                                {
                                                    nextChild = mimeChild.GetNextSibling();
                                                    if (nextChild == null)
                                                    {
                                                        nextChild = mimeChild.GetParentEntity();
                                                        if (nextChild != null)
                                                        {
                                                            nextChild = nextChild.GetNextSibling();
                                                        }
                                                    }
                                                }
                                                mimeChild = nextChild;
                                            }//end while
                                        }//감색메시 콘텐츠 멀티타입일 경우
                                        else
                                        {
                                            // A single-part body is split by subtype as in the
                                            // walk. It sits inside its own try, so an unreadable
                                            // part leaves both bodies empty while the entry is
                                            // still listed.
                                            if (mymime.Encoding.ToString() == "Quoted-printable")
                                            {
                                                try
                                                {
                                                    if (mymime.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        Body_ = mymime.ContentAsText;
                                                        Body_ = DecodeQuotedPrintable(Body_);
                                                        Body_ = Body_.Replace("=" + Environment.NewLine, "&shy");
                                                        // As in the multipart branch, the marker is removed.
                                                        Body_ = Body_.Replace("&shy", "");
                                                        DisplayBody += Body_;
                                                    }
                                                    else if (mymime.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        Body_ = mymime.ContentAsText;
                                                        html += DecodeQuotedPrintable(Body_);   //본문 HTML 데이터값
                                                    }
                                                }
                                                catch (System.Exception ex)
                                                {

                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (mymime.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        // Assigned rather than appended; the body has a
                                                        // single entity here, so this keeps the same text
                                                        // that appending would.
                                                        DisplayBody = mymime.ContentAsText;
                                                    }
                                                    else if (mymime.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        html += mymime.ContentAsText;
                                                    }
                                                }
                                                catch (System.Exception ex)
                                                {

                                                }
                                            }


                                            // Falls back to the item's text only when
                                            // ContentAsText gave null; an empty string does not
                                            // trigger it.
                                            if (DisplayBody == null)
                                            {
                                                DisplayBody = item.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //NotesMIMEEntity가 NULL이면 일단 내용을 읽어본다
                                        try
                                        {
                                            // When there is no MIME entity, the item's text is the
                                            // plain body. With extactBodyByDXL set, the html body
                                            // comes from the DXL export.
                                            DisplayBody = item.Text;

                                            if (extactBodyByDXL == true)
                                            {
                                                html = extactDXLBody(doc);
                                            }
                                            else
                                            {

                                                DisplayBody = item.Text;

                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    // The html text becomes the display body and the plain text
                                    // the plain body. Both stay empty when the document has no
                                    // Body item.
                                    Display_Body = html;
                                    plainText = DisplayBody;
                                }
                            }
                            _nve = null;
                        }
                        catch (System.Exception ex)
                        {
                        }


                        //제목
                        Domino.NotesViewEntry nve = entryCol.GetNthEntry(j);
                        // Header fields default to empty strings, so a header is still built when
                        // the entry or its document cannot be read.
                        string subject = "";
                        string from = "";
                        string recipient = "";
                        string cc = "";
                        string bcc = "";
                        string Date = "";
                        string FilePath = "";
                        if (nve != null)
                        {
                            try
                            {
                                Domino.NotesDocument doc = nve.Document;
                                // Each value goes through CStr. Several recipients come back
                                // joined by ";", and canonical names are rewritten into display
                                // addresses.
                                subject = CStr(doc.GetItemValue("Subject"));
                                recipient = CStr(doc.GetItemValue("SendTo"));
                                cc = CStr(doc.GetItemValue("CopyTo"));
                                bcc = CStr(doc.GetItemValue("BlindCopyTo"));
                                from = CStr(doc.GetItemValue("From"));
                                Date = CStr(doc.GetItemValue("PostedDate"));
                                // Trimming From sits in its own try, so a problem here keeps the
                                // fields already read.
                                try
                                {
                                    if (from.Contains(Environment.NewLine))
                                    {
                                        Regex fromRegex = new Regex("");
                                        Match fromMatch = fromRegex.Match(from);
                                        from = fromMatch.Groups[1].ToString();
                                        if (from.Contains(""))
                                        {
                                            string[] fromParts = Regex.Split(from, "");
                                            from = fromParts[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // When PostedDate is empty or missing, memo_outdate is used
                                // instead.
                                if (Date == "" || Date == null)
                                {
                                    Date = CStr(doc.GetItemValue("memo_outdate"));
                                }
                                FilePath = "";
                                // A new list for each entry keeps one message's attachments off
                                // the next header.
                                _lstAttach = new List<AttachmentList>();
                                //첨부파일이 있나 확인
                                if (doc.HasEmbedded)
                                {
                                    // Every item whose name equals StaticStrings.fileItemName
                                    // names an attachment by its first value; a document can hold
                                    // several such items.
                                    Array itemArray = (Array)doc.Items;
                                    foreach (Domino.NotesItem item in itemArray)
                                    {
                                        if (item.Name.Equals(StaticStrings.fileItemName))
                                        {
                                            Array itemValueArray = (Array)item.Values;
                                            FilePath += itemValueArray.GetValue(0).ToString() + ";";

                                            string fileName = itemValueArray.GetValue(0).ToString();
                                            // Each entry gets its own folder, named TempPath
                                            // followed by the entry number; entry 7 uses TempPath
                                            // + "7". Same-named files in different messages
                                            // therefore do not overwrite each other. Two
                                            // same-named files in one message share one path.
                                            string attPath = TempPath + j.ToString();
                                            System.IO.Directory.CreateDirectory(attPath);
                                            // GetFileName keeps only the last segment of the
                                            // stored name, so a stored path does not create
                                            // subfolders.
                                            string tempPath = attPath + @"\" + System.IO.Path.GetFileName(fileName);

                                            //첨부파일 제목,경로를 리스트로 보관
                                            AttachmentList attlist = new AttachmentList();
                                            attlist.fileName = fileName;
                                            attlist.filepath = tempPath;
                                            _lstAttach.Add(attlist);
                                            // The file is extracted after its entry is added to
                                            // the list. If extraction throws, the catch ends this
                                            // document's attachment loop, and the entry stays in
                                            // the list.
                                            doc.GetAttachment(itemValueArray.GetValue(0).ToString()).ExtractFile(tempPath);
                                        }
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                        nve = null;

                        //List header
                        clsMessageHeader mailheader = new clsMessageHeader();
                        // no carries the view position, which also names the entry's temp folder.
                        mailheader.no = j;
                        mailheader.szFrom = from;
                        mailheader.szTo = recipient;
                        mailheader.szCc = cc;
                        mailheader.szBcc = bcc;
                        mailheader.szSubject = subject;
                        mailheader.htmlbody = Display_Body;
                        mailheader.plainbody = plainText;
                        mailheader.szDate = Date;
                        mailheader.szTYPE = "IMAP";
                        // szATTSTAT is the string "true" or "false". List_Attachment is set only
                        // when attachments were found; otherwise it keeps the header's own
                        // default.
                        if (_lstAttach.Count > 0)
                        {
                            mailheader.szATTSTAT = "true";
                            mailheader.List_Attachment = _lstAttach;
                        }
                        else
                        {
                            mailheader.szATTSTAT = "false";
                        }
                        objfileList.Add(mailheader);
                        // Invoke is synchronous, so the worker waits until the row, status text
                        // and progress value are set before reading the next entry. The captured j
                        // therefore still holds this entry's number.
                        if (MessageTree.InvokeRequired)
                        {
                            MessageTree.Invoke((MethodInvoker)delegate {
                                itemList.AddObject(mailheader);
                                statusLabel.Text = "메일 로딩 중...  " + subject;
                                progressBar.Value = j;
                            });
                        }
                        else
                        {

                            itemList.AddObject(mailheader);
                            statusLabel.Text = "메일 로딩 중...  " + subject;
                            progressBar.Value = j;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors not caught for a single entry end the whole load here. On the background
                // thread, the message box is shown from that thread.
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Turns a GetItemValue result into one string. A single value uses ToString. Several
        /// values are joined with ";" and the trailing ";" is cut: {"a","b"} gives "a;b;", then
        /// "a;b". Any value containing "cn=" in any case is rewritten by fnNsfToSmtpMail, and line
        /// breaks are removed. A non-array value throws inside the try, so it returns "". In the
        /// multi-value loop each element is cast to string.
        /// </summary>
        private string CStr(object itemValue)
        {
            string Value = "";
            if (itemValue == null)
            {
                return "";
            }
            try
            {
                itemValue.GetType();
                object[] obj = (object[])itemValue;
                // An empty array leaves Value as "", and the name mapping below is skipped.
                if (obj.Count() != 0)
                {
                    if (obj.Count() == 1)
                    {
                        Value = obj[0].ToString();
                    }
                    else
                    {
                        foreach (string val in obj)
                        {
                            Value += val + ";";
                        }
                        //원래 값 형태로 다시 돌려놓기
                        if (Value.Length > 0)
                        {
                            Value = Value.Substring(0, Value.Length - 1);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(Value))
                {
                    // The check and the mapping take the joined string. With the lookup table
                    // loaded, a value of several names is converted only if the table holds that
                    // exact joined string.
                    if (Value.ToLower().Contains("cn="))
                    {
                        Value = fnNsfToSmtpMail(Value);
                    }

                    Value = Value.Replace(Environment.NewLine, "");
                }

            }
            catch
            {

            }
            return Value;
        }
        /// <summary>
        /// Maps a Notes canonical name to a display address. With the lookup table loaded, only an
        /// exact match of the whole string is converted, into "Name&lt;smtp&gt;" or just "Name";
        /// any other value comes back unchanged. Without the table, each ";"-joined name is cut at
        /// its first "/" and "cn=" is stripped, so "cn=Kim/ou=Sales/o=Org" becomes "Kim".
        /// </summary>
        private string fnNsfToSmtpMail(string nsfAddr)
        {
            string emailAddr = nsfAddr;
            try
            {
                // Whether smtpConnections is null picks the mode. A loaded table, even an empty
                // one, converts only exact matches.
                if (smtpConnections != null)
                {
                    foreach (var oItem in smtpConnections)
                    {
                        if ((oItem.cn_address != null) && (oItem.cn_address == nsfAddr))
                        {
                            // Only the text before the first "/" is kept; "CN=Lee/O=Org" becomes
                            // "CN=Lee", and then "Lee" once the case-insensitive "cn=" is removed.
                            string emailAddrTmp = nsfAddr.Split('/')[0];
                            emailAddrTmp = emailAddrTmp.Replace(Environment.NewLine, "");
                            emailAddrTmp = Regex.Replace(emailAddrTmp, "cn=", "", RegexOptions.IgnoreCase);

                            if (!string.IsNullOrEmpty(oItem.smtp_address))
                            {
                                emailAddr = emailAddrTmp + "<" + oItem.smtp_address + ">";
                            }
                            else
                            {
                                emailAddr = emailAddrTmp;
                            }
                            // The first matching row wins; later rows with the same canonical name
                            // are ignored.
                            break;
                        }
                    }
                }
                else
                {
                    // Each ";"-separated name is cut separately, so "cn=A/o=X;cn=B/o=X" becomes
                    // "A;B".
                    string emailAddrTmp = string.Join(";", nsfAddr.Split(';').Select(a => a.Split('/')[0]));
                    emailAddrTmp = emailAddrTmp.Replace(Environment.NewLine, "");
                    emailAddrTmp = Regex.Replace(emailAddrTmp, "cn=", "", RegexOptions.IgnoreCase);
                    emailAddr = emailAddrTmp;
                }
            }
            catch
            {

            }
            // emailAddr is assigned only at the end of each branch, so on an exception the input
            // comes back unchanged.
            return emailAddr;

        }
        #endregion
        #region 트리뷰 함수
        /// <summary>
        /// Handles a folder selection in the tree. It is also replayed from OnFolderLoadEnded with
        /// a null event argument, which works because the node is read from MessageTree and not
        /// from e.
        /// </summary>
        private void TV_Folder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // While a folder still loads, that load is stopped and this selection is taken
                // again once it has ended, so two loads never share the list and the fields.
                if (folderLoading)
                {
                    bl_On_stop = folderPending = true;
                    return;
                }
                // Cleared here so that a replayed selection, which follows a stopped load, does
                // not stop its own load.
                bl_On_stop = false;
                TreeNode node = MessageTree.SelectedNode;
                currentViewName = "";
                currentFolder = null;
                if (sourceFiles != null)
                {
                    // Source files are searched in order. Session, db, dxlExporter and
                    // objFolderlistInfo are set for each file visited. After the search they
                    // belong to the matching file, or to the last file when none matched.
                    foreach (sourceFileList _sourceFileList in sourceFiles)
                    {
                        if (currentFolder != null)
                        {
                            break;
                        }
                        Session = _sourceFileList.session;
                        db = _sourceFileList.database;
                        dxlExporter = _sourceFileList.exporter;
                        objFolderlistInfo = _sourceFileList.FolderList;
                        if (objFolderlistInfo != null)
                        {
                            foreach (var item in objFolderlistInfo)
                            {
                                // A folder matches when its FullPath equals the node's full tree
                                // path, and the first match wins.
                                if (node.FullPath == item.FullPath)
                                {
                                    currentFolder = item;
                                    currentSourceFileName = _sourceFileList.FileName;
                                    break;
                                }
                            }
                        }
                        if (currentFolder != null)
                        {
                            break;
                        }
                    }
                }

                #region 폴더를 클릭하여 메일리스트 출력하는 경우
                // With no matching folder, the list and the header collections are left as they
                // were. The shared fields set during the search remain changed.
                if (currentFolder != null)
                {
                    itemList.ClearObjects();
                    currentFolderClass = currentFolder.type;
                    currentFolderPath = currentFolder.folderpath;
                    _clsMessageHeader = new List<clsMessageHeader>();
                    objMapiMessage = new List<MapiMessage>();
                    //노츠 폴더에서 제목과 본문 데이터만 읽어온다...
                    folderLoading = true;
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += LoadFolder_DoWork;
                    worker.RunWorkerAsync();
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), pd.pd_title);
            }
        }

        /// <summary>
        /// Runs on the window's thread as a folder load ends, and takes the selection made while
        /// it was loading.
        /// </summary>
        private void OnFolderLoadEnded()
        {
            // The flag is cleared before the replay, so the replayed selection starts a load
            // instead of being marked pending again.
            folderLoading = false;
            if (folderPending)
            {
                folderPending = false;
                TV_Folder_AfterSelect(this, null);
            }
        }

        #endregion


        #region "1. Data 출력 및 전처리 소스"
        /// <summary>
        /// Creates the file, or truncates an existing one, and writes the whole array. It returns
        /// true on success; on any error it returns false and writes the exception to the console.
        /// </summary>
        private bool SaveToDisk(string FullFilePath, byte[] BinaryData)
        {
            try
            {
                FileStream objfilestream = new FileStream(FullFilePath, FileMode.Create, System.IO.FileAccess.Write);

                objfilestream.Write(BinaryData, 0, BinaryData.Length);
                objfilestream.Close();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Is Not Working {0}", ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// A new converter is created on each call, and the converted HTML is returned as the
        /// converter gives it.
        /// </summary>
        private string RtfToHtmlConverter(string oRtf)
        {
            MarkupConverter.MarkupConverter1 oResult = new MarkupConverter.MarkupConverter1();
            return oResult.ConvertRtfToHtml(oRtf);
        }
        #endregion


        #region Treeview

        /// <summary>
        /// Shows the message for the clicked row. With no row selected, nothing happens; the
        /// selected object is cast to clsMessageHeader before it is displayed.
        /// </summary>
        private void ListView_Mail_Click(object sender, EventArgs e)
        {
            object currentObject = itemList.SelectedObject;
            if (currentObject == null)
            {
                return;
            }
            clsMessageHeader header = (clsMessageHeader)currentObject;
            if (header != null)
            {
                DisplayMessage(header);
            }
        }
        #endregion


    }
}
