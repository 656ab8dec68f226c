/*
 * Lets the user export a chosen set of loaded MAPI messages into one output folder, either as a
 * new PST store, as separate MSG, EML, EMLX or HTML files, or as one combined file picked by the
 * RTF option. The opener fills the public properties before showing the dialog, and Load and the
 * item radio buttons turn the message list into ExportItemIndex, a list of positions in
 * tempMessageList. Browse creates a time-stamped output folder and stores it in exportPath, and
 * the format options write a key into exportFormat. Export starts a BackgroundWorker that runs
 * LoadData, which walks ExportItemIndex once, writes each item and sends progress to the UI
 * through Invoke. It polls isCancelExport, which Cancel and closing the form set. The PST path
 * goes through CreatePST, AddFolder and initFolder in that order, and ReleaseStore closes the
 * store at the end of every run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Data.OleDb;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Text.RegularExpressions;
using System.Linq;
using Strings;
using System.Collections;
using Aspose.Email.Storage.Pst;
using System.ComponentModel;

namespace WelraVia
{
    /// <summary>
    /// A dialog whose inputs are the public properties set by its opener and whose working state is
    /// the private export fields below. All export work happens in LoadData on a BackgroundWorker
    /// thread, which reads exportFormat, exportPath, ExportItemIndex, tempMessageList and
    /// isCancelExport while the UI thread can still write them.
    /// </summary>
    public class RightExportItems : Form
    {
        /// <summary>
        /// Designer container. InitializeComponent never assigns it, so it stays null and Dispose
        /// only runs the base Form disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The six DataTypeAs options sit together in groupBox8, so checking one clears the others.
        /// Each option's CheckedChanged handler writes its own format key into exportFormat, and
        /// LoadData picks its branch by comparing against the same keys.
        /// </summary>
        private System.Windows.Forms.RadioButton DataTypeAsPST;
        private System.Windows.Forms.RadioButton DataTypeAsMsg;
        private System.Windows.Forms.RadioButton DataTypeAsEML;
        /// <summary>
        /// Disabled, so the only way to set the output folder is the Browse button, which writes
        /// the dated path here after creating it.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxBrowserFolderPath;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox GroupBoxBrowserLocationPath;
        private System.Windows.Forms.LinkLabel LinkLabelBrowser;
        private System.Windows.Forms.Button buttonBrowser;
        /// <summary>
        /// Disabled by LoadData at the start of a run and enabled again in the completion step. A
        /// cancelled run never reaches that step.
        /// </summary>
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.LinkLabel LinkLabelShowErrorLogs;
        /// <summary>
        /// Maximum is set to the number of chosen items before a run, and Value follows the 1-based
        /// item counter in LoadData, then drops back to 0 when the run finishes.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Shows the running status string built in LoadData and, at the end, the finished message
        /// from table entry 7142.
        /// </summary>
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel LinkLabelSelectAllFolder;
        private System.Windows.Forms.LinkLabel LinkLabelDeSelectAllFolder;
        private System.Windows.Forms.RadioButton DataTypeAsRTF;
        private System.Windows.Forms.RadioButton DataTypeAsEMLX;
        private System.Windows.Forms.RadioButton DataTypeAsHTML;
        private System.Windows.Forms.GroupBox groupBoxShowAndSelectDeselectFolders;
        private System.Windows.Forms.RadioButton radioAllItems;
        private System.Windows.Forms.RadioButton radioSelectedItems;
        private System.Windows.Forms.RadioButton radioCheckedItems;
        private System.Windows.Forms.LinkLabel linkLabelSelectAttachments;
        /// <summary>
        /// Hidden in the designer and shown with an active loading circle only while LoadData runs.
        /// </summary>
        private System.Windows.Forms.Panel panelExportRunning;
        private MRG.Controls.UI.LoadingCircle loadingCircleMBOX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox GroupBoxAttachments;
        /// <summary>
        /// Read only by the combined RTF branch, through the copy in checkBoxAddAttachmentCheck
        /// that LoadData takes at the start of each run.
        /// </summary>
        private CheckBox checkBoxAddAttachment;
        /// <summary>
        /// Format key compared in LoadData with StringTable entries and with the literal
        /// "text/html". A value that matches none of them makes LoadData write nothing, yet it
        /// still disposes the store and reports completion.
        /// </summary>
        string exportFormat;
        /// <summary>
        /// Dated output folder ending in a backslash. It is empty until Browse succeeds, and Export
        /// refuses to start while it is empty.
        /// </summary>
        string exportPath;
        /// <summary>
        /// Set to "" in the constructor and never changed. It is passed to getPSTPath, which does
        /// not read its parameter.
        /// </summary>
        string folderpath;
        /// <summary>
        /// Read only by the Cancel and FormClosing handlers. The export itself runs on the
        /// BackgroundWorker created in ButtonExport_Click.
        /// </summary>
        Thread ExportItemThread = null;
        ThreadStart ExportItemThrdStrt = null;
        /// <summary>
        /// Set to 1 by Cancel or by closing the dialog, and reset to 0 at each export start. Each
        /// export loop stops at its next item once it is set.
        /// </summary>
        int isCancelExport = 0;
        /// <summary>
        /// Opened by CreatePST, used by AddFolder and initFolder, and disposed by ReleaseStore at
        /// the end of each run. After disposal the field still points at the closed store until the
        /// next CreatePST replaces it.
        /// </summary>
        PersonalStorage pstStore = null;
        /// <summary>
        /// Deepest folder reached by initFolder. Every AddMessage in the PST branch writes into
        /// this folder.
        /// </summary>
        Aspose.Email.Storage.Pst.FolderInfo pstTargetFolder;
        /// <summary>
        /// Copy of the attachment checkbox taken inside Invoke at the start of a run, so the worker
        /// thread reads a plain field rather than the control.
        /// </summary>
        bool checkBoxAddAttachmentCheck;
        /// <summary>
        /// Open only between the start and the end of the combined RTF branch, and closed right
        /// after its loop.
        /// </summary>
        StreamWriter rtfWriter;

        string selectedFolder;
        /// <summary>
        /// Backslash-separated source folder path. The PST branch uses it as a folder chain inside
        /// the store. The file branches flatten it with RemovePathCharacters into the name of one
        /// subfolder under exportPath.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                return this.selectedFolder;
            }
            set
            {
                selectedFolder = value;
            }
        }
        string softwareAs;
        /// <summary>
        /// Compared with table entry 6732. Any other value shows a notice when Export is clicked
        /// and makes every export loop stop after 29 items.
        /// </summary>
        public string SoftwareAs
        {
            get
            {
                return this.softwareAs;
            }
            set
            {
                softwareAs = value;
            }
        }
        string destinationStoreName;
        /// <summary>
        /// Used both as the PST file name inside exportPath and as the store's display name. An
        /// empty value skips the renaming and the predefined folders in CreatePST.
        /// </summary>
        public string DestinationStoreName
        {
            get
            {
                return this.destinationStoreName;
            }
            set
            {
                destinationStoreName = value;
            }
        }
        string sourceOSTPath;
        /// <summary>
        /// LoadData only checks that this file exists. When it does not, the whole export is
        /// skipped without any message, and the controls are not disabled.
        /// </summary>
        public string SourceOSTPath
        {
            get
            {
                return this.sourceOSTPath;
            }
            set
            {
                sourceOSTPath = value;
            }
        }
        List<clsFolderList> folderList;
        public List<clsFolderList> FolderList
        {
            get
            {
                return this.folderList;
            }
            set
            {
                folderList = value;
            }
        }
        List<MapiMessage> tempMessageListData;
        /// <summary>
        /// Messages in the order the opener loaded them. ExportItemIndex holds positions in this
        /// list, and the Load handler enumerates it, so it must be set before the dialog is shown.
        /// </summary>
        public List<MapiMessage> tempMessageList
        {
            get
            {
                return this.tempMessageListData;
            }
            set
            {
                tempMessageListData = value;
            }
        }
        List<int> exportItemIndexData;
        /// <summary>
        /// Zero-based positions in tempMessageList. The order of this list is the export order and
        /// the source of the counter in file names. A position listed twice is exported twice,
        /// under two numbers.
        /// </summary>
        public List<int> ExportItemIndex
        {
            get
            {
                return this.exportItemIndexData;
            }
            set
            {
                exportItemIndexData = value;
            }
        }
        Paravit.FastObjectListView objectListViewData;
        /// <summary>
        /// The list view whose selected rows and checked objects feed the Selected and Checked item
        /// options.
        /// </summary>
        public Paravit.FastObjectListView objectListView1
        {
            get
            {
                return this.objectListViewData;
            }
            set
            {
                objectListViewData = value;
            }
        }
        Product productData;
        /// <summary>
        /// Supplies pd_title, the caption for every message box this dialog shows.
        /// </summary>
        public Product pd
        {
            get
            {
                return this.productData;
            }
            set
            {
                productData = value;
            }
        }

        string tempPathData;
        public string tempPath
        {
            get { return tempPathData; }
            set { tempPathData = value; }
        }
        string folderClassData;

        /// <summary>
        /// Passed to AddFolder as the PST folder type. A few accepted aliases are mapped to one
        /// table value, and an empty value lets AddFolder choose a type from the folder's name.
        /// </summary>
        public string folderClass
        {
            get { return folderClassData; }
            set { folderClassData = value; }
        }
        List<NSSMTPCN> nscnListData;

        /// <summary>
        /// Replaced by the SMTPConfigration dialog's list when that dialog closes with a non-empty
        /// list.
        /// </summary>
        public List<NSSMTPCN> nscnList
        {
            get { return nscnListData; }
            set { nscnListData = value; }
        }
        SQLData sqlDataObj;

        /// <summary>
        /// Handed on to the SMTPConfigration dialog together with sourceFileListData when the
        /// attachment link is clicked.
        /// </summary>
        public SQLData sqldata
        {
            get { return sqlDataObj; }
            set { sqlDataObj = value; }
        }
        List<sourceFileList> sourceFileListfordata;

        public List<sourceFileList> sourceFileListData
        {
            get { return sourceFileListfordata; }
            set { sourceFileListfordata = value; }
        }
        /// <summary>
        /// The starting exportFormat matches the store-file option, which the designer checks by
        /// default. This keeps the two in step until the user picks another option.
        /// </summary>
        public RightExportItems()
        {
            exportFormat = StringTable.Get(6474);
            exportPath = "";
            folderpath = "";
            InitializeComponent();
        }

        /// <summary>
        /// Standard form disposal. Because components is never assigned, only base.Dispose does any
        /// work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. DataTypeAsPST and radioAllItems are checked here before their
        /// CheckedChanged handlers are attached, so no handler fires during setup. The constructor
        /// sets exportFormat and the Load handler builds ExportItemIndex to match instead.
        /// radioCheckedItems starts hidden, and several option texts come from StringTable.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightExportItems));
            this.DataTypeAsPST = new System.Windows.Forms.RadioButton();
            this.DataTypeAsMsg = new System.Windows.Forms.RadioButton();
            this.DataTypeAsEML = new System.Windows.Forms.RadioButton();
            this.textBoxBrowserFolderPath = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.DataTypeAsHTML = new RadioButton();
            this.DataTypeAsRTF = new System.Windows.Forms.RadioButton();
            this.DataTypeAsEMLX = new System.Windows.Forms.RadioButton();
            this.GroupBoxBrowserLocationPath = new System.Windows.Forms.GroupBox();
            this.buttonBrowser = new System.Windows.Forms.Button();
            this.LinkLabelBrowser = new System.Windows.Forms.LinkLabel();
            this.LinkLabelSelectAllFolder = new System.Windows.Forms.LinkLabel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.LinkLabelShowErrorLogs = new System.Windows.Forms.LinkLabel();
            this.LinkLabelDeSelectAllFolder = new System.Windows.Forms.LinkLabel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.groupBoxShowAndSelectDeselectFolders = new System.Windows.Forms.GroupBox();
            this.radioCheckedItems = new System.Windows.Forms.RadioButton();
            this.radioAllItems = new System.Windows.Forms.RadioButton();
            this.radioSelectedItems = new System.Windows.Forms.RadioButton();
            this.panelExportRunning = new System.Windows.Forms.Panel();
            this.loadingCircleMBOX = new MRG.Controls.UI.LoadingCircle();
            this.label1 = new System.Windows.Forms.Label();
            this.GroupBoxAttachments = new System.Windows.Forms.GroupBox();
            this.linkLabelSelectAttachments = new System.Windows.Forms.LinkLabel();
            this.checkBoxAddAttachment = new System.Windows.Forms.CheckBox();
            this.groupBox8.SuspendLayout();
            this.GroupBoxBrowserLocationPath.SuspendLayout();
            this.groupBoxShowAndSelectDeselectFolders.SuspendLayout();
            this.panelExportRunning.SuspendLayout();
            this.GroupBoxAttachments.SuspendLayout();
            this.SuspendLayout();
            //
            // DataTypeAsPST
            //
            this.DataTypeAsPST.AutoSize = true;
            this.DataTypeAsPST.Checked = true;
            this.DataTypeAsPST.Location = new System.Drawing.Point(16, 25);
            this.DataTypeAsPST.Name = "DataTypeAsPST";
            this.DataTypeAsPST.Size = new System.Drawing.Size(86, 17);
            this.DataTypeAsPST.TabIndex = 0;
            this.DataTypeAsPST.TabStop = true;
            this.DataTypeAsPST.Text = "Export as PST";
            this.DataTypeAsPST.UseVisualStyleBackColor = true;
            this.DataTypeAsPST.CheckedChanged += new System.EventHandler(this.RadioAsPST_CheckedChanged);
            //
            // DataTypeAsMsg
            //
            this.DataTypeAsMsg.AutoSize = true;
            this.DataTypeAsMsg.Location = new System.Drawing.Point(339, 25);
            this.DataTypeAsMsg.Name = "DataTypeAsMsg";
            this.DataTypeAsMsg.Size = new System.Drawing.Size(87, 17);
            this.DataTypeAsMsg.TabIndex = 2;
            this.DataTypeAsMsg.Text = "Export as MSG";
            this.DataTypeAsMsg.UseVisualStyleBackColor = true;
            this.DataTypeAsMsg.CheckedChanged += new System.EventHandler(this.RadioAsMsg_CheckedChanged);
            //
            // DataTypeAsEML
            //
            this.DataTypeAsEML.AutoSize = true;
            this.DataTypeAsEML.Location = new System.Drawing.Point(188, 25);
            this.DataTypeAsEML.Name = "DataTypeAsEML";
            this.DataTypeAsEML.Size = new System.Drawing.Size(89, 17);
            this.DataTypeAsEML.TabIndex = 3;
            this.DataTypeAsEML.Text = "Export as EML";
            this.DataTypeAsEML.UseVisualStyleBackColor = true;
            this.DataTypeAsEML.CheckedChanged += new System.EventHandler(this.RadioAsEML_CheckedChanged);
            //
            // textBoxBrowserFolderPath
            //
            this.textBoxBrowserFolderPath.Enabled = false;
            this.textBoxBrowserFolderPath.Location = new System.Drawing.Point(10, 14);
            this.textBoxBrowserFolderPath.Multiline = true;
            this.textBoxBrowserFolderPath.Name = "textBoxBrowserFolderPath";
            this.textBoxBrowserFolderPath.Size = new System.Drawing.Size(373, 27);
            this.textBoxBrowserFolderPath.TabIndex = 5;
            //
            // groupBox8
            //
            this.groupBox8.Controls.Add(this.DataTypeAsHTML);
            this.groupBox8.Controls.Add(this.DataTypeAsRTF);
            this.groupBox8.Controls.Add(this.DataTypeAsEMLX);
            this.groupBox8.Controls.Add(this.DataTypeAsPST);
            this.groupBox8.Controls.Add(this.DataTypeAsMsg);
            this.groupBox8.Controls.Add(this.DataTypeAsEML);
            this.groupBox8.Location = new System.Drawing.Point(3, 149);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(470, 84);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            //
            // DataTypeAsHTML
            //
            this.DataTypeAsHTML.AutoSize = true;
            this.DataTypeAsHTML.Location = new System.Drawing.Point(339, 57);
            this.DataTypeAsHTML.Name = "DataTypeAsHTML";
            this.DataTypeAsHTML.Size = new System.Drawing.Size(95, 17);
            this.DataTypeAsHTML.TabIndex = 6;
            this.DataTypeAsHTML.Text = "Export as HTML";
            this.DataTypeAsHTML.UseVisualStyleBackColor = true;
            this.DataTypeAsHTML.CheckedChanged += new System.EventHandler(this.RadioAsHTML_CheckedChanged);
            //
            // DataTypeAsRTF
            //
            this.DataTypeAsRTF.AutoSize = true;
            this.DataTypeAsRTF.Location = new System.Drawing.Point(188, 57);
            this.DataTypeAsRTF.Name = "DataTypeAsRTF";
            this.DataTypeAsRTF.Size = new System.Drawing.Size(96, 17);
            this.DataTypeAsRTF.TabIndex = 5;
            this.DataTypeAsRTF.Text = "Export as one RTF file";
            this.DataTypeAsRTF.UseVisualStyleBackColor = true;
            this.DataTypeAsRTF.CheckedChanged += new System.EventHandler(this.RadioAsRTF_CheckedChanged);
            //
            // DataTypeAsEMLX
            //
            this.DataTypeAsEMLX.AutoSize = true;
            this.DataTypeAsEMLX.Location = new System.Drawing.Point(16, 57);
            this.DataTypeAsEMLX.Name = "DataTypeAsEMLX";
            this.DataTypeAsEMLX.Size = new System.Drawing.Size(94, 17);
            this.DataTypeAsEMLX.TabIndex = 4;
            this.DataTypeAsEMLX.Text = "Export as EMLX";
            this.DataTypeAsEMLX.UseVisualStyleBackColor = true;
            this.DataTypeAsEMLX.CheckedChanged += new System.EventHandler(this.RadioAsEMLX_CheckedChanged);
            //
            // GroupBoxBrowserLocationPath
            //
            this.GroupBoxBrowserLocationPath.Controls.Add(this.buttonBrowser);
            this.GroupBoxBrowserLocationPath.Controls.Add(this.textBoxBrowserFolderPath);
            this.GroupBoxBrowserLocationPath.Location = new System.Drawing.Point(3, 26);
            this.GroupBoxBrowserLocationPath.Name = "GroupBoxBrowserLocationPath";
            this.GroupBoxBrowserLocationPath.Size = new System.Drawing.Size(470, 48);
            this.GroupBoxBrowserLocationPath.TabIndex = 12;
            this.GroupBoxBrowserLocationPath.TabStop = false;
            //
            // buttonBrowser
            //
            this.buttonBrowser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBrowser.Location = new System.Drawing.Point(389, 14);
            this.buttonBrowser.Name = "buttonBrowser";
            this.buttonBrowser.Size = new System.Drawing.Size(75, 27);
            this.buttonBrowser.TabIndex = 6;
            this.buttonBrowser.Text = "Browse";
            this.buttonBrowser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBrowser.UseVisualStyleBackColor = true;
            this.buttonBrowser.Click += new System.EventHandler(this.ButtonBrowser_Click);
            //
            // LinkLabelBrowser
            //
            this.LinkLabelBrowser.AutoSize = true;
            this.LinkLabelBrowser.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabelBrowser.Location = new System.Drawing.Point(11, 12);
            this.LinkLabelBrowser.Name = "LinkLabelBrowser";
            this.LinkLabelBrowser.Size = new System.Drawing.Size(91, 13);
            this.LinkLabelBrowser.TabIndex = 13;
            this.LinkLabelBrowser.TabStop = true;
            this.LinkLabelBrowser.Text = "Destination Path";
            //
            // LinkLabelSelectAllFolder
            //
            this.LinkLabelSelectAllFolder.AutoSize = true;
            this.LinkLabelSelectAllFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabelSelectAllFolder.Location = new System.Drawing.Point(8, 327);
            this.LinkLabelSelectAllFolder.Name = "LinkLabelSelectAllFolder";
            this.LinkLabelSelectAllFolder.Size = new System.Drawing.Size(40, 13);
            this.LinkLabelSelectAllFolder.TabIndex = 16;
            this.LinkLabelSelectAllFolder.TabStop = true;
            this.LinkLabelSelectAllFolder.Text = "Select";
            //
            // progressBar1
            //
            this.progressBar1.Location = new System.Drawing.Point(12, 409);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(461, 10);
            this.progressBar1.TabIndex = 17;
            //
            // lblStatus
            //
            this.lblStatus.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(13, 384);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(460, 22);
            this.lblStatus.TabIndex = 18;
            this.lblStatus.Text = "0 out of 0 Item exported.";
            //
            // LinkLabelShowErrorLogs
            //
            this.LinkLabelShowErrorLogs.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabelShowErrorLogs.Location = new System.Drawing.Point(12, 361);
            this.LinkLabelShowErrorLogs.Name = "LinkLabelShowErrorLogs";
            this.LinkLabelShowErrorLogs.Size = new System.Drawing.Size(457, 23);
            this.LinkLabelShowErrorLogs.TabIndex = 19;
            this.LinkLabelShowErrorLogs.TabStop = true;
            this.LinkLabelShowErrorLogs.Text = "Show Error Logs";
            //
            // LinkLabelDeSelectAllFolder
            //
            this.LinkLabelDeSelectAllFolder.AutoSize = true;
            this.LinkLabelDeSelectAllFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabelDeSelectAllFolder.Location = new System.Drawing.Point(12, 137);
            this.LinkLabelDeSelectAllFolder.Name = "LinkLabelDeSelectAllFolder";
            this.LinkLabelDeSelectAllFolder.Size = new System.Drawing.Size(82, 13);
            this.LinkLabelDeSelectAllFolder.TabIndex = 20;
            this.LinkLabelDeSelectAllFolder.TabStop = true;
            this.LinkLabelDeSelectAllFolder.Text = "DeSelect All Item";
            //
            // buttonCancel
            //
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(252, 424);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 32);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            //
            // buttonExport
            //
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExport.Location = new System.Drawing.Point(138, 424);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(106, 32);
            this.buttonExport.TabIndex = 14;
            this.buttonExport.Text = "Export";
            this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            //
            // groupBoxShowAndSelectDeselectFolders
            //
            this.groupBoxShowAndSelectDeselectFolders.Controls.Add(this.radioCheckedItems);
            this.groupBoxShowAndSelectDeselectFolders.Controls.Add(this.radioAllItems);
            this.groupBoxShowAndSelectDeselectFolders.Controls.Add(this.radioSelectedItems);
            this.groupBoxShowAndSelectDeselectFolders.Location = new System.Drawing.Point(3, 80);
            this.groupBoxShowAndSelectDeselectFolders.Name = "groupBoxShowAndSelectDeselectFolders";
            this.groupBoxShowAndSelectDeselectFolders.Size = new System.Drawing.Size(470, 54);
            this.groupBoxShowAndSelectDeselectFolders.TabIndex = 21;
            this.groupBoxShowAndSelectDeselectFolders.TabStop = false;
            this.groupBoxShowAndSelectDeselectFolders.Text = "Show&\"\"Select/De-Select\" Folders";
            //
            // radioCheckedItems
            //
            this.radioCheckedItems.AutoSize = true;
            this.radioCheckedItems.Location = new System.Drawing.Point(334, 22);
            this.radioCheckedItems.Name = "radioCheckedItems";
            this.radioCheckedItems.Size = new System.Drawing.Size(129, 17);
            this.radioCheckedItems.TabIndex = 2;
            this.radioCheckedItems.TabStop = true;
            this.radioCheckedItems.Text = StringTable.Get(9432);
            this.radioCheckedItems.UseVisualStyleBackColor = true;
            this.radioCheckedItems.Visible = false;
            this.radioCheckedItems.CheckedChanged += new System.EventHandler(this.radioCheckedItems_CheckedChanged);
            //
            // radioAllItems
            //
            this.radioAllItems.AutoSize = true;
            this.radioAllItems.Checked = true;
            this.radioAllItems.Location = new System.Drawing.Point(25, 22);
            this.radioAllItems.Name = "radioAllItems";
            this.radioAllItems.Size = new System.Drawing.Size(134, 17);
            this.radioAllItems.TabIndex = 1;
            this.radioAllItems.TabStop = true;
            this.radioAllItems.Text = StringTable.Get(9508);
            this.radioAllItems.UseVisualStyleBackColor = true;
            this.radioAllItems.CheckedChanged += new System.EventHandler(this.radioAllItems_CheckedChanged);
            //
            // radioSelectedItems
            //
            this.radioSelectedItems.AutoSize = true;
            this.radioSelectedItems.Location = new System.Drawing.Point(170, 22);
            this.radioSelectedItems.Name = "radioSelectedItems";
            this.radioSelectedItems.Size = new System.Drawing.Size(146, 17);
            this.radioSelectedItems.TabIndex = 0;
            this.radioSelectedItems.Text = StringTable.Get(9590);
            this.radioSelectedItems.UseVisualStyleBackColor = true;
            this.radioSelectedItems.CheckedChanged += new System.EventHandler(this.radioSelectedItems_CheckedChanged);
            //
            // panelExportRunning
            //
            this.panelExportRunning.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panelExportRunning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelExportRunning.Controls.Add(this.loadingCircleMBOX);
            this.panelExportRunning.Controls.Add(this.label1);
            this.panelExportRunning.Location = new System.Drawing.Point(252, 327);
            this.panelExportRunning.Name = "panelExportRunning";
            this.panelExportRunning.Size = new System.Drawing.Size(214, 31);
            this.panelExportRunning.TabIndex = 22;
            this.panelExportRunning.Visible = false;
            //
            // loadingCircleMBOX
            //
            this.loadingCircleMBOX.Active = false;
            this.loadingCircleMBOX.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircleMBOX.Color = System.Drawing.Color.DarkGray;
            this.loadingCircleMBOX.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircleMBOX.InnerCircleRadius = 5;
            this.loadingCircleMBOX.Location = new System.Drawing.Point(0, 3);
            this.loadingCircleMBOX.Name = "loadingCircleMBOX";
            this.loadingCircleMBOX.NumberSpoke = 12;
            this.loadingCircleMBOX.OuterCircleRadius = 11;
            this.loadingCircleMBOX.RotationSpeed = 80;
            this.loadingCircleMBOX.Size = new System.Drawing.Size(37, 24);
            this.loadingCircleMBOX.SpokeThickness = 2;
            this.loadingCircleMBOX.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircleMBOX.TabIndex = 15;
            this.loadingCircleMBOX.Text = "loadingCircleMBOX";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Export MBOX Emails......";
            //
            // GroupBoxAttachments
            //
            this.GroupBoxAttachments.Controls.Add(this.linkLabelSelectAttachments);
            this.GroupBoxAttachments.Controls.Add(this.checkBoxAddAttachment);
            this.GroupBoxAttachments.Location = new System.Drawing.Point(3, 239);
            this.GroupBoxAttachments.Name = "GroupBoxAttachments";
            this.GroupBoxAttachments.Size = new System.Drawing.Size(466, 55);
            this.GroupBoxAttachments.TabIndex = 34;
            this.GroupBoxAttachments.TabStop = false;
            //
            // linkLabelSelectAttachments
            //
            this.linkLabelSelectAttachments.AutoSize = true;
            this.linkLabelSelectAttachments.Location = new System.Drawing.Point(6, 27);
            this.linkLabelSelectAttachments.Name = "linkLabelSelectAttachments";
            this.linkLabelSelectAttachments.Size = new System.Drawing.Size(254, 13);
            this.linkLabelSelectAttachments.TabIndex = 26;
            this.linkLabelSelectAttachments.TabStop = true;
            this.linkLabelSelectAttachments.Text = "Click here to specify which Attachments to export";
            this.linkLabelSelectAttachments.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSelectAttachments_LinkClicked);
            this.linkLabelSelectAttachments.Click += new System.EventHandler(this.linkLabelSelectAttachments_Click);
            //
            // checkBoxAddAttachment
            //
            this.checkBoxAddAttachment.AutoSize = true;
            this.checkBoxAddAttachment.Location = new System.Drawing.Point(10, 0);
            this.checkBoxAddAttachment.Name = "checkBoxAddAttachment";
            this.checkBoxAddAttachment.Size = new System.Drawing.Size(215, 17);
            this.checkBoxAddAttachment.TabIndex = 25;
            this.checkBoxAddAttachment.Text = "Add Attachments as Child Files in RTF";
            this.checkBoxAddAttachment.UseVisualStyleBackColor = true;
            //
            // RightExportItems
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.ClientSize = new System.Drawing.Size(479, 466);
            this.Controls.Add(this.GroupBoxAttachments);
            this.Controls.Add(this.panelExportRunning);
            this.Controls.Add(this.groupBoxShowAndSelectDeselectFolders);
            this.Controls.Add(this.LinkLabelDeSelectAllFolder);
            this.Controls.Add(this.LinkLabelShowErrorLogs);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.LinkLabelSelectAllFolder);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.LinkLabelBrowser);
            this.Controls.Add(this.GroupBoxBrowserLocationPath);
            this.Controls.Add(this.groupBox8);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RightExportItems";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert Emails to different file formats";
            this.Load += new System.EventHandler(this.RightExportItems_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RightExportItems_FormClosing);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.GroupBoxBrowserLocationPath.ResumeLayout(false);
            this.GroupBoxBrowserLocationPath.PerformLayout();
            this.groupBoxShowAndSelectDeselectFolders.ResumeLayout(false);
            this.groupBoxShowAndSelectDeselectFolders.PerformLayout();
            this.panelExportRunning.ResumeLayout(false);
            this.panelExportRunning.PerformLayout();
            this.GroupBoxAttachments.ResumeLayout(false);
            this.GroupBoxAttachments.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs on the UI thread. It resets the cancel flag, checks that an output folder was
        /// chosen, then hands the work to a BackgroundWorker and returns at once, so the dialog
        /// stays responsive while LoadData runs.
        /// </summary>
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared before each run, so a flag left over from an earlier Cancel does not
                // stop this run at its first item.
                isCancelExport = 0;

                // The button text is never changed in this class, so the else branch, which only
                // closes the form, is reached when exportFormat is empty.
                if ((exportFormat != "") && (buttonExport.Text == "Export"))
                {
                    // exportPath is set only by the Browse button. An empty value means no dated
                    // output folder has been created yet.
                    if (exportPath == "")
                    {
                        MessageBox.Show(StringTable.Get(6666), pd.pd_title);
                        return;
                    }
                    // A non-matching SoftwareAs only shows a notice. The run still starts, and
                    // each loop in LoadData then stops after 29 items.
                    if (SoftwareAs != StringTable.Get(6732))
                    {
                        MessageBox.Show(StringTable.Get(6744), pd.pd_title);
                    }

                    try
                    {
                        // Set on the UI thread before the worker starts, because LoadData assigns
                        // progressBar1.Value from its item counter.
                        progressBar1.Maximum = ExportItemIndex.Count;
                        // No RunWorkerCompleted handler is attached, so LoadData reports
                        // completion itself through Invoke. The worker is held only in a local, so
                        // nothing but isCancelExport can make it stop early.
                        BackgroundWorker exportWorker = new BackgroundWorker();
                        exportWorker.DoWork += new DoWorkEventHandler(LoadData);
                        exportWorker.RunWorkerAsync();
                    }
                    catch (Exception)
                    { }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Only exceptions raised on the UI thread before the worker starts reach this
                // message. Errors inside LoadData are caught there and never shown.
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }

        /// <summary>
        /// Worker body, in order: disable the UI and copy the checkbox state, pick one branch by
        /// exportFormat, loop over ExportItemIndex writing one item per pass, dispose the store,
        /// then restore the UI, show the finished message and open the output folder. Any exception
        /// that escapes the branches lands in the outer catch and ends the run without a message.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (System.IO.File.Exists(SourceOSTPath))
            {
                try
                {
                    // When LoadData runs on the BackgroundWorker this is true, so the first branch
                    // runs. The second branch serves a direct call made on the UI thread.
                    if (buttonExport.InvokeRequired)
                    {
                        buttonExport.Invoke(new MethodInvoker(delegate
                        {
                            buttonExport.Enabled = false;
                            panelExportRunning.Visible = true;
                            loadingCircleMBOX.Active = true;
                            // The checkbox is disabled before its state is copied, so the copy
                            // stays in step with what the user sees for the whole run.
                            checkBoxAddAttachment.Enabled = false;

                            if (checkBoxAddAttachment.Checked)
                            {

                                checkBoxAddAttachmentCheck = true;

                            }
                            else
                            {
                                checkBoxAddAttachmentCheck = false;
                            }
                        }));
                    }
                    else
                    {
                        buttonExport.Enabled = false;
                        panelExportRunning.Visible = true;
                        loadingCircleMBOX.Active = true;
                        checkBoxAddAttachment.Enabled = false;

                        if (checkBoxAddAttachment.Checked)
                        {
                            checkBoxAddAttachmentCheck = true;
                        }
                        else
                        {
                            checkBoxAddAttachmentCheck = false;
                        }
                    }
                    // With no messages, no branch runs, yet ReleaseStore and the completion
                    // message below still do.
                    if (tempMessageList.Count > 0)
                    {
                        //Create New PST.
                        if (exportFormat == StringTable.Get(6474))
                        {
                            // getPSTPath ignores folderpath and builds the file path from
                            // exportPath and DestinationStoreName. AddFolder then creates the
                            // source folder chain in the new store with the type derived from
                            // folderClass.
                            CreatePST(getPSTPath(folderpath), DestinationStoreName);
                            AddFolder(SelectedFolder, folderClass);
                            // initFolder walks the same path again and leaves
                            // pstTargetFolder pointing at its deepest folder, which is the
                            // target of AddMessage below.
                            initFolder(SelectedFolder);
                            try
                            {
                                // x is the 1-based count of items handled. y is the number of
                                // items chosen for export, so the status reads "x of y" for them.
                                int x = 0;
                                int y = ExportItemIndex.Count;
                                foreach (int n in ExportItemIndex)
                                {
                                    // Checked before the counter moves, so a cancelled run stops
                                    // with the count of the last item handled.
                                    if (isCancelExport == 1) break;
                                    // n comes straight from ExportItemIndex. A position at or past
                                    // tempMessageList.Count throws here, outside the per-item try,
                                    // and the branch's outer catch then ends the whole loop.
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    // x is 1-based, so the break comes at the 30th item, before
                                    // any work is done on it. With 100 chosen items and a
                                    // non-matching SoftwareAs, at most 29 are handled, and the
                                    // status last reads 29 of 100.
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    // Per-item try. An item that throws is skipped silently.
                                    // Because the progress update sits inside the same block, the
                                    // bar and the status do not move for that item.
                                    try
                                    {
                                        //Add MAPI Message in New Folder.
                                        pstTargetFolder.AddMessage(msg);
                                        //Show the Task Description.
                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                // progressBar1.Maximum is the number of chosen items,
                                                // set before the export starts.
                                                progressBar1.Value = x;
                                                // With a null subject only the bar moves, and the
                                                // status keeps the previous item's text.
                                                if (msg.Subject != null)
                                                {
                                                    // The status line is table entry 6852, the counter,
                                                    // " of ", the total, table entry 6886, the subject
                                                    // and table entry 6898. For the third of ten items
                                                    // it carries "3 of 10".
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                            catch
                            { }
                        }
                        else if (exportFormat == StringTable.Get(6906))
                        {
                            // Output goes to a subfolder of exportPath named after SelectedFolder
                            // with path characters and underscores removed. Inbox\Old_Mail becomes
                            // InboxOldMail, so nested source folders end up side by side.
                            string folderExportPath = exportPath + @"\" + RemovePathCharacters(SelectedFolder);
                            System.IO.Directory.CreateDirectory(folderExportPath);
                            try
                            {
                                int x = 0;
                                int y = ExportItemIndex.Count;
                                foreach (int n in ExportItemIndex)
                                {
                                    if (isCancelExport == 1) break;
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // The file name is the subject with characters that
                                        // Windows rejects in names removed, followed by the
                                        // counter x. A null or empty subject leaves only the
                                        // counter, giving a name such as 7.msg.
                                        string fileNameString = msg.Subject;

                                        if (string.IsNullOrEmpty(fileNameString))
                                        {
                                            fileNameString = "";
                                        }

                                        fileNameString = fileNameString.Replace("/", "");
                                        fileNameString = fileNameString.Replace(@"\", "");
                                        fileNameString = fileNameString.Replace("?", "");
                                        fileNameString = fileNameString.Replace(":", "");
                                        fileNameString = fileNameString.Replace("*", "");
                                        fileNameString = fileNameString.Replace(@"\", "");
                                        fileNameString = fileNameString.Replace("/", "");
                                        fileNameString = fileNameString.Replace("<", "");
                                        fileNameString = fileNameString.Replace(">", "");
                                        fileNameString = fileNameString.Replace("|", "");

                                        // Only the subject part is shortened, to at most 25
                                        // characters. With a 240-character folder path, a
                                        // 60-character subject and x = 3, the length 240 + 1 + 60
                                        // + 1 = 302 exceeds 250, and the name becomes the first 25
                                        // subject characters followed by 3. Subjects of 25
                                        // characters or fewer stay as they are.
                                        if (StringLength(folderExportPath + @"\" + fileNameString + x.ToString()) > 250)
                                        {
                                            fileNameString = fileNameString.Substring(0, Math.Min(25, fileNameString.Length));
                                        }

                                        // The counter in the name keeps files apart when subjects
                                        // repeat. The .msg extension is fixed here, and Save gets
                                        // no options, unlike the EMLX and HTML branches.
                                        msg.Save(folderExportPath + @"\" + fileNameString + x.ToString() + ".msg");

                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar1.Value = x;
                                                if (msg.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            catch
                            { }
                        }
                        else if (exportFormat == StringTable.Get(6484))
                        {
                            string folderExportPath = exportPath + @"\" + RemovePathCharacters(SelectedFolder);
                            System.IO.Directory.CreateDirectory(folderExportPath);
                            try
                            {
                                int x = 0;
                                int y = ExportItemIndex.Count;
                                foreach (int n in ExportItemIndex)
                                {
                                    if (isCancelExport == 1) break;
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // Items whose lower-cased message class contains any of
                                        // the five listed table strings are left out. They still
                                        // count toward x and move the progress bar, because the
                                        // status update sits outside this test, so the numbers in
                                        // file names skip their positions.
                                        if (!msg.MessageClass.ToLower().Contains(StringTable.Get(772)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(874)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(850)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(810)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(6964)))
                                        {
                                            string fileNameString = msg.Subject;

                                            if (string.IsNullOrEmpty(fileNameString))
                                            {
                                                fileNameString = "";
                                            }


                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("?", "");
                                            fileNameString = fileNameString.Replace(":", "");
                                            fileNameString = fileNameString.Replace("*", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace("<", "");
                                            fileNameString = fileNameString.Replace(">", "");
                                            fileNameString = fileNameString.Replace("|", "");

                                            if (StringLength(folderExportPath + @"\" + fileNameString + x.ToString()) > 250)
                                            {
                                                fileNameString = fileNameString.Substring(0, Math.Min(25, fileNameString.Length));
                                            }


                                            // Only HTML and plain bodies reach the EML file, so
                                            // an RTF body is handed on as its HTML form.
                                            string strBodyType = "";
                                            string strBody = "";

                                            if (msg.BodyType == BodyContentType.Html)
                                            {
                                                strBodyType = "text/html";
                                                strBody = msg.BodyHtml;
                                            }

                                            else if (msg.BodyType == BodyContentType.PlainText)
                                            {
                                                strBodyType = "text/plain";
                                                strBody = msg.Body;
                                            }

                                            else
                                            {
                                                strBodyType = "text/html";
                                                // If this conversion throws, the whole item is
                                                // skipped by the per-item catch, and no EML file is
                                                // written for it.
                                                strBody = new MarkupConverter.MarkupConverter1().ConvertRtfToHtml(msg.BodyRtf);
                                            }

                                            string strAttachmentFiles = "";

                                            // Each attachment is written to the temp folder under
                                            // its own file name, and the paths are joined with
                                            // ";". CreateEmlFile splits on ";" again. Two
                                            // attachments with the same name share one temp path,
                                            // so the later one overwrites the earlier.
                                            if (msg.Attachments.Count > 0)
                                            {
                                                foreach (MapiAttachment attachment in msg.Attachments)
                                                {
                                                    try
                                                    {
                                                        // GetFileName drops any directory part of the stored
                                                        // attachment name, so each attachment lands directly
                                                        // in the system temp folder before CreateEmlFile
                                                        // reads it back.
                                                        var atchFileNames = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(attachment.FileName);

                                                        //save attachment file with the help of ByteArray .
                                                        ByteArrayToFile(atchFileNames, attachment.BinaryData);
                                                        //strAttachmentFile name save in string format.
                                                        strAttachmentFiles += atchFileNames + ";";
                                                    }
                                                    catch
                                                    { }
                                                }
                                            }

                                            // The sender becomes "Name<address>" when an address
                                            // exists, so the "<" split in CreateEmlFile can
                                            // separate the two parts.
                                            string strSenderInfo = msg.SenderName;
                                            if (msg.SenderEmailAddress != "" && msg.SenderEmailAddress != null)
                                            {
                                                strSenderInfo += "<" + msg.SenderEmailAddress + ">";
                                            }


                                            string strTo = "";
                                            string strCC = "";
                                            string strBCC = "";

                                            // Each recipient is added as "Name<address>;".
                                            // CreateEmlFile splits first on ";" and then on
                                            // "<". A recipient whose type is not To, Cc or Bcc is
                                            // dropped.
                                            foreach (MapiRecipient recipient in msg.Recipients)
                                            {
                                                if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                                                {
                                                    strTo += recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                                }


                                                if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                                                {
                                                    strCC += recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                                }

                                                if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                                                {
                                                    strBCC += recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
                                                }
                                            }

                                            // The counter x in the name keeps files apart when
                                            // subjects repeat, as in the other branches.
                                            CreateEmlFile(folderExportPath + @"\" + fileNameString + x.ToString() + ".eml", msg.Headers.ToString(),
                                             strBody, strBodyType, strAttachmentFiles, strSenderInfo, strTo, strCC, strBCC, msg.DeliveryTime.ToString(), msg.Subject);
                                        }


                                        // Runs for filtered and written items alike, so the bar
                                        // reaches the number of items visited, not the number of
                                        // files made.
                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar1.Value = x;
                                                if (msg.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            catch
                            { }
                        }
                        else if (exportFormat == StringTable.Get(7044))
                        {
                            // Like the other branches, except that the folder path also has every
                            // occurrence of table entry 1878 replaced by an underscore.
                            string folderExportPath = exportPath + @"\" + RemovePathCharacters(SelectedFolder);
                            folderExportPath = folderExportPath.Replace(StringTable.Get(1878), "_");
                            DirectoryInfo di = System.IO.Directory.CreateDirectory(folderExportPath);
                            // The combined file takes its name from the created folder's own name
                            // after four more replacements, and it sits inside that folder, as in
                            // Folder\Folder.rtf.
                            String rtfFileName = di.Name.Replace(StringTable.Get(6916), "_").Replace(@"\", "_").Replace(StringTable.Get(6940), "_").Replace(StringTable.Get(1878), "_");
                            string rtfFilePath = folderExportPath + @"\" + rtfFileName + ".rtf";
                            // Opened once per run and closed after the loop. StreamWriter replaces
                            // any existing file at this path, and items are appended in
                            // ExportItemIndex order.
                            rtfWriter = new StreamWriter(rtfFilePath);

                            try
                            {
                                int x = 0;
                                int y = ExportItemIndex.Count;


                                foreach (int n in ExportItemIndex)
                                {
                                    if (isCancelExport == 1) break;
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        if (!msg.MessageClass.ToLower().Contains(StringTable.Get(772)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(874)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(850)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(810)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(6964)))
                                        {

                                            string fileNameString = msg.Subject;

                                            if (string.IsNullOrEmpty(fileNameString))
                                            {
                                                fileNameString = "";
                                            }


                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("?", "");
                                            fileNameString = fileNameString.Replace(":", "");
                                            fileNameString = fileNameString.Replace("*", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace("<", "");
                                            fileNameString = fileNameString.Replace(">", "");
                                            fileNameString = fileNameString.Replace("|", "");

                                            if (StringLength(folderExportPath + @"\" + fileNameString + x.ToString()) > 250)
                                            {
                                                fileNameString = fileNameString.Substring(0, Math.Min(25, fileNameString.Length));
                                            }

                                            string emlFileName = folderExportPath + @"\" + fileNameString + x.ToString() + ".eml";
                                            // Each item is first saved as a temporary EML file
                                            // next to the combined file. The text read back from
                                            // that file is what goes into the combined file.
                                            msg.Save(emlFileName, SaveOptions.DefaultEml);
                                            try
                                            {
                                                // If Save produced no file, the item adds nothing to
                                                // the combined file but still counts in the status.
                                                if (System.IO.File.Exists(emlFileName))
                                                {
                                                    string itemHeader = StringTable.Get(7076);
                                                    StreamReader emlReader = new StreamReader(emlFileName);
                                                    string emlContent = emlReader.ReadToEnd();
                                                    emlReader.Close();
                                                    // Each item is written as the header string, a
                                                    // separator, the EML text and the separator again.
                                                    // The EML file is then deleted, so only the combined
                                                    // file remains, together with any attachment
                                                    // folders.
                                                    rtfWriter.Write(itemHeader);
                                                    rtfWriter.Write(StringTable.Get(7094));
                                                    rtfWriter.Write(emlContent);
                                                    rtfWriter.Write(StringTable.Get(7094));
                                                    System.IO.File.Delete(emlFileName);
                                                }
                                            }
                                            catch
                                            { }
                                            // With "Add Attachments" ticked, the item's attachments are
                                            // saved as child files in a folder named like the item.
                                            if (checkBoxAddAttachmentCheck && msg.Attachments.Count > 0)
                                            {
                                                // The attachment folder has the same name as the
                                                // deleted EML file without its extension, for
                                                // example Report5 for Report5.eml. Attachments with
                                                // equal file names replace each other there, and the
                                                // result of ByteArrayToFile is not checked.
                                                string attachmentFolder = folderExportPath + @"\" + fileNameString + x.ToString();
                                                System.IO.Directory.CreateDirectory(attachmentFolder);
                                                foreach (MapiAttachment attachment in msg.Attachments)
                                                {
                                                    ByteArrayToFile(attachmentFolder + @"\" + System.IO.Path.GetFileName(attachment.FileName), attachment.BinaryData);
                                                }
                                            }
                                        }
                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar1.Value = x;
                                                if (msg.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            catch
                            { }

                            // Reached whether the loop ended normally, by cancel or by the 29-item
                            // stop, so the file holds every item written so far.
                            rtfWriter.Close();
                        }
                        else if (exportFormat == StringTable.Get(7102))
                        {
                            // Same folder and name rules as the MSG branch. The extension comes
                            // from table entry 7114 and the format from the EmlxFormat save
                            // options.
                            string folderExportPath = exportPath + @"\" + RemovePathCharacters(SelectedFolder);
                            System.IO.Directory.CreateDirectory(folderExportPath);
                            try
                            {
                                int x = 0;
                                int y = ExportItemIndex.Count;
                                foreach (int n in ExportItemIndex)
                                {
                                    if (isCancelExport == 1) break;
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        if (!msg.MessageClass.ToLower().Contains(StringTable.Get(772)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(874)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(850)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(810)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(6964)))
                                        {


                                            string fileNameString = msg.Subject;

                                            if (string.IsNullOrEmpty(fileNameString))
                                            {
                                                fileNameString = "";
                                            }


                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("?", "");
                                            fileNameString = fileNameString.Replace(":", "");
                                            fileNameString = fileNameString.Replace("*", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace("<", "");
                                            fileNameString = fileNameString.Replace(">", "");
                                            fileNameString = fileNameString.Replace("|", "");

                                            if (StringLength(folderExportPath + @"\" + fileNameString + x.ToString()) > 250)
                                            {
                                                fileNameString = fileNameString.Substring(0, Math.Min(25, fileNameString.Length));
                                            }

                                            msg.Save(folderExportPath + @"\" + fileNameString + x.ToString() + StringTable.Get(7114), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                        }
                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar1.Value = x;
                                                if (msg.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                            catch
                            { }
                        }
                        else if (exportFormat == "text/html")
                        {
                            string folderExportPath = exportPath + @"\" + RemovePathCharacters(SelectedFolder);
                            System.IO.Directory.CreateDirectory(folderExportPath);
                            try
                            {
                                int x = 0;
                                int y = ExportItemIndex.Count;
                                foreach (int n in ExportItemIndex)
                                {
                                    if (isCancelExport == 1) break;
                                    MapiMessage msg = tempMessageList[n];
                                    x++;
                                    if (SoftwareAs != StringTable.Get(6732) && x > 29)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        if (!msg.MessageClass.ToLower().Contains(StringTable.Get(772)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(874)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(850)) && !msg.MessageClass.ToLower().Contains(StringTable.Get(810)) &&
                            !msg.MessageClass.ToLower().Contains(StringTable.Get(6964)))
                                        {


                                            string fileNameString = msg.Subject;

                                            if (string.IsNullOrEmpty(fileNameString))
                                            {
                                                fileNameString = "";
                                            }


                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("?", "");
                                            fileNameString = fileNameString.Replace(":", "");
                                            fileNameString = fileNameString.Replace("*", "");
                                            fileNameString = fileNameString.Replace(@"\", "");
                                            fileNameString = fileNameString.Replace("/", "");
                                            fileNameString = fileNameString.Replace("<", "");
                                            fileNameString = fileNameString.Replace(">", "");
                                            fileNameString = fileNameString.Replace("|", "");

                                            if (StringLength(folderExportPath + @"\" + fileNameString + x.ToString()) > 250)
                                            {
                                                fileNameString = fileNameString.Substring(0, Math.Min(25, fileNameString.Length));
                                            }

                                            // Saved with DefaultHtml options under the extension
                                            // from table entry 7128.
                                            msg.Save(folderExportPath + @"\" + fileNameString + x.ToString() + StringTable.Get(7128), SaveOptions.DefaultHtml);
                                        }

                                        if (lblStatus.InvokeRequired)
                                        {
                                            lblStatus.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar1.Value = x;
                                                if (msg.Subject != null)
                                                {
                                                    lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (msg.Subject != null)
                                            {
                                                lblStatus.Text = StringTable.Get(6852) + x + @" of " + y + StringTable.Get(6886) + msg.Subject + StringTable.Get(6898);
                                            }
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                            catch
                            { }
                        }
                    }

                    // Runs after every format, before the completion message, so the store file is
                    // written out when the user is told. For the file formats pstStore may be null,
                    // and the resulting exception is swallowed inside ReleaseStore.
                    ReleaseStore();
                    // A cancelled run ends here: its dialog has closed, so nothing is reset or
                    // reported as done.
                    if (isCancelExport == 1) return;

                    // Completion step: it resets the controls, shows the finished message and,
                    // once that is dismissed, opens exportPath in the shell. Because
                    // MessageBox.Show runs inside Invoke, the worker waits until the user closes
                    // the box.
                    if (buttonExport.InvokeRequired)
                    {
                        buttonExport.Invoke(new MethodInvoker(delegate
                        {
                            buttonExport.Enabled = true;
                            progressBar1.Value = 0;
                            LinkLabelShowErrorLogs.Text = "";
                            panelExportRunning.Visible = false;
                            loadingCircleMBOX.Active = false;
                            checkBoxAddAttachment.Enabled = true;

                            lblStatus.Text = StringTable.Get(7142);
                            MessageBox.Show(StringTable.Get(7142), pd.pd_title);

                            System.Diagnostics.Process.Start(exportPath);
                        }));
                    }
                    else
                    {
                        buttonExport.Enabled = true;
                        progressBar1.Value = 0;
                        LinkLabelShowErrorLogs.Text = "";
                        panelExportRunning.Visible = false;
                        loadingCircleMBOX.Active = false;
                        checkBoxAddAttachment.Enabled = false;

                        lblStatus.Text = StringTable.Get(7142);
                        MessageBox.Show(StringTable.Get(7142), pd.pd_title);

                        System.Diagnostics.Process.Start(exportPath);
                    }
                }
                catch
                {
                }
            }
        }
        // remove the special characters
        private string RemovePathCharacters(string text)
        {
            text = text.Replace("/", "");
            text = text.Replace(@"\", "");
            text = text.Replace("?", "");
            text = text.Replace(":", "");
            text = text.Replace("*", "");
            text = text.Replace("/", "");
            text = text.Replace("<", "");
            text = text.Replace(">", "");
            text = text.Replace("|", "");


            return text.Replace("_", string.Empty);


        }
        // writes a byte array to a file
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                // Open file for writing
                System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write);
                // Writes a block of bytes to this stream using data from
                // a byte array.
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                // close file stream
                _FileStream.Close();

                return true;
            }
            catch (Exception _Exception)
            {
                // Error
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }
            // error occured, return false
            return false;
        }

        //geting folder full path here 
        public string initFolder(string FolderPath)
        {
            try
            {
                // Split uses the Notes separator, so "Inbox\Work" yields two levels. An empty
                // segment is looked up and created like any other name.
                string[] folds = FolderPath.Split('\\');
                Aspose.Email.Storage.Pst.FolderInfo currentFolder = pstStore.RootFolder;
                foreach (string fold in folds)
                {
                    if (pstStore != null)
                    {
                        try
                        {
                            IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> subFolders = currentFolder.EnumerateFolders();
                            bool isfound = false;
                            foreach (Aspose.Email.Storage.Pst.FolderInfo subdir in subFolders)
                            {
                                if (subdir.DisplayName == fold)
                                {
                                    isfound = true;
                                    currentFolder = subdir;
                                }
                            }

                            if (!isfound)
                            {
                                // Each newly created folder becomes the parent for the next
                                // segment, so a missing path is built level by level.
                                currentFolder = currentFolder.AddSubFolder(fold);
                            }
                        }
                        catch { }
                    }
                }
                // After a swallowed failure on one segment, the walk continues from the same
                // parent. The folder stored here can therefore sit higher in the tree than the
                // full path asks for.
                pstTargetFolder = currentFolder;
            }
            catch
            {

            }
            return pstTargetFolder.RetrieveFullPath();
        }
        /// <summary>
        /// Creates a Unicode store at Path, or opens the existing file, and keeps it in pstStore
        /// for the rest of the run. Because getPSTPath picks a fresh name, the create branch is the
        /// usual one.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!System.IO.File.Exists(Path))
            {
                pstStore = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                pstStore = PersonalStorage.FromFile(Path, true);
            }


            // An empty store name leaves the default display name and adds no predefined folders.
            if (PSTStoreName != "")
            {
                pstStore.Store.ChangeDisplayName(PSTStoreName);
                // The seven predefined folders are created in order inside one try, so a failure
                // on one skips all those after it.
                try
                {
                    pstStore.CreatePredefinedFolder(StringTable.Get(332), StandardIpmFolder.Appointments);
                    pstStore.CreatePredefinedFolder(StringTable.Get(260), StandardIpmFolder.Contacts);
                    pstStore.CreatePredefinedFolder(StringTable.Get(498), StandardIpmFolder.Journal);
                    pstStore.CreatePredefinedFolder(StringTable.Get(54), StandardIpmFolder.Inbox);
                    pstStore.CreatePredefinedFolder(StringTable.Get(7272), StandardIpmFolder.Outbox);
                    pstStore.CreatePredefinedFolder(StringTable.Get(134), StandardIpmFolder.SentItems);
                    pstStore.CreatePredefinedFolder(StringTable.Get(244), StandardIpmFolder.Tasks);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Disposing the PersonalStorage closes the store file. Any exception is swallowed,
        /// including the one raised when no store was opened, as in the file-format branches.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pstStore.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the folder chain for folderPath under the store root, reusing folders whose
        /// display name matches. First, each of five pairs of accepted FolderType values is mapped
        /// to one table value, and any other value passes through unchanged. The method returns the
        /// root folder's full path, which LoadData does not use.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {
            string[] folds = folderPath.Split('\\');
            if (FolderType == StringTable.Get(7288) || FolderType == StringTable.Get(790))
            {
                FolderType = StringTable.Get(352);
            }
            else if (FolderType == StringTable.Get(7314) || FolderType == StringTable.Get(886))
            {
                FolderType = StringTable.Get(7334);
            }
            else if (FolderType == StringTable.Get(602) || FolderType == StringTable.Get(874))
            {
                FolderType = StringTable.Get(614);
            }
            else if (FolderType == StringTable.Get(420) || FolderType == StringTable.Get(7362))
            {
                FolderType = StringTable.Get(434);
            }
            else if (FolderType == StringTable.Get(2032) || FolderType == StringTable.Get(772))
            {
                FolderType = StringTable.Get(280);
            }

            Aspose.Email.Storage.Pst.FolderInfo currentFolder = pstStore.RootFolder;
            foreach (string fold in folds)
            {
                if (pstStore != null)
                {
                    try
                    {
                        IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> subFolders = currentFolder.EnumerateFolders();
                        bool isfound = false;
                        foreach (Aspose.Email.Storage.Pst.FolderInfo subdir in subFolders)
                        {
                            if (subdir.DisplayName == fold)
                            {
                                isfound = true;
                                currentFolder = subdir;
                            }
                        }

                        if (!isfound)
                        { 
                            // With no type given, the first folder that must be created picks one
                            // from its own name. Because FolderType is then set, every deeper
                            // folder created in the same call gets that type too. For a path of
                            // two new levels whose first name equals table entry 54, both levels
                            // get the type from entry 1826.
                            if (FolderType == "")
                            {
                                if (fold == StringTable.Get(54))
                                {
                                    FolderType = StringTable.Get(1826);
                                }
                                else if (fold == StringTable.Get(260))
                                {
                                    FolderType = StringTable.Get(280);
                                }
                                else if (fold == StringTable.Get(332))
                                {
                                    FolderType = StringTable.Get(352);
                                }
                                else if (fold == StringTable.Get(498))
                                {
                                    FolderType = StringTable.Get(7334);
                                }
                                else if (fold == StringTable.Get(420))
                                {
                                    FolderType = StringTable.Get(434);
                                }
                                else if (fold == StringTable.Get(7374))
                                {
                                    FolderType = StringTable.Get(614);
                                }
                                else
                                {
                                    FolderType = StringTable.Get(1826);
                                }
                            }

                            // A segment that fails here is skipped, and the walk goes on from the
                            // same parent, as in initFolder.
                            currentFolder = currentFolder.AddSubFolder(fold, FolderType);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return pstStore.RootFolder.RetrieveFullPath();
        }

        // build an EML file from the message parts
        private string CreateEmlFile(string emlPath, string EmlHeaders, string bodyString, string strBodyType,
          string attachString, string SenderInfo, string ToInfo, string CcInfo,
         string BccInfo, string sentDateInfo, string Subject)
        {
            // Builds an EML file by hand from the parts gathered in LoadData. Every step has its
            // own try block, so bad addresses or dates only leave that header out. emlPath is returned
            // whether or not the file was written.
            string attachFilename = "";
            try
            {
                // The Mime object builds the message tree. MainEntity is the top part: it carries
                // the address, date and subject headers, and its children hold the attachments and
                // the body.
                Mime mimeMessage = new Mime();

                MimeEntity entity = mimeMessage.MainEntity;

                // To     
                entity.To = new AddressList();

                ToInfo.Trim();

                if (ToInfo != "")
                {
                    try
                    {
                        string[] ToInfoList = ToInfo.Split(';');
                        foreach (string ToInfoItem in ToInfoList)
                        {
                            if (ToInfoItem != "")
                            {
                                string[] username_domain = System.Text.RegularExpressions.Regex.Split(ToInfoItem, "<");
                                int username_domain_count = 0;
                                string ToPeopleName = "";
                                string ToPeopleEmail = "";
                                username_domain_count = username_domain.Length;
                                if (username_domain_count == 1)
                                {
                                    MailboxAddress mail = new MailboxAddress(ToInfoItem);
                                    if (mail.DisplayName == "")
                                    {
                                        // An entry without a display name is shown by its address
                                        // instead.
                                        mail.DisplayName = mail.EmailAddress;
                                    }
                                    entity.To.Add(mail);
                                }
                                else
                                {
                                    if (username_domain_count > 1)
                                    {
                                        ToPeopleName = username_domain[0];
                                        ToPeopleName = ToPeopleName.Replace(@"''", "");
                                        ToPeopleName = ToPeopleName.Replace(@"<", "");
                                        ToPeopleName = ToPeopleName.Replace(@"~", "");
                                        ToPeopleName = ToPeopleName.Replace(@"/", StringTable.Get(7056));
                                        ToPeopleName = ToPeopleName.Trim();
                                        ToPeopleEmail = username_domain[1];
                                        ToPeopleEmail = ToPeopleEmail.Replace(@">", StringTable.Get(7056));
                                    }
                                    // When the cleaned name equals the address part, the
                                    // single-argument MailboxAddress is used, so the same text is
                                    // not written twice.
                                    if (ToPeopleName == ToPeopleEmail)
                                    {
                                        MailboxAddress mail = new MailboxAddress(ToPeopleName);
                                        if (mail.DisplayName == "")
                                        {
                                            mail.DisplayName = mail.EmailAddress;
                                        }
                                        entity.To.Add(mail);
                                    }
                                    else
                                    {

                                        // The try wraps the whole loop, so a failure on one
                                        // recipient drops it and every To entry after it, while
                                        // earlier ones stay.
                                        entity.To.Add(new MailboxAddress(ToPeopleName, ToPeopleEmail));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }


                // Cc
                entity.Cc = new AddressList();

                CcInfo.Trim();

                if (CcInfo != "")
                {
                    try
                    {
                        // Same parsing as the To list, applied to the Cc string. A failure on one
                        // entry drops the remaining Cc entries.
                        string[] CcInfoList = CcInfo.Split(';');
                        foreach (string CcInfoItem in CcInfoList)
                        {
                            if (CcInfoItem != "")
                            {
                                string[] username_domain = System.Text.RegularExpressions.Regex.Split(CcInfoItem, "<");
                                int username_domain_count = 0;
                                string CcPeopleName = "";
                                string CcPeopleEmail = "";
                                username_domain_count = username_domain.Length;
                                if (username_domain_count == 1)
                                {
                                    MailboxAddress mail = new MailboxAddress(CcInfoItem);
                                    if (mail.DisplayName == "")
                                    {
                                        mail.DisplayName = mail.EmailAddress;
                                    }
                                    entity.Cc.Add(mail);
                                }
                                else
                                {
                                    if (username_domain_count > 1)
                                    {
                                        CcPeopleName = username_domain[0];
                                        CcPeopleName = CcPeopleName.Replace(@"''", "");
                                        CcPeopleName = CcPeopleName.Replace(@"<", "");
                                        CcPeopleName = CcPeopleName.Replace(@"~", "");
                                        CcPeopleName = CcPeopleName.Replace(@"/", StringTable.Get(7056));
                                        CcPeopleName = CcPeopleName.Trim();
                                        CcPeopleEmail = username_domain[1];
                                        CcPeopleEmail = CcPeopleEmail.Replace(@">", StringTable.Get(7056));
                                    }
                                    if (CcPeopleName == CcPeopleEmail)
                                    {
                                        MailboxAddress mail = new MailboxAddress(CcPeopleName);
                                        if (mail.DisplayName == "")
                                        {
                                            mail.DisplayName = mail.EmailAddress;
                                        }
                                        entity.Cc.Add(mail);
                                    }
                                    else
                                    {
                                        entity.Cc.Add(new MailboxAddress(CcPeopleName, CcPeopleEmail));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }

                // Bcc
                entity.Bcc = new AddressList();
                BccInfo.Trim();

                if (BccInfo != "")
                {
                    try
                    {
                        // Same parsing again for the Bcc string, with the same rule that one
                        // failure drops the rest of the list.
                        string[] BccInfoList = BccInfo.Split(';');
                        foreach (string BccInfoItem in BccInfoList)
                        {
                            if (BccInfoItem != "")
                            {
                                string[] username_domain = System.Text.RegularExpressions.Regex.Split(BccInfoItem, "<");
                                int username_domain_count = 0;
                                string BccPeopleName = "";
                                string BccPeopleEmail = "";
                                username_domain_count = username_domain.Length;
                                if (username_domain_count == 1)
                                {
                                    MailboxAddress mail = new MailboxAddress(BccInfoItem);
                                    if (mail.DisplayName == "")
                                    {
                                        mail.DisplayName = mail.EmailAddress;
                                    }
                                    entity.Bcc.Add(mail);
                                }
                                else
                                {
                                    if (username_domain_count > 1)
                                    {
                                        BccPeopleName = username_domain[0];
                                        BccPeopleName = BccPeopleName.Replace(@"''", "");
                                        BccPeopleName = BccPeopleName.Replace(@"<", "");
                                        BccPeopleName = BccPeopleName.Replace(@"~", "");
                                        BccPeopleName = BccPeopleName.Replace(@"/", StringTable.Get(7056));
                                        BccPeopleName = BccPeopleName.Trim();
                                        BccPeopleEmail = username_domain[1];
                                        BccPeopleEmail = BccPeopleEmail.Replace(@">", StringTable.Get(7056));
                                    }
                                    if (BccPeopleName == BccPeopleEmail)
                                    {
                                        MailboxAddress mail = new MailboxAddress(BccPeopleName);
                                        if (mail.DisplayName == "")
                                        {
                                            mail.DisplayName = mail.EmailAddress;
                                        }
                                        entity.Bcc.Add(mail);
                                    }
                                    else
                                    {
                                        entity.Bcc.Add(new MailboxAddress(BccPeopleName, BccPeopleEmail));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }


                // SenderInfo                
                if (SenderInfo != "")
                {
                    try
                    {
                        entity.From = new AddressList();
                        SenderInfo.Trim();
                        // From uses the same split, but a single-part entry, or a name equal to
                        // its address, is passed as both name and address instead of being parsed.
                        string[] FromInfoList = SenderInfo.Split(';');
                        foreach (string FromInfoItem in FromInfoList)
                        {
                            if (FromInfoItem != "")
                            {
                                string[] username_domain = System.Text.RegularExpressions.Regex.Split(FromInfoItem, "<");
                                int username_domain_count = 0;
                                username_domain_count = username_domain.Length;
                                if (username_domain_count == 1)
                                {
                                    entity.From.Add(new MailboxAddress(FromInfoItem, FromInfoItem));
                                }
                                else
                                {
                                    string FromPeopleName = "";
                                    string FromPeopleEmail = "";
                                    if (username_domain_count > 1)
                                    {
                                        FromPeopleName = username_domain[0];
                                        FromPeopleName = FromPeopleName.Replace(@"''", "");
                                        FromPeopleName = FromPeopleName.Replace(@"<", "");
                                        FromPeopleName = FromPeopleName.Replace(@"~", "");
                                        FromPeopleName = FromPeopleName.Replace(@"/", StringTable.Get(7056));
                                        FromPeopleName = FromPeopleName.Trim();
                                        FromPeopleEmail = username_domain[1];
                                        FromPeopleEmail = FromPeopleEmail.Replace(@">", StringTable.Get(7056));
                                    }
                                    if (FromPeopleName == FromPeopleEmail)
                                    {
                                        entity.From.Add(new MailboxAddress(FromPeopleName, FromPeopleName));
                                    }
                                    else
                                    {
                                        entity.From.Add(new MailboxAddress(FromPeopleName, FromPeopleEmail));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }


                // SendTimeInfo                
                if (sentDateInfo != null && sentDateInfo != "")
                {
                    try
                    {
                        // The value is DeliveryTime.ToString() from LoadData, and DateTime.Parse
                        // reads it back in the same current culture. A string that does not parse
                        // leaves the Date header unset.
                        entity.Date = System.DateTime.Parse(sentDateInfo);
                    }
                    catch
                    { }
                }

                //Subject
                if (Subject != null)
                {
                    // A null subject leaves the header unset, while an empty one is written as it
                    // is.
                    entity.Subject = Subject;
                }

                try
                {
                    // The top part is multipart/mixed. Attachments are added first and the body
                    // last, so in the file the body follows the attachments.
                    entity.ContentType = MediaType_enum.Multipart_mixed;

                    if (attachString != "")
                    {
                        // attachString holds temp-file paths each ending in ';'. Empty pieces are
                        // skipped, and each file is read into a base64 part named after its file
                        // name. A failure here drops the remaining attachments.
                        string[] strPaths = System.Text.RegularExpressions.Regex.Split(attachString, ";");
                        foreach (string strPath in strPaths)
                        {
                            if (strPath != "")
                            {
                                attachFilename = System.IO.Path.GetFileName(strPath);
                                MimeEntity attachmentNode = entity.ChildEntities.Add();
                                attachmentNode.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentNode.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentNode.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;

                                attachmentNode.ContentDisposition_FileName = attachFilename;

                                attachmentNode.DataFromFile(strPath);
                            }
                        }
                    }
                }
                catch { }

                // A separate try, so a failed attachment loop still lets the body part be added. A
                // body type other than the two handled leaves an empty child part.
                try
                {
                    MimeEntity bodyNode = entity.ChildEntities.Add();

                    if (strBodyType == "text/plain")
                    {
                        bodyNode.ContentType = MediaType_enum.Text_plain;
                        bodyNode.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyNode.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyNode.DataText = bodyString;
                    }
                    else if (strBodyType == "text/html")
                    {
                        bodyNode.ContentType = MediaType_enum.Text_html;
                        bodyNode.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyNode.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyNode.DataText = bodyString;
                    }
                }
                catch { }

                // The file is written only here, after all parts are built. If this throws, no
                // file is left behind, but the path is still returned.
                mimeMessage.ToFile(emlPath);
            }
            catch { }
            return emlPath;
        }

        //function for convert HTML to Plain Text only 
        public static string ConvertHtmlToText(string source)
        {
            // Static and string-only: three plain replacements, then 34 regular-expression
            // replacements, all but the first case-insensitive, each applied to the previous
            // output in a fixed order taken from StringTable, then a clean-up loop. A null source
            // throws here.
            var result = source.Replace(StringTable.Get(7394), StringTable.Get(7056));
            result = result.Replace(StringTable.Get(7400), StringTable.Get(7056));
            result = result.Replace(StringTable.Get(7406), string.Empty);
            result = Regex.Replace(result, StringTable.Get(7412), StringTable.Get(7056));
            result = Regex.Replace(result, StringTable.Get(7424), StringTable.Get(7462), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7478), StringTable.Get(7528), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7546), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7588), StringTable.Get(7630), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7650), StringTable.Get(7704), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7726), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7776), StringTable.Get(7816), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7834), StringTable.Get(7886), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7906), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7952), StringTable.Get(7406), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(7986), StringTable.Get(7094), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8014), StringTable.Get(7094), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8042), StringTable.Get(8078), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8090), StringTable.Get(8078), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8124), StringTable.Get(8156), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8164), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8182), StringTable.Get(7056), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8198), StringTable.Get(8214), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8224), StringTable.Get(6922), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8244), StringTable.Get(748), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8264), StringTable.Get(8282), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8294), StringTable.Get(1878), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(6922), StringTable.Get(6922), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(748), StringTable.Get(748), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8312), StringTable.Get(8328), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8338), StringTable.Get(8352), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8362), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8386), StringTable.Get(8156), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8410), StringTable.Get(8434), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8442), StringTable.Get(8466), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8474), StringTable.Get(8498), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8506), StringTable.Get(8156), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(8530), StringTable.Get(8498), RegexOptions.IgnoreCase);
            string junkString = StringTable.Get(8548);
            string junkString1 = StringTable.Get(8558);
            // The bound is read again on each pass, so it follows result.Length as the
            // replacements shorten it. Pass k replaces the two base strings each extended k times
            // by their append strings, so ever longer runs are caught. The work grows with the
            // square of the text length.
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(junkString, StringTable.Get(8156));
                result = result.Replace(junkString1, StringTable.Get(8572));
                junkString += StringTable.Get(7394);
                junkString1 += StringTable.Get(7406);

            }

            return result;
        }

        public string RemoveSpecialCharacters(string str)
        {
            // Every match of the pattern at table entry 8584 becomes table entry 7056.
            // RegexOptions.Compiled builds the pattern into code, which costs time on first use
            // and pays off on repeated calls.
            return Regex.Replace(str, StringTable.Get(8584), StringTable.Get(7056), RegexOptions.Compiled);
        }

        /// <summary>
        /// Depth-first, pre-order search that compares each node's FullPath, which joins the
        /// ancestor texts with the TreeView's PathSeparator. It returns the first match, or null
        /// when nothing matches, including for an empty collection.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode foundNode = null;
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                {
                    return node;
                }
                if (node.Nodes.Count > 0)
                {
                    foundNode = GetNodeFromPath(node.Nodes, path);
                }
                if (foundNode != null)
                {
                    return foundNode;
                }
            }
            return null;
        }

        //count string
        private int StringLength(string text)
        {
            int length = 0;

            try
            {
                // A null text gives 0 through the caught exception instead of throwing.
                length = text.Length;
            }
            catch
            {

            }

            return length;
        }

        private void ButtonBrowser_Click(object sender, System.EventArgs e)
        {
            // Each OK creates a new dated subfolder below the chosen folder and points exportPath
            // at it. Cancel leaves exportPath as it was, so Export stays blocked if nothing was
            // chosen before.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();

            if (result == DialogResult.OK)
            {
                // A trailing "\" is kept on exportPath, so later joins with @"\" produce a double
                // separator, which Windows accepts.
                exportPath = fbd.SelectedPath;
                // The current time in the current culture's format, with slashes, colons and
                // spaces removed and hyphens turned into underscores. It is joined to the chosen
                // path with table entry 8624 between them, so its exact shape depends on the
                // culture.
                string todaydatetime = System.DateTime.Now.ToString();
                todaydatetime = todaydatetime.Replace(@"/", "");
                todaydatetime = todaydatetime.Replace(":", "");
                todaydatetime = todaydatetime.Replace(" ", "");
                todaydatetime = todaydatetime.Replace(@"-", "_");
                todaydatetime = todaydatetime.Replace(@"-", "_");
                exportPath = exportPath + StringTable.Get(8624) + todaydatetime + @"\";
                // Created right away, so the folder exists even if no export follows.
                Directory.CreateDirectory(exportPath);
                textBoxBrowserFolderPath.Text = exportPath;
            }
        }

        /// <summary>
        /// The parameter is not used. The store goes into exportPath under DestinationStoreName. If
        /// that file already exists, the current time with some characters stripped is added before
        /// the extension, so an earlier export is not reused.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            // The extension comes from table entry 8646, and the folder is exportPath, so each
            // Browse gives a new folder and usually a fresh file name.
            string pstPath = exportPath + @"\" + DestinationStoreName + StringTable.Get(8646);
            if (System.IO.File.Exists(pstPath))
            {
                // Removes the characters given by table entries 6916, 1878 and 6940, plus
                // backslashes, from the current time, then places the result between the store
                // name and the extension.
                string todaydatetime = System.DateTime.Now.ToString();
                todaydatetime = todaydatetime.Replace(StringTable.Get(6916), "");
                todaydatetime = todaydatetime.Replace(@"\", "");
                todaydatetime = todaydatetime.Replace(StringTable.Get(1878), "");
                todaydatetime = todaydatetime.Replace(StringTable.Get(6940), "");
                pstPath = exportPath + @"\" + DestinationStoreName + todaydatetime + StringTable.Get(8646);
            }
            return pstPath;
        }

        /// <summary>
        /// CheckedChanged fires for both the option being checked and the one being cleared.
        /// exportFormat keeps whichever handler ran last.
        /// </summary>
        private void RadioAsPST_CheckedChanged(object sender, System.EventArgs e)
        {
            exportFormat = StringTable.Get(6474);
        }

        private void RadioAsEMLX_CheckedChanged(object sender, System.EventArgs e)
        {
            // Like the other option handlers, this one writes a fixed key. LoadData compares
            // exportFormat against the same table entry to choose the EMLX branch.
            exportFormat = StringTable.Get(7102);
        }

        private void RadioAsRTF_CheckedChanged(object sender, EventArgs e)
        {
            exportFormat = StringTable.Get(7044);
        }

        private void RadioAsEML_CheckedChanged(object sender, System.EventArgs e)
        {
            exportFormat = StringTable.Get(6484);
        }

        private void RadioAsMsg_CheckedChanged(object sender, System.EventArgs e)
        {
            exportFormat = StringTable.Get(6906);
        }

        private void RadioAsHTML_CheckedChanged(object sender, System.EventArgs e)
        {
            // The HTML key is the literal text/html instead of a table entry, and LoadData
            // compares against the same literal.
            exportFormat = "text/html";
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Asks Yes/No first. On Yes it sets isCancelExport and closes the form. The worker is
            // not stopped directly: it sees the flag at its next item, and a cancelled LoadData
            // returns after ReleaseStore without the completion message.
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(StringTable.Get(8658), StringTable.Get(8706), MessageBoxButtons.YesNo);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                isCancelExport = 1;
                try
                {
                    if ((ExportItemThread.ThreadState).ToString() == (ThreadState.Running).ToString() && ExportItemThread != null)
                    {
                        ExportItemThread.Suspend();
                        ExportItemThrdStrt = null;
                    }
                }
                catch

                {
                }
                // Close also raises FormClosing, which sets the flag again before the dialog goes
                // away.
                this.Close();
            }


        }

        //Form closing (cross button)
        private void RightExportItems_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing the dialog stops a running export as Cancel does.
            isCancelExport = 1;
            try
            {
                if ((ExportItemThread.ThreadState).ToString() == (ThreadState.Running).ToString() && ExportItemThread != null)
                {
                    ExportItemThread.Suspend();
                    ExportItemThrdStrt = null;
                }
            }
            catch
            {

            }
        }

        private void radioAllItems_CheckedChanged(object sender, EventArgs e)
        {
            // Builds the positions 0 to Count - 1 from tempMessageList, so every message is
            // exported in list order: three messages give [0, 1, 2]. The handler also fires when
            // this option is cleared, and whichever item handler runs last decides the list.
            List<int> listItemIndex = new List<int>();
            int iItemCount = 0;
            foreach (MapiMessage Messages in tempMessageList)
            {
                listItemIndex.Add(iItemCount);
                iItemCount++;
            }
            ExportItemIndex = listItemIndex;
        }

        private void radioSelectedItems_CheckedChanged(object sender, EventArgs e)
        {
            List<int> listItemIndex = new List<int>();
            // SelectedIndices gives row positions in the list view. Each one is turned into text,
            // parsed back and used as a position in tempMessageList, in the order the collection
            // returns them. No selection gives an empty list, and then Export writes nothing.
            ListView.SelectedIndexCollection selectedIndices = objectListView1.SelectedIndices;
            int iItemCount;
            foreach (object selectedIndex in selectedIndices)
            {
                iItemCount = int.Parse(selectedIndex.ToString());
                listItemIndex.Add(iItemCount);
            }
            ExportItemIndex = listItemIndex;
        }

        private void RightExportItems_Load(object sender, EventArgs e)
        {
            // radioAllItems is checked in the designer before its handler is attached, so that
            // handler has not run. Load builds the same all-items list, so Export has positions
            // from the start.
            List<int> listItemIndex = new List<int>();
            int iItemCount = 0;
            foreach (MapiMessage Messages in tempMessageList)
            {
                listItemIndex.Add(iItemCount);
                iItemCount++;
            }
            ExportItemIndex = listItemIndex;
        }

        private void radioCheckedItems_CheckedChanged(object sender, EventArgs e)
        {
            List<int> listItemIndex = new List<int>();
            IList lstCheckedObject = objectListView1.CheckedObjects;
            int iItemCount;
            // Checked rows give their index through clsMessageHeader.no, which the loaders count
            // from 1. A row of any other type throws an InvalidCastException here.
            foreach (clsMessageHeader header in lstCheckedObject)
            {
                iItemCount = header.no - 1;
                listItemIndex.Add(iItemCount);
            }
            ExportItemIndex = listItemIndex;
        }

        private void linkLabelSelectAttachments_Click(object sender, EventArgs e)
        {
            // Opens SMTPConfigration modally with the source file list and sqldata. When it
            // closes, its nscnList replaces the stored one only if it is non-empty, so closing it
            // without a choice keeps the earlier list.
            SMTPConfigration smtpConfigration = new SMTPConfigration();
            smtpConfigration.sourceFileListData = sourceFileListData;
            smtpConfigration.sqldata = sqldata;
            smtpConfigration.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            smtpConfigration.FormClosed += new System.Windows.Forms.FormClosedEventHandler((object ob, System.Windows.Forms.FormClosedEventArgs args) =>
            {
                if (smtpConfigration.nscnList != null && smtpConfigration.nscnList.Count > 0)
                {
                    nscnList = smtpConfigration.nscnList;
                }
            });
            smtpConfigration.ShowDialog();
        }

        private void linkLabelSelectAttachments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Forwards to the Click handler with null arguments, which that handler does not read.
            linkLabelSelectAttachments_Click(null, null);
        }
    }
}
