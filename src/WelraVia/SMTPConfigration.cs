/*
 * Manages a list of CN names paired with SMTP addresses, kept in a SQLite store reached through
 * sqldata and shown in a two-column list view. On load the form reads the stored pairs and starts
 * a background scan. The scan walks every document of each source Notes database, collects values
 * containing "CN=" from four items, and adds any CN not yet listed to both the list and the store.
 * A second background worker imports a CSV that updates the SMTP address of CNs already listed,
 * and clicking a row or pressing Enter on it opens a mapping dialog that makes the same kind of
 * update. Both workers hold workLock and send progress to the UI thread with Invoke; the list can
 * also be written to a CSV through reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Domino;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;

namespace WelraVia
{
    /// <summary>
    /// Callers assign sqldata and sourceFileListData before the form loads: Load reads the store
    /// only when sqldata and its connection are set, and the scan reads the source list.
    /// </summary>
    public class SMTPConfigration : Form
    {
        IContainer components;
        private Paravit.FastObjectListView olv;
        private Paravit.OLVColumn olv_cn;
        private Paravit.OLVColumn olv_smtp;
        private System.Windows.Forms.Button configurationBtn;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label stateLbl;
        private System.Windows.Forms.Label ConfTitleLbl;
        private System.Windows.Forms.Button closeBtn;
        /// <summary>
        /// Each entry's database is scanned in full for CN values by LoadData.
        /// </summary>
        private List<sourceFileList> _sourceFileListData;
        private NotesSession _session;
        private NotesDatabase _database;
        private SQLData _sqldata;
        /// <summary>
        /// In-memory copy of the stored pairs; the list view holds these same objects, so a change
        /// to an entry shows once RefreshObject is called. An import replaces it with a fresh read
        /// from the store.
        /// </summary>
        private List<NSSMTPCN> _nscnList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "Component Designer generated code "
        /// <summary>
        /// The two columns bind by AspectName to cn_address and smtp_address, and ColumnMapping
        /// relies on that order: text of column 0 is the CN, sub-item 1 the SMTP address.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelraVia.SMTPConfigration));
            this.olv = new Paravit.FastObjectListView();
            this.olv_cn = new Paravit.OLVColumn();
            this.olv_smtp = new Paravit.OLVColumn();
            this.configurationBtn = new System.Windows.Forms.Button();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.stateLbl = new System.Windows.Forms.Label();
            this.ConfTitleLbl = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).BeginInit();
            this.SuspendLayout();
            // 
            // olv
            // 
            this.olv.AllColumns.Add(this.olv_cn);
            this.olv.AllColumns.Add(this.olv_smtp);
            this.olv.AllowColumnReorder = true;
            this.olv.AllowDrop = true;
            this.olv.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.olv.CellEditUseWholeCell = false;
            this.olv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olv_cn,
            this.olv_smtp});
            this.olv.Cursor = System.Windows.Forms.Cursors.Default;
            this.olv.FullRowSelect = true;
            this.olv.GridLines = true;
            this.olv.HeaderUsesThemes = true;
            this.olv.HeaderWordWrap = true;
            this.olv.HideSelection = false;
            this.olv.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.olv.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.olv.IncludeColumnHeadersInCopy = true;
            this.olv.Location = new System.Drawing.Point(12, 50);
            this.olv.Name = "olv";
            this.olv.ShowGroups = false;
            this.olv.ShowImagesOnSubItems = true;
            this.olv.Size = new System.Drawing.Size(647, 284);
            this.olv.TabIndex = 29;
            this.olv.UseCompatibleStateImageBehavior = false;
            this.olv.View = System.Windows.Forms.View.Details;
            this.olv.VirtualMode = true;
            this.olv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.olv_KeyPress);
            this.olv.Click += new System.EventHandler(this.olv_Click);
            // 
            // olv_cn
            // 
            this.olv_cn.AspectName = "cn_address";
            this.olv_cn.Text = "CN Name";
            this.olv_cn.Width = 313;
            // 
            // olv_smtp
            // 
            this.olv_smtp.AspectName = "smtp_address";
            this.olv_smtp.FillsFreeSpace = true;
            this.olv_smtp.Text = "SMTP Email Address";
            this.olv_smtp.Width = 260;
            // 
            // configurationBtn
            // 
            this.configurationBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.configurationBtn.FlatAppearance.BorderSize = 0;
            this.configurationBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.configurationBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configurationBtn.ForeColor = System.Drawing.Color.White;
            this.configurationBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.configurationBtn.Location = new System.Drawing.Point(12, 340);
            this.configurationBtn.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.configurationBtn.Name = "configurationBtn";
            this.configurationBtn.Size = new System.Drawing.Size(212, 32);
            this.configurationBtn.TabIndex = 30;
            this.configurationBtn.Text = "Start SMTP External Domain Configuration";
            this.configurationBtn.UseVisualStyleBackColor = false;
            this.configurationBtn.Click += new System.EventHandler(this.configurationBtn_Click);
            // 
            // refreshBtn
            // 
            this.refreshBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.refreshBtn.FlatAppearance.BorderSize = 0;
            this.refreshBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.refreshBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.refreshBtn.Location = new System.Drawing.Point(228, 340);
            this.refreshBtn.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(171, 32);
            this.refreshBtn.TabIndex = 31;
            this.refreshBtn.Text = "Refresh Source File List";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.saveBtn.FlatAppearance.BorderSize = 0;
            this.saveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveBtn.Location = new System.Drawing.Point(403, 340);
            this.saveBtn.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(163, 32);
            this.saveBtn.TabIndex = 32;
            this.saveBtn.Text = "Export SMTP External List";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar.Location = new System.Drawing.Point(12, 381);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(647, 10);
            this.progressBar.TabIndex = 36;
            // 
            // stateLbl
            // 
            this.stateLbl.AutoSize = true;
            this.stateLbl.Location = new System.Drawing.Point(12, 407);
            this.stateLbl.Name = "stateLbl";
            this.stateLbl.Size = new System.Drawing.Size(43, 13);
            this.stateLbl.TabIndex = 37;
            this.stateLbl.Text = "Status :";
            // 
            // ConfTitleLbl
            // 
            this.ConfTitleLbl.AutoSize = true;
            this.ConfTitleLbl.Location = new System.Drawing.Point(12, 20);
            this.ConfTitleLbl.Name = "ConfTitleLbl";
            this.ConfTitleLbl.Size = new System.Drawing.Size(192, 13);
            this.ConfTitleLbl.TabIndex = 38;
            this.ConfTitleLbl.Text = "SMTP External Domain Configuration List";
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.closeBtn.FlatAppearance.BorderSize = 0;
            this.closeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.closeBtn.Location = new System.Drawing.Point(570, 340);
            this.closeBtn.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(89, 32);
            this.closeBtn.TabIndex = 39;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // SMTPConfigration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(670, 439);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.ConfTitleLbl);
            this.Controls.Add(this.stateLbl);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.refreshBtn);
            this.Controls.Add(this.configurationBtn);
            this.Controls.Add(this.olv);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMTPConfigration";
            this.Text = "SMTP External Domain Configuration";
            this.Load += new System.EventHandler(this.SMTPConfigration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.olv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public List<sourceFileList> sourceFileListData
        {
            get
            {
                return this._sourceFileListData;
            }
            set
            {
                this._sourceFileListData = value;
            }
        }

        public NotesSession session
        {
            get
            {
                return _session;
            }
            set
            {
                this._session = value;
            }
        }
        public NotesDatabase database
        {
            get
            {
                return this._database;
            }
            set
            {
                this._database = value;
            }
        }
        public SQLData sqldata
        {
            get
            {
                return this._sqldata;
            }
            set
            {
                this._sqldata = value;
            }
        }

        public List<NSSMTPCN> nscnList
        {
            get
            {
                return this._nscnList;
            }
            set
            {
                this._nscnList = value;
            }
        }
        /// <summary>
        /// Non-null only while the mapping dialog is open; ColumnMapping checks it so a second
        /// click or Enter cannot open another dialog.
        /// </summary>
        SMTPCNMapping _CNMapping = null;
        /// <summary>
        /// Path of the CSV chosen for import; written on the UI thread before the import worker
        /// starts and read by that worker.
        /// </summary>
        string filepath;
        // Held by the scan and the import worker for their whole run, so they take turns on
        // nscnList and the SQLite store.
        readonly object workLock = new object();
        public SMTPConfigration()
        {
            InitializeComponent();
            filepath = "";
        }
        private void SMTPConfigration_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void SMTPConfigration_Load(object sender, EventArgs e)
        {
            try
            {
                // Nothing loads when the store is missing or has no connection. Any exception in
                // this block is swallowed by the empty catch, including one from a null
                // sourceFileListData in the scan handler, so the form stays with whatever was
                // already added.
                if (sqldata != null && sqldata.sqlite_conn != null)
                {
                    nscnList = sqldata.GetSTMPCNList();
                    olv.AddObjects(nscnList);
                    // Starts the scan automatically after the stored pairs are shown, so CNs
                    // already in the store are not added again.
                    configurationBtn_Click(null, null);
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs on the scan worker thread. Its duplicate check is a linear search of nscnList for
        /// each candidate name.
        /// </summary>
        private void AddCNIfNew(NSSMTPCN cn)
        {
            bool found = false;
            foreach (NSSMTPCN row in nscnList)
            {
                // Exact, case-sensitive string equality: two spellings of the same CN that differ
                // only in case both get added.
                if (row.cn_address == cn.cn_address) { found = true; break; }
            }
            if(found==false)
            { 
                // The new entry goes to the in-memory list, then to the store, then to the view;
                // the view update is the only step marshalled to the UI thread.
                nscnList.Add(cn);
                sqldata.AddCNSMTP(cn);
                if(saveBtn.InvokeRequired)
                {
                    saveBtn.Invoke((MethodInvoker)(() => olv.AddObject(cn)));
                }
                else
                {
                    olv.AddObject(cn);
                }
            }
        }

       

        /// <summary>
        /// Takes the raw result of GetItemValue and adds each element that holds "CN=" anywhere in
        /// its text.
        /// </summary>
        private void AddCNNames(object itemValue)
        {
            if (itemValue != null)
            {
                try
                {
                    // A value that is not an object array throws here, is caught by the outer
                    // catch, and contributes nothing.
                    Object[] values = (Object[])itemValue;
                    if (values.Count() > 0)
                    {
                        string name;
                        foreach (var value in values)
                        {
                            name = value.ToString();
                            if (string.IsNullOrEmpty(name) == false)
                            {
                                try
                                {
                                    // The match is case-sensitive, and the whole string is stored
                                    // as the CN, not only the part after "CN=".
                                    if (name.Contains("CN="))
                                    {
                                        NSSMTPCN cn = new NSSMTPCN();
                                        cn.cn_address = name;
                                        AddCNIfNew(cn);
                                    }
                                }catch { }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs on the import worker. It only updates SMTP addresses of CNs already in nscnList;
        /// CSV rows naming unknown CNs change nothing and add nothing.
        /// </summary>
        public void LoadDataUploading(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            //CSV Reader
            CsvReader csv;
            try
            {
                csv = new CsvReader(filepath, Encoding.Default);
                try
                {
                    int recordCount = 0;
                    int smtpColumn = 0;
                    int cnColumn = 0;
                    // recordCount counts records including the header, so the status for the
                    // first data row shows 1.
                    while (csv.ReadNextRecord())
                    {
                            if (recordCount == 0)
                            {
                                int h = 0;
                                // Column positions come from the header row only if it has at
                                // least two fields. A name not found leaves its index at 0; for
                                // example, a header of "cn_address","smtp_address" gives cnColumn
                                // 0 and smtpColumn 1, but a header lacking smtp_address makes both
                                // reads below use column 0.
                                if (csv.Fields.Count >= 2)
                                {
                                    foreach (string columnname in csv.Fields)
                                    {
                                        if (columnname == "smtp_address") { smtpColumn = h; }
                                        if (columnname == "cn_address") { cnColumn = h; }
                                        h++;
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    // A row with too few fields throws here and is skipped by the
                                    // empty catch.
                                    string cnname = csv.Fields[cnColumn];
                                    string smtp = csv.Fields[smtpColumn];
                                    // Called from the worker thread; it writes to the store and
                                    // refreshes the view row directly.
                                    ChangeMappingField(cnname, smtp);
                                    if (saveBtn.InvokeRequired)
                                    {
                                        // Invoke blocks until the UI thread runs the lambda, so
                                        // the captured recordCount still holds this row's value.
                                        saveBtn.Invoke((MethodInvoker)(() => stateLbl.Text = "Searching for CN:" + recordCount.ToString()));
                                    }
                                    else
                                    {
                                        stateLbl.Text = "Searching for CN:" + recordCount.ToString();
                                    }
                                }
                                catch { } 
                                

                            }
                            // Incremented outside the inner try, so skipped rows still advance the
                            // count shown in the status.
                            recordCount += 1;
                        
                    }

                }
                finally
                {
                    if(csv!=null) { csv.Dispose(); }
                }
                // Reloads from the store after the reader is disposed, so the view shows what was
                // persisted and not only the in-memory edits.
                nscnList = sqldata.GetSTMPCNList();
                
                if (saveBtn.InvokeRequired)
                {
                    saveBtn.Invoke((MethodInvoker)ShowUploadComplete);
                }
                else
                {
                    olv.ClearObjects();
                    olv.AddObjects(nscnList);
                    stateLbl.Text = "SMTP External Domain List Complete";

                }
            }
            catch (Exception ex)
            {
                // Reached when the file cannot be opened or read, or when the reload fails; the
                // message text is the exception text followed by "Loading CSV File".
                MessageBox.Show("" + ex.Message + "Loading CSV File");

            }
        }

        /// <summary>
        /// Runs on the scan worker. Progress restarts for each source database because the bar's
        /// Maximum is reset to that database's document count.
        /// </summary>
        public void LoadData(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            
            if (sourceFileListData != null)
            {
                // Any exception ends the scan of all remaining databases silently, and the final
                // "Complete" status is then never set.
                try
                {
                    foreach (sourceFileList data in sourceFileListData)
                    {
                        if (data != null)
                        {
                            var srcDb = data.database;
                            if (srcDb != null)
                            {
                                NotesDocumentCollection srcDocumentCol = srcDb.AllDocuments;
                                if (srcDocumentCol != null)
                                {
                                    int numberOfDocs = srcDocumentCol.Count;
                                    if (saveBtn.InvokeRequired)
                                    {
                                        saveBtn.Invoke((MethodInvoker)(() =>
                                        {
                                            progressBar.Maximum = numberOfDocs;
                                            stateLbl.Text = "Searching for CN ... ";
                                        }));
                                    }
                                    else
                                    {
                                        progressBar.Maximum = numberOfDocs;
                                        stateLbl.Text = "Searching for CN ... ";
                                    }
                                    // Documents are fetched by 1-based position, so counter runs
                                    // from 1 to numberOfDocs inclusive; with 3 documents it takes
                                    // 1, 2, 3 and the bar reaches its Maximum.
                                    int counter = 1;

                                    while (counter <= numberOfDocs)
                                    {
                                        NotesDocument srcDoc = srcDocumentCol.GetNthDocument(counter);

                                        // These four items are the only sources of CN names; each
                                        // value of each item is checked separately.
                                        AddCNNames(srcDoc.GetItemValue("AltRecipient"));
                                        AddCNNames(srcDoc.GetItemValue("$PublicAccessGroups"));
                                        AddCNNames(srcDoc.GetItemValue("Principal"));
                                        AddCNNames(srcDoc.GetItemValue("SenderName"));

                                        if (saveBtn.InvokeRequired)
                                        {
                                            saveBtn.Invoke((MethodInvoker)(() =>
                                            {
                                                // Because Invoke is synchronous, counter is read
                                                // before the increment below, so the bar and text
                                                // show the document just processed.
                                                progressBar.Value = counter;
                                                stateLbl.Text = "Searching for CN: " + counter.ToString() + " of " + numberOfDocs.ToString() + ".";
                                            }));
                                        }
                                        else
                                        {
                                            progressBar.Value = counter;
                                            stateLbl.Text = "Searching for CN: " + counter.ToString() + " of " + numberOfDocs.ToString() + ".";

                                        }
                                        counter += 1;
                                    }

                                }
                            }
                        }
                    }
                    if (saveBtn.InvokeRequired)
                    {
                        saveBtn.Invoke((MethodInvoker)ShowSearchComplete);
                    }
                    else
                    {
                        progressBar.Value = 0;
                        stateLbl.Text = "SMTP External Domain List Complete";
                       
                    }

                }
                catch { }
            }
        }
        /// <summary>
        /// Starts the scan on a background worker and returns at once; it waits for an import
        /// still running. There is no completion handler; the final status is set from inside
        /// LoadData.
        /// </summary>
        private void configurationBtn_Click(object sender, EventArgs e)
        {
            // Throws when sourceFileListData is null; with an empty list no scan starts and the
            // status is left unchanged.
            if (sourceFileListData.Count > 0)
            {
                BackgroundWorker worker;
                worker = new BackgroundWorker();
                worker.DoWork += (s, a) => { lock (workLock) { LoadData(s, a); } };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Matches by exact cn_address and updates every matching entry, not only the first,
        /// persisting each through EditCNSMTP. An empty list or an unknown CN leaves everything
        /// unchanged.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            if (nscnList.Count > 0 )
            {
                foreach (NSSMTPCN field in nscnList)
                {
                    if (field.cn_address == source)
                    {                        
                        field.smtp_address = destination;
                        sqldata.EditCNSMTP(field);                     
                        olv.RefreshObject(field);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the mapping dialog for the selected row; it is called on every click and on Enter.
        /// </summary>
        public void ColumnMapping()
        {
            if (olv.Items.Count > 0)
            {
                if (olv.SelectedItem == null)
                {
                    // With no selection, the first row is selected, so a click on empty space
                    // still opens the dialog for row 0.
                    olv.Items[0].Selected = true;
                    olv.Select();
                }
                if (olv.SelectedItem != null)
                { 
                // Column 0 holds the CN name and sub-item 1 the SMTP address. If the CN column is
                // empty, no dialog opens.
                string cn = olv.SelectedItem.Text;
                string smtp = olv.SelectedItem.SubItems[1].Text;
                // The dialog opens only when the CN text is non-empty, the list has entries and no
                // dialog is already open.
                if (cn != "" && nscnList.Count > 0 && _CNMapping == null)
                {
                    _CNMapping = new SMTPCNMapping();
                    _CNMapping.cn_address= cn;
                    _CNMapping.smtp_address = smtp;
                    _CNMapping.StartPosition = FormStartPosition.CenterParent;
                    _CNMapping.FormClosed += delegate (object o, FormClosedEventArgs arg)
                    {
                        // Changes apply only when the dialog reports changeAction. The lookup key
                        // is the cn_address the dialog returns, so if the dialog changed the CN
                        // text, only an entry already holding the new text is updated.
                        if (_CNMapping != null && _CNMapping.changeAction)
                        {
                            cn = _CNMapping.cn_address;
                            smtp = _CNMapping.smtp_address;
                            ChangeMappingField(cn, smtp);
                        }
                        // Cleared on every close so the next click can open a new dialog.
                        _CNMapping = null;
                    };
                    // ShowDialog is modal and blocks this handler until the dialog closes and the
                    // FormClosed handler above has run.
                    _CNMapping.ShowDialog();
                    }
                }
            }
        }

        private void olv_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Return converts to carriage return, the character KeyPress delivers for Enter.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
            }
        }
        private void olv_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        //Export CSV
        static public void ExportCsv<T>(List<T> genericList, string csvPath)
        {
            // Writes one header line of quoted public property names of T, then one line per item
            // with each property value converted with ToString, trimmed and quoted, values joined
            // by commas.
            StringBuilder sb = new StringBuilder();
            char quote = '\"';
            string headers = "";
            PropertyInfo[] properties = typeof(T).GetProperties();
            // Deleting first means the existence check below always succeeds, so the header is
            // written on every export and any earlier file at this path is replaced.
            File.Delete(csvPath);
            if (!File.Exists(csvPath))
            {
                FileStream files = File.Create(csvPath);
                files.Close();
                // Each name gets a trailing comma, which the Substring below removes; two
                // properties cn_address and smtp_address give "cn_address","smtp_address" with the
                // quotes.
                foreach (PropertyInfo oProp in typeof(T).GetProperties()) { headers = headers + quote + oProp.Name.Trim() + quote + ","; }
                headers = headers.Substring(0, headers.Length - 1);
                sb.AppendLine(headers);
                TextWriter headerWriter = new StreamWriter(csvPath, true);
                headerWriter.Write(sb.ToString());
                headerWriter.Close();
            }
            foreach (T data in genericList)
            {
                sb = new StringBuilder();
                string records = "";
                foreach (PropertyInfo oProp in properties)
                {
                    // A null property value throws here and stops the export, leaving the header
                    // and any rows already appended in the file.
                    records = records + quote + oProp.GetValue(data, null).ToString().Trim() + quote + ",";
                }
                records = records.Substring(0, records.Length - 1);
                sb.AppendLine(records);
                // The file is reopened in append mode for each row and closed again straight
                // after.
                TextWriter rowWriter = new StreamWriter(csvPath, true);
                rowWriter.Write(sb.ToString());
                rowWriter.Close();
            }
        }

        /// <summary>
        /// Exports nscnList to a CSV in a folder the user picks. The import looks for the headers
        /// cn_address and smtp_address, the member names this form uses for the pairs.
        /// </summary>
        private void refreshBtn_Click(object sender, EventArgs e)
        {
            string savePath = "";
            FolderBrowserDialog folderdlg = new FolderBrowserDialog();
            DialogResult result = folderdlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                savePath = folderdlg.SelectedPath;
                // The file name is fixed, so exporting twice to the same folder replaces the first file.
                savePath = Path.Combine(savePath, "knsf-convertor-domain-external-list.csv");
                    ExportCsv<NSSMTPCN>(nscnList, savePath);
                    if (File.Exists(savePath))
                    {
                        // Opens the exported file with the program the shell associates with .csv
                        // files, then confirms the export.
                        Process.Start(savePath);
                        MessageBox.Show("External Domain List CSV File has been successfully exported");
                    }
             }
        }

        /// <summary>
        /// This handler imports a CSV; its worker waits for a scan still running. filepath must
        /// be set before the worker starts, because LoadDataUploading reads it from the field.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Picks the CSV to import; cancelling the dialog changes nothing.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Comma Seprated File (.csv)|*.csv";

            openFileDialog.Title = "Select Templete Form to Import Data to Existing PDF";
            DialogResult result = openFileDialog.ShowDialog(); // Show the dialog.
            if (result == DialogResult.OK) // Test result.
            {
                // Stored in the field that LoadDataUploading reads.
                filepath = openFileDialog.FileName;
                stateLbl.Text = "Refresh External Domain CSV, Please Wait......";
                BackgroundWorker worker;
                worker = new BackgroundWorker();
                worker.DoWork += (s, a) => { lock (workLock) { LoadDataUploading(s, a); } };
                worker.RunWorkerAsync();
                
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Invoked onto the UI thread by the import worker to rebuild the view from the reloaded
        /// nscnList.
        /// </summary>
        private void ShowUploadComplete()
        {
            olv.ClearObjects();
            olv.AddObjects(nscnList);
            stateLbl.Text = "SMTP External Domain List Complete";
        }

        /// <summary>
        /// Invoked onto the UI thread by the scan worker to reset the bar once every source
        /// database has been scanned.
        /// </summary>
        private void ShowSearchComplete()
        {
            progressBar.Value = 0;
            stateLbl.Text = "SMTP External Domain List Complete";
        }
    }
}
