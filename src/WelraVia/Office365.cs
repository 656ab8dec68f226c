/*
 * Moves the folders of one or more Lotus Notes source databases into an Exchange mailbox over EWS,
 * either Office 365 or an on-premises server, from a Windows Forms dialog. On load it turns each
 * source's FolderList entries into a checkable tree. The login button checks the credentials on a
 * separate thread and, if they work, starts a BackgroundWorker that runs LoadData. LoadData walks
 * every checked folder and calls NSFDataExport, which finds or creates the target Exchange folder
 * and sends the Notes view to the contact, calendar, task or mail exporter. Those exporters read
 * documents through the Notes COM classes, build Aspose MAPI objects or a MIME file under
 * tempPath, and save them through the shared static ExchangeService in exservices. Much state
 * travels through instance fields (database, folderList, exportersForBody, DestinationStoreName)
 * that LoadData sets for each source file before exporting it.
 */
namespace WelraVia
{
    using Aspose.Email.Mapi;
    using Aspose.Email.Storage.Pst;
    using Domino;
    using Microsoft.Exchange.WebServices.Data;
    using MRG.Controls.UI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using TextProcessing;

    public class Office365 : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBoxForLogin;
        private Button LoginButton;
        private Button cancelButton;
        private Label UserLabel;
        private Label PasswordLabel;
        private TextBox PasswordTextBox;
        private TextBox UserTextBox;
        private Label UserExchangeLabel;
        private Label exchangeStatusLabel;
        private RadioButton RadioNormalLogin;
        private RadioButton radioButtonDomain;
        private Label label1;
        private TreeView TreeViewNotesDB;
        private GroupBox groupBoxForExchange;
        private Label ExportMessageLabel;
        private ProgressBar ExportMessageProgressBar;
        private ImageList imageList1;
        private Button buttonMigrate;
        private TextBox textBoxHost;
        private Label label2;
        private ComboBox cbVersion;
        private PictureBox pictureBox2;
        private Panel panel1;
        private LoadingCircle loadingCircle1;
        private Label labelText;
        private Label label4;
        private GroupBox groupBoxPlan;
        private CheckBox checkBoxUnmappedEmployee;
        private LinkLabel linkSMTP;
        /// <summary>
        /// IsNodeChecked searches this list by FullPath; the constructor creates it empty.
        /// </summary>
        private List<System.Windows.Forms.TreeNode> _checkedNode;
        /// <summary>
        /// Holds either "Office365" or "Normal", and Connect picks the endpoint and version
        /// handling from it. The Office365 radio handler and the on-premises branch of
        /// LoginButton_Click set it.
        /// </summary>
        private string _loginType;
        private string exchangeServer;
        /// <summary>
        /// _userName, _password, _version and _host are written by CheckLogin and read by Connect
        /// on the login thread. The thread start delegate takes no arguments, so these fields are
        /// how the thread gets its inputs.
        /// </summary>
        private string _userName;
        private string _password;
        private string _version;
        private string _host;
        /// <summary>
        /// Written on the login thread by Connect and LoginThread, and read on the UI thread only
        /// after CheckLogin has waited for that thread to end.
        /// </summary>
        private bool _isLoggedIn;
        private PersonalStorage PstI;
        /// <summary>
        /// Target folder of the latest NSFDataExport call; each export overwrites it.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder ExchangeFolder;
        /// <summary>
        /// DXL exporter of the current source file, set by LoadData and used by extactDXLBody;
        /// while it is null that method returns an empty body.
        /// </summary>
        private NotesDXLExporter exportersForBody;
        /// <summary>
        /// A single service shared by all instances and by the static upload helpers. LoginThread
        /// clears it and Connect replaces it, and every later upload uses the replacement.
        /// </summary>
        public static ExchangeService exservices = new ExchangeService();
        /// <summary>
        /// Set by both buttons that close the form. MessageString2ExchangeMessage checks it before
        /// each message and stops; the contact, task and calendar exporters do not read it.
        /// </summary>
        private bool _isCancelled;
        /// <summary>
        /// Copied from checkBoxUnmappedEmployee at the start of LoadData. When it is true, nsfEmail
        /// passes Notes canonical names through the CSV mapping in nscnList.
        /// </summary>
        private bool isUnmapped;
        private bool isDXLConvert;
        /// <summary>
        /// Notes-name-to-SMTP mapping returned by the CSV mapping dialog; it stays null until that
        /// dialog returns a non-empty list.
        /// </summary>
        private List<NSSMTPCN> _nscn;
        private List<sourceFileList> _sourceFileList;
        private TreeView _treeView;
        private string InstallType;
        private string SourcePath;
        private string _destinationStoreName;
        /// <summary>
        /// Working folder list shared by the tree builder and the export loop. Exchange_Load and
        /// LoadData each point it at the current source file's list before using it.
        /// </summary>
        private List<FolderList> _folderList;
        private NotesSession session;
        /// <summary>
        /// Notes database the exporters read views from; when it is null they do nothing.
        /// </summary>
        private NotesDatabase _database;
        private Product _pd;
        private string _plan;
        /// <summary>
        /// Prefix for temporary files. Strings are appended to it directly, so it needs a trailing
        /// path separator.
        /// </summary>
        private string _tempPath;
        private SQLData _sqldata;

        /// <summary>
        /// Standard designer disposal. components owns the ImageList, so disposing it releases the
        /// tree icons; the base call then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Its event wiring links the rest of the class: the button captioned
        /// "Next" runs LoginButton_Click, the one captioned "Test" runs cancelButton_Click,
        /// "Migrate" runs buttonMigrate_Click, the link opens the SMTP mapping dialog, tree checks
        /// cascade through TreeViewNotesDB_AfterCheck, and Load runs Exchange_Load. The Office365
        /// radio button starts checked with the host and version inputs disabled, which matches the
        /// constructor's _loginType.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365));
            this.groupBoxForLogin = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbVersion = new System.Windows.Forms.ComboBox();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.RadioNormalLogin = new System.Windows.Forms.RadioButton();
            this.radioButtonDomain = new System.Windows.Forms.RadioButton();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.UserTextBox = new System.Windows.Forms.TextBox();
            this.UserLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.LoginButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TreeViewNotesDB = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.UserExchangeLabel = new System.Windows.Forms.Label();
            this.exchangeStatusLabel = new System.Windows.Forms.Label();
            this.groupBoxForExchange = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonMigrate = new System.Windows.Forms.Button();
            this.ExportMessageLabel = new System.Windows.Forms.Label();
            this.ExportMessageProgressBar = new System.Windows.Forms.ProgressBar();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBoxPlan = new System.Windows.Forms.GroupBox();
            this.linkSMTP = new System.Windows.Forms.LinkLabel();
            this.checkBoxUnmappedEmployee = new System.Windows.Forms.CheckBox();
            this.groupBoxForLogin.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxForExchange.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBoxPlan.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxForLogin
            // 
            this.groupBoxForLogin.Controls.Add(this.label2);
            this.groupBoxForLogin.Controls.Add(this.cbVersion);
            this.groupBoxForLogin.Controls.Add(this.textBoxHost);
            this.groupBoxForLogin.Controls.Add(this.label1);
            this.groupBoxForLogin.Controls.Add(this.RadioNormalLogin);
            this.groupBoxForLogin.Controls.Add(this.radioButtonDomain);
            this.groupBoxForLogin.Controls.Add(this.PasswordTextBox);
            this.groupBoxForLogin.Controls.Add(this.UserTextBox);
            this.groupBoxForLogin.Controls.Add(this.UserLabel);
            this.groupBoxForLogin.Controls.Add(this.PasswordLabel);
            this.groupBoxForLogin.Controls.Add(this.cancelButton);
            this.groupBoxForLogin.Controls.Add(this.LoginButton);
            this.groupBoxForLogin.Location = new System.Drawing.Point(235, 86);
            this.groupBoxForLogin.Name = "groupBoxForLogin";
            this.groupBoxForLogin.Size = new System.Drawing.Size(487, 222);
            this.groupBoxForLogin.TabIndex = 0;
            this.groupBoxForLogin.TabStop = false;
            this.groupBoxForLogin.Text = "Settings";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Enabled = false;
            this.label2.Location = new System.Drawing.Point(20, 98);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Exchange Version";
            // 
            // cbVersion
            // 
            this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersion.Enabled = false;
            this.cbVersion.FormattingEnabled = true;
            this.cbVersion.Items.AddRange(new object[] {
            "Exchange2007_SP1",
            "Exchange2010",
            "Exchange2010_SP1",
            "Exchange2010_SP2",
            "Exchange2013",
            "Exchange2013_SP1"});
            this.cbVersion.Location = new System.Drawing.Point(151, 95);
            this.cbVersion.Name = "cbVersion";
            this.cbVersion.Size = new System.Drawing.Size(314, 21);
            this.cbVersion.TabIndex = 11;
            // 
            // textBoxHost
            // 
            this.textBoxHost.Enabled = false;
            this.textBoxHost.Location = new System.Drawing.Point(151, 62);
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.Size = new System.Drawing.Size(314, 20);
            this.textBoxHost.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(20, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Exchange Hostname";
            // 
            // radioNormalLogin
            // 
            this.RadioNormalLogin.AutoSize = true;
            this.RadioNormalLogin.Location = new System.Drawing.Point(285, 29);
            this.RadioNormalLogin.Name = "radioNormalLogin";
            this.RadioNormalLogin.Size = new System.Drawing.Size(107, 17);
            this.RadioNormalLogin.TabIndex = 7;
            this.RadioNormalLogin.Text = "Exchange On Prem";
            this.RadioNormalLogin.UseVisualStyleBackColor = true;
            this.RadioNormalLogin.CheckedChanged += new System.EventHandler(this.RadioNormalLogin_CheckedChanged);
            // 
            // radioButtonDomain
            // 
            this.radioButtonDomain.AutoSize = true;
            this.radioButtonDomain.Checked = true;
            this.radioButtonDomain.Location = new System.Drawing.Point(34, 29);
            this.radioButtonDomain.Name = "radioButtonDomain";
            this.radioButtonDomain.Size = new System.Drawing.Size(117, 17);
            this.radioButtonDomain.TabIndex = 6;
            this.radioButtonDomain.TabStop = true;
            this.radioButtonDomain.Text = "Office365 Login";
            this.radioButtonDomain.UseVisualStyleBackColor = true;
            this.radioButtonDomain.CheckedChanged += new System.EventHandler(this.radioButtonDomain_CheckedChanged_1);
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(151, 158);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(314, 20);
            this.PasswordTextBox.TabIndex = 5;
            this.PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // UserTextBox
            // 
            this.UserTextBox.Location = new System.Drawing.Point(151, 128);
            this.UserTextBox.Name = "UserTextBox";
            this.UserTextBox.Size = new System.Drawing.Size(314, 20);
            this.UserTextBox.TabIndex = 4;
            // 
            // UserLabel
            // 
            this.UserLabel.AutoSize = true;
            this.UserLabel.Location = new System.Drawing.Point(20, 131);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Size = new System.Drawing.Size(62, 13);
            this.UserLabel.TabIndex = 3;
            this.UserLabel.Text = "Host/Domain";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Location = new System.Drawing.Point(20, 161);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(116, 13);
            this.PasswordLabel.TabIndex = 2;
            this.PasswordLabel.Text = "Exchange Password:";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(311, 184);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(84, 32);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Test";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // LoginButton
            // 
            this.LoginButton.Location = new System.Drawing.Point(151, 184);
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Size = new System.Drawing.Size(154, 32);
            this.LoginButton.TabIndex = 0;
            this.LoginButton.Text = "Next";
            this.LoginButton.UseVisualStyleBackColor = true;
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TreeViewNotesDB);
            this.groupBox1.Location = new System.Drawing.Point(2, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 548);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Selection";
            // 
            // TreeViewNotesDB
            // 
            this.TreeViewNotesDB.CheckBoxes = true;
            this.TreeViewNotesDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewNotesDB.FullRowSelect = true;
            this.TreeViewNotesDB.HideSelection = false;
            this.TreeViewNotesDB.ImageIndex = 0;
            this.TreeViewNotesDB.ImageList = this.imageList1;
            this.TreeViewNotesDB.Location = new System.Drawing.Point(3, 16);
            this.TreeViewNotesDB.Name = "TreeViewNotesDB";
            this.TreeViewNotesDB.SelectedImageIndex = 0;
            this.TreeViewNotesDB.Size = new System.Drawing.Size(221, 529);
            this.TreeViewNotesDB.TabIndex = 21;
            this.TreeViewNotesDB.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewNotesDB_AfterCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder.ico");
            this.imageList1.Images.SetKeyName(1, "page_white_edit.ico");
            this.imageList1.Images.SetKeyName(2, "page_white_star.ico");
            this.imageList1.Images.SetKeyName(3, "contacts.ico");
            this.imageList1.Images.SetKeyName(4, "email.ico");
            this.imageList1.Images.SetKeyName(5, "goals.ico");
            this.imageList1.Images.SetKeyName(6, "goals.ico");
            this.imageList1.Images.SetKeyName(7, "calendar.ico");
            this.imageList1.Images.SetKeyName(8, "page_white_star.ico");
            this.imageList1.Images.SetKeyName(9, "envelope_star.ico");
            this.imageList1.Images.SetKeyName(10, "mailbox_images.gif");
            // 
            // UserExchangeLabel
            // 
            this.UserExchangeLabel.AutoSize = true;
            this.UserExchangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.UserExchangeLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.UserExchangeLabel.Location = new System.Drawing.Point(540, 61);
            this.UserExchangeLabel.Name = "UserExchangeLabel";
            this.UserExchangeLabel.Size = new System.Drawing.Size(90, 13);
            this.UserExchangeLabel.TabIndex = 3;
            this.UserExchangeLabel.Text = "Not Logged Into";
            // 
            // exchangeStatusLabel
            // 
            this.exchangeStatusLabel.AutoSize = true;
            this.exchangeStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.exchangeStatusLabel.ForeColor = System.Drawing.Color.Green;
            this.exchangeStatusLabel.Location = new System.Drawing.Point(626, 61);
            this.exchangeStatusLabel.Name = "exchangeStatusLabel";
            this.exchangeStatusLabel.Size = new System.Drawing.Size(92, 13);
            this.exchangeStatusLabel.TabIndex = 4;
            this.exchangeStatusLabel.Text = "Not Logged In";
            // 
            // groupBoxForExchange
            // 
            this.groupBoxForExchange.Controls.Add(this.label4);
            this.groupBoxForExchange.Controls.Add(this.panel1);
            this.groupBoxForExchange.Controls.Add(this.buttonMigrate);
            this.groupBoxForExchange.Controls.Add(this.ExportMessageLabel);
            this.groupBoxForExchange.Controls.Add(this.ExportMessageProgressBar);
            this.groupBoxForExchange.Location = new System.Drawing.Point(232, 409);
            this.groupBoxForExchange.Name = "groupBoxForExchange";
            this.groupBoxForExchange.Size = new System.Drawing.Size(490, 181);
            this.groupBoxForExchange.TabIndex = 5;
            this.groupBoxForExchange.TabStop = false;
            this.groupBoxForExchange.Text = "Export Data To Office365";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "File Name";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.loadingCircle1);
            this.panel1.Controls.Add(this.labelText);
            this.panel1.Location = new System.Drawing.Point(267, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 31);
            this.panel1.TabIndex = 23;
            this.panel1.Visible = false;
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(0, 3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 80;
            this.loadingCircle1.Size = new System.Drawing.Size(37, 24);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 15;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(38, 7);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(157, 13);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "File exported successfully !!";
            // 
            // buttonMigrate
            // 
            this.buttonMigrate.Location = new System.Drawing.Point(152, 112);
            this.buttonMigrate.Name = "buttonMigrate";
            this.buttonMigrate.Size = new System.Drawing.Size(101, 29);
            this.buttonMigrate.TabIndex = 2;
            this.buttonMigrate.Text = "Migrate";
            this.buttonMigrate.UseVisualStyleBackColor = true;
            this.buttonMigrate.Click += new System.EventHandler(this.buttonMigrate_Click);
            // 
            // ExportMessageLabel
            // 
            this.ExportMessageLabel.AutoSize = true;
            this.ExportMessageLabel.Location = new System.Drawing.Point(6, 60);
            this.ExportMessageLabel.Name = "ExportMessageLabel";
            this.ExportMessageLabel.Size = new System.Drawing.Size(52, 13);
            this.ExportMessageLabel.TabIndex = 1;
            this.ExportMessageLabel.Text = "File Name";
            // 
            // ExportMessageProgressBar
            // 
            this.ExportMessageProgressBar.Location = new System.Drawing.Point(6, 83);
            this.ExportMessageProgressBar.Name = "ExportMessageProgressBar";
            this.ExportMessageProgressBar.Size = new System.Drawing.Size(478, 22);
            this.ExportMessageProgressBar.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(2, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(723, 43);
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            // 
            // groupBoxPlan
            // 
            this.groupBoxPlan.Controls.Add(this.linkSMTP);
            this.groupBoxPlan.Controls.Add(this.checkBoxUnmappedEmployee);
            this.groupBoxPlan.Location = new System.Drawing.Point(238, 326);
            this.groupBoxPlan.Name = "groupBoxPlan";
            this.groupBoxPlan.Size = new System.Drawing.Size(480, 65);
            this.groupBoxPlan.TabIndex = 35;
            this.groupBoxPlan.TabStop = false;
            // 
            // linkSMTP
            // 
            this.linkSMTP.AutoSize = true;
            this.linkSMTP.Location = new System.Drawing.Point(6, 27);
            this.linkSMTP.Name = "linkSMTP";
            this.linkSMTP.Size = new System.Drawing.Size(254, 13);
            this.linkSMTP.TabIndex = 26;
            this.linkSMTP.TabStop = true;
            this.linkSMTP.Text = "Click here to Upload Email Address CSV File";
            this.linkSMTP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSMTP_LinkClicked);
            // 
            // checkBoxUnmappedEmployee
            // 
            this.checkBoxUnmappedEmployee.AutoSize = true;
            this.checkBoxUnmappedEmployee.Location = new System.Drawing.Point(10, 0);
            this.checkBoxUnmappedEmployee.Name = "checkBoxUnmappedEmployee";
            this.checkBoxUnmappedEmployee.Size = new System.Drawing.Size(215, 17);
            this.checkBoxUnmappedEmployee.TabIndex = 25;
            this.checkBoxUnmappedEmployee.Text = "Migrate Only Unmapped Employee ";
            this.checkBoxUnmappedEmployee.UseVisualStyleBackColor = true;
            // 
            // Office365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 605);
            this.Controls.Add(this.groupBoxPlan);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.groupBoxForExchange);
            this.Controls.Add(this.exchangeStatusLabel);
            this.Controls.Add(this.UserExchangeLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxForLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365";
            this.Text = "Office365";
            this.Load += new System.EventHandler(this.Exchange_Load);
            this.groupBoxForLogin.ResumeLayout(false);
            this.groupBoxForLogin.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBoxForExchange.ResumeLayout(false);
            this.groupBoxForExchange.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBoxPlan.ResumeLayout(false);
            this.groupBoxPlan.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// When true, MessageString2ExchangeMessage gets the body of non-MIME mail as HTML through
        /// extactDXLBody; otherwise it takes the Body item's plain text.
        /// </summary>
        public bool extactBodyByDXL
        {
            get { return isDXLConvert; }
            set { isDXLConvert = value; }
        }

        /// <summary>
        /// Read by ExtractSMTPAddress and set by the mapping dialog's close handler in
        /// smtpButton_Click.
        /// </summary>
        public List<NSSMTPCN> nscnList
        {
            get { return _nscn; }
            set { _nscn = value; }
        }

        /// <summary>
        /// Must be set before the form loads, because Exchange_Load iterates it without a null
        /// check; LoadData skips all work when it is null.
        /// </summary>
        public List<sourceFileList> sourceFileListData
        {
            get { return _sourceFileList; }
            set { _sourceFileList = value; }
        }

        public TreeView treeView
        {
            get { return _treeView; }
            set { _treeView = value; }
        }

        /// <summary>
        /// When it is "ExistingCompany", the contact and mail exports stop after 30 entries per
        /// view; the task and calendar exports apply the 30-entry cap in every other case instead.
        /// </summary>
        public string SoftwareAs
        {
            get { return InstallType; }
            set { InstallType = value; }
        }

        /// <summary>
        /// LoadData overwrites it with each source file's FileName, and it becomes the top segment
        /// of every Exchange folder path built for that file.
        /// </summary>
        public string DestinationStoreName
        {
            get { return _destinationStoreName; }
            set { _destinationStoreName = value; }
        }

        public string SourceOSTPath
        {
            get { return SourcePath; }
            set { SourcePath = value; }
        }

        public List<FolderList> folderList
        {
            get { return _folderList; }
            set { _folderList = value; }
        }

        public NotesSession session1
        {
            get { return session; }
            set { session = value; }
        }

        /// <summary>
        /// Set for each source file by LoadData. The exporters read views from it and extactDXLBody
        /// creates scratch documents in it.
        /// </summary>
        public NotesDatabase database
        {
            get { return _database; }
            set { _database = value; }
        }

        /// <summary>
        /// Supplies pd_title for message box captions, so it must be set before any validation or
        /// result message can appear.
        /// </summary>
        public Product pd
        {
            get { return _pd; }
            set { _pd = value; }
        }

        public string Plan
        {
            get { return _plan; }
            set { _plan = value; }
        }

        public string tempPath
        {
            get { return _tempPath; }
            set { _tempPath = value; }
        }

        /// <summary>
        /// Passed on to the SMTP mapping dialog.
        /// </summary>
        public SQLData sqldata
        {
            get { return _sqldata; }
            set { _sqldata = value; }
        }

        /// <summary>
        /// Defaults match the initially checked Office365 radio button, which maps to _loginType
        /// "Office365".
        /// </summary>
        public Office365()
        {
            // These fields are set before InitializeComponent. The designer sets
            // radioButtonDomain.Checked before attaching its handler, so no CheckedChanged runs
            // during construction and these defaults stand.
            _checkedNode = new List<System.Windows.Forms.TreeNode>();
            _loginType = "Office365";
            exchangeServer = "";
            _userName = "";
            _password = "";
            _version = "";
            _host = "";
            InitializeComponent();
        }

        /// <summary>
        /// For each source file it builds a tree under a head node whose key and caption are the
        /// file path. folderList is pointed at the file's list first because SetExchangeNotesDBTree
        /// reads that field. Writing the list back into ExportMessageFolderList gives LoadData the
        /// same objects, now with TreeNode set.
        /// </summary>
        private void Exchange_Load(object sender, EventArgs e)
        {
            foreach (sourceFileList item in sourceFileListData)
            {
                folderList = item.FolderList;
                // Image index 10 is the mailbox_images.gif entry of imageList1.
                System.Windows.Forms.TreeNode headNode = TreeViewNotesDB.Nodes.Add(item.FilePath, item.FilePath, 10, 10);

                SetExchangeNotesDBTree("Folder", headNode);
                item.ExportMessageFolderList = folderList;

                // The head node is checked only after its children exist, so the AfterCheck
                // cascade reaches them and every folder starts selected.
                headNode.Checked = true;
            }

            TreeViewNotesDB.ExpandAll();
            // FindString returns the first item that starts with the text. "Exchange2013" comes
            // before "Exchange2013_SP1" in the list, so the plain Exchange2013 entry is selected.
            cbVersion.SelectedIndex = cbVersion.FindString("Exchange2013");
        }

        /// <summary>
        /// Sets the cancel flag and closes the form; the flag stops only the mail export loop.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            _isCancelled = true;
            Close();
        }

        /// <summary>
        /// Maps a folder segment name, and in some cases the Notes item type, to an index in
        /// imageList1. The branches are tried from top to bottom and the first one that holds wins:
        /// "calendarfolder" gives 7 (calendar.ico) and any name not listed gives 10
        /// (mailbox_images.gif). itemType must not be null once the name tests before the first
        /// Contains call have failed.
        /// </summary>
        private int getFolderImage(string folderName, string itemType)
        {
            int Output = 0;
            // ProductName is the application's product name, so a segment equal to it gets the
            // folder icon at index 0.
            if (folderName == this.ProductName)
            {
                Output = 0;
            }
            else if (folderName == "iNotes_Contact" || folderName == "IPM_CONTACTS")
            {
                Output = 3;
            }
            else if (folderName == "iNotes_Task" || folderName == "IPM_TASKS")
            {
                Output = 10;
            }
            else if (folderName == "stationaryfolder")
            {
                Output = 9;
            }
            else if (folderName == "calendarfolder")
            {
                Output = 7;
            }
            else if (folderName == "contactsfolder")
            {
                Output = 5;
            }
            else if (folderName == "IPM_SENTMAIL")
            {
                Output = 10;
            }
            else if (folderName == "iNotes_Calendar")
            {
                Output = 4;
            }
            else if (folderName == "mailfolder" || itemType.Contains("Sent_SENTMAIL") || itemType.Contains("Inbox_INBOX"))
            {
                Output = 2;
            }
            else if (folderName == "iwfolder" || itemType.Contains("Sent_SENTMAIL") || itemType.Contains("Inbox_INBOX"))
            {
                Output = 1;
            }
            else if (folderName == "goalfolder" || itemType.Contains("bookmarks.ntf") || itemType.Contains("blog_responses.nsf"))
            {
                Output = 8;
            }
            else if (folderName == "Journal" || itemType.Contains("Instructions") || itemType.Contains("Journal"))
            {
                Output = 6;
            }
            else if (folderName == "Folder")
            {
                Output = 10;
            }
            else if (folderName == "savedsearchfolder" || folderName == "discussion" || folderName == "unix" || itemType.Contains("kanban") || itemType.Contains("xmlforms"))
            {
                Output = 9;
            }
            else if (folderName == "inbox")
            {
                Output = 10;
            }
            else if (folderName == "deferred_actions")
            {
                Output = 10;
            }
            else if (folderName == "IPM_WASTEBASKET")
            {
                Output = 10;
            }
            else
            {
                Output = 10;
            }

            return Output;
        }

        /// <summary>
        /// Looks up a Notes canonical name in the CSV mapping. On an exact match it returns the
        /// common name plus "<address>", or just the common name if no SMTP address is mapped.
        /// With no mapping list it always returns the common name. An unmatched name in a loaded
        /// list is returned unchanged.
        /// </summary>
        private string ExtractSMTPAddress(string inputstring)
        {
            string output = inputstring;

            try
            {
                string NotesAddress;

                if (nscnList != null)
                {
                    foreach (NSSMTPCN nscn in nscnList)
                    {
                        // The whole canonical name must match exactly, case included, and the
                        // first match ends the search.
                        if (nscn.cn_address != null && nscn.cn_address == inputstring)
                        {
                            // Only the part before the first '/' is kept, and then the CN= prefix
                            // is dropped. "CN=Sales Desk/OU=Ops/O=Org" becomes "Sales Desk", and
                            // with a mapped SMTP address A the result is "Sales Desk <A>".
                            NotesAddress = inputstring.Split('/')[0];

                            NotesAddress = NotesAddress.Replace("CN=", "");
                            NotesAddress = NotesAddress.Replace("cn=", "");

                            if (!string.IsNullOrEmpty(nscn.smtp_address))
                            {
                                output = NotesAddress + " <" + nscn.smtp_address + ">";
                            }
                            else
                            {
                                output = NotesAddress;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Without a mapping list every input is shortened the same way; an input with
                    // no '/' and no CN= comes back unchanged.
                    string NotesAddress1 = inputstring.Split('/')[0];

                    NotesAddress1 = NotesAddress1.Replace("CN=", "");
                    NotesAddress1 = NotesAddress1.Replace("cn=", "");

                    output = NotesAddress1;
                }
            }
            catch
            {
            }
            return output;
        }

        /// <summary>
        /// Adds the folders of the shared folderList under headNode as nested tree nodes and stores
        /// each entry's deepest node in its TreeNode. FileType "Folder" takes every entry that has
        /// a path; the other values also require item.type to contain a matching word, and their
        /// branches repeat the same steps. Exchange_Load passes "Folder".
        /// </summary>
        private void SetExchangeNotesDBTree(string FileType, System.Windows.Forms.TreeNode headNode)
        {
            // Path segments are separated by a backslash, and the same character ends each
            // accumulated node key.
            char FolderDirectoryStringSeparator = '\\';
            foreach (FolderList item in folderList)
            {
                if (FileType == "Folder")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    if (folderPath != null)
                    {
                        // The source file path is removed so that keys are relative to the head
                        // node. With head text "C:\a.nsf" and folderpath "C:\a.nsf\Inbox\Work",
                        // what remains is "\Inbox\Work", and its empty first segment is skipped
                        // below.
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] folder = folderPath.Split(FolderDirectoryStringSeparator);

                        foreach (string name in folder)
                        {
                            if (name != "")
                            {
                                // Conflict markers and stray slashes are stripped from the
                                // caption, and the cleaned name also forms the node key.
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                // fullPath grows one segment at a time, "Inbox\" and then
                                // "Inbox\Work\", so every node's key names its whole path below
                                // the head.
                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                // Find searches every level below headNode but only inside this
                                // head's subtree, so equal folder names under different source
                                // files stay separate.
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    // A new segment goes under the node made or found for the
                                    // previous segment, or under headNode if it is the first
                                    // segment.
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        // The item's TreeNode ends on its deepest segment, a new
                                        // node or one that already exists.
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    // An existing node is reused, so entries that share a parent
                                    // path share that parent's node.
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
                else if (FileType == "MailFile")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    // Same steps as the "Folder" branch, limited to entries whose type contains
                    // "mailfile" in any case.
                    if (folderPath != null && item.type.ToLower().Contains("MailFile".ToLower()))
                    {
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] mailFolder = folderPath.Split(FolderDirectoryStringSeparator);

                        foreach (string name in mailFolder)
                        {
                            if (name != "")
                            {
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
                else if (FileType == "MailBox")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    // Same steps, limited to entries whose type contains "mailbox" in any case.
                    if (folderPath != null && item.type.ToLower().Contains("MailBox".ToLower()))
                    {
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] mailFolder = folderPath.Split(FolderDirectoryStringSeparator);

                        foreach (string name in mailFolder)
                        {
                            if (name != "")
                            {
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
                else if (FileType == "MailJournal")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    // Same steps, limited to entries whose type contains "journal" in any case.
                    if (folderPath != null && item.type.ToLower().Contains("Journal".ToLower()))
                    {
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] mailFolder = folderPath.Split(FolderDirectoryStringSeparator);

                        foreach (string name in mailFolder)
                        {
                            if (name != "")
                            {
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
                else if (FileType == "contactsfolder")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    // Only item.type is lower-cased here, which works because the literal is
                    // already lower case, so the test matches "contactsfolder" in any case.
                    if (folderPath != null && item.type.ToLower().Contains("contactsfolder"))
                    {
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] mailFolder = folderPath.Split(FolderDirectoryStringSeparator);

                        foreach (string name in mailFolder)
                        {
                            if (name != "")
                            {
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
                else if (FileType == "calendarfolder")
                {
                    string fullPath = "";
                    System.Windows.Forms.TreeNode lastFolderNode = null;
                    string folderPath = item.folderpath;

                    // Same steps, limited to entries whose type contains "calendarfolder" in any
                    // case.
                    if (folderPath != null && item.type.ToLower().Contains("calendarfolder"))
                    {
                        folderPath = folderPath.Replace(headNode.Text, "");
                        string[] mailFolder = folderPath.Split(FolderDirectoryStringSeparator);
                        foreach (string name in mailFolder)
                        {
                            if (name != "")
                            {
                                string displayName = name.Replace("$Conflict", "");
                                displayName = displayName.Replace("/", "");
                                displayName = displayName.Replace("\\", "");

                                fullPath += displayName + FolderDirectoryStringSeparator;

                                int iconIndex = getFolderImage(displayName, item.type);
                                System.Windows.Forms.TreeNode[] Match = headNode.Nodes.Find(fullPath, true);

                                if (Match.Length == 0)
                                {
                                    if (lastFolderNode == null)
                                    {
                                        lastFolderNode = headNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                    else
                                    {
                                        lastFolderNode = lastFolderNode.Nodes.Add(fullPath, displayName, iconIndex, iconIndex);
                                        item.TreeNode = lastFolderNode;
                                    }
                                }
                                else
                                {
                                    item.TreeNode = lastFolderNode = Match[0];
                                }

                                lastFolderNode.Expand();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the inputs for the selected mode, runs the blocking CheckLogin, shows the
        /// result in exchangeStatusLabel and, when the login works, starts the export on a
        /// BackgroundWorker.
        /// </summary>
        private void LoginButton_Click(object sender, EventArgs e)
        {
            if (radioButtonDomain.Checked)
            {
                if (string.IsNullOrEmpty(UserTextBox.Text))
                {
                    MessageBox.Show("Please enter domain UserName.", pd.pd_title);
                    UserTextBox.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(PasswordTextBox.Text))
                {
                    MessageBox.Show("Please enter your Password.", pd.pd_title);
                    PasswordTextBox.Focus();
                    return;
                }

                // isValidEmail accepts only a bare address; a value such as "Name <addr>" fails.
                if (!isValidEmail(UserTextBox.Text))
                {
                    MessageBox.Show("Please enter valid email address.", pd.pd_title);
                    UserTextBox.Focus();
                    return;
                }

                // CheckLogin keeps pumping messages while it waits, so the wait cursor is the only
                // sign that a login is pending.
                Cursor = Cursors.WaitCursor;

                exchangeStatusLabel.Visible = true;
                exchangeStatusLabel.Text = "Logging in..";

                CheckLogin(UserTextBox.Text, PasswordTextBox.Text, cbVersion.Text, "");

                Cursor = Cursors.Default;

                // _isLoggedIn is what Connect set; the label text "Logged In.." is then the signal
                // the code below checks.
                if (_isLoggedIn)
                {
                    exchangeStatusLabel.Text = "Logged In..";
                    // The login group stays disabled until LoadData enables it again when the
                    // export ends.
                    groupBoxForLogin.Enabled = false;
                }
                else
                {
                    exchangeStatusLabel.Text = "Not Logged In";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(textBoxHost.Text))
                {
                    MessageBox.Show(this, "Please enter online Email address.", "Login Failed :(", MessageBoxButtons.OK);
                    textBoxHost.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(cbVersion.Text))
                {
                    MessageBox.Show("Please select Exchange Version.", pd.pd_title);
                    cbVersion.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(UserTextBox.Text))
                {
                    MessageBox.Show("Please enter your Password.", pd.pd_title);
                    UserTextBox.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(PasswordTextBox.Text))
                {
                    MessageBox.Show("Please enter Online Host URL.", pd.pd_title);
                    PasswordTextBox.Focus();
                    return;
                }

                Cursor = Cursors.WaitCursor;
                // This branch sets "Normal" itself instead of relying only on the radio handler.
                _loginType = "Normal";

                exchangeStatusLabel.Text = "Logging in..";

                // The host is a bare server name; Connect adds the scheme and the EWS path.
                CheckLogin(UserTextBox.Text, PasswordTextBox.Text, cbVersion.Text, textBoxHost.Text);

                Cursor = Cursors.Default;

                if (_isLoggedIn)
                {
                    exchangeStatusLabel.Text = "Logged In..";
                    groupBoxForLogin.Enabled = false;
                }
                else
                {
                    exchangeStatusLabel.Text = "Not Logged In";
                }
            }

            if (exchangeStatusLabel.Text == "Logged In..")
            {
                try
                {
                    // A new worker is created for each login and runs LoadData off the UI thread.
                    // No completion handler is attached, so LoadData itself restores the controls
                    // and marshals its UI updates through Invoke.
                    System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
                    backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                    backgroundWorker1.RunWorkerAsync();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // A failed login leaves the form open for another try; Connect has already shown
                // the exception text.
                MessageBox.Show("Login Failed, Please try again later.", pd.pd_title);
            }
        }

        private void CheckLogin(string user, string password, string version, string host)
        {
            _userName = user;
            _password = password;
            // Connect passes the version name to GetExchangeVersion.
            _version = version;
            _host = host;
            // Cleared first, so a thread that ends without setting it counts as a failed login.
            _isLoggedIn = false;
            exchangeServer = "";
            // The login runs on its own thread while the UI thread pumps messages every 100 ms.
            // This keeps the form responsive, but CheckLogin still does not return until the
            // thread ends, so callers can read _isLoggedIn straight after it.
            System.Threading.Thread CheckCredentialThread = new System.Threading.Thread(new System.Threading.ThreadStart(LoginThread));
            CheckCredentialThread.Start();

            while (CheckCredentialThread.IsAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Body of the login thread. It clears exservices before calling Connect; if _loginType is
        /// neither known value, Connect creates nothing and exservices stays null.
        /// </summary>
        private void LoginThread()
        {
            try
            {
                exservices = null;
                _isLoggedIn = Connect(_userName, _password, _host);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a new ExchangeService for the selected mode and tests the credentials by listing
        /// the folders under the mailbox's message folder root; any exception counts as a failed
        /// login. Its message boxes open on the login thread that calls it.
        /// </summary>
        private bool Connect(string user, string password, string host)
        {
            _isLoggedIn = false;

            try
            {
                if (_loginType == "Office365")
                {
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(user, password);
                    // Office 365 uses one fixed EWS endpoint and the default ExchangeService
                    // version; the user name, already checked as an email address, serves as the
                    // login.
                    exservices.Url = new Uri("https://outlook.office365.com/ews/exchange.asmx");
                    Mailbox mailbox = new Mailbox(user);
                    try
                    {
                        // A page size of Int32.MaxValue asks for all folders in one call; only
                        // whether the call succeeds matters here.
                        FolderView fv = new FolderView(Int32.MaxValue);
                        exservices.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, fv);

                        _isLoggedIn = true;
                    }
                    catch (Exception e)
                    {
                        // The message box opens on the login thread, and CheckLogin's wait loop
                        // keeps running until it is dismissed and the thread ends.
                        MessageBox.Show(e.Message);
                        _isLoggedIn = false;
                    }
                }

                if (_loginType == "Normal")
                {
                    // The version comes from the combo box text that CheckLogin stored, mapped by
                    // GetExchangeVersion.
                    ExchangeVersion exchangeVersion = GetExchangeVersion(_version);

                    exservices = new ExchangeService(exchangeVersion);
                    // Explicit credentials are used in place of the identity of the Windows user
                    // running the program.
                    exservices.UseDefaultCredentials = false;

                    exservices.Credentials = new WebCredentials(user, password);

                    exservices.Url = new Uri("https://" + host + "/EWS/exchange.asmx");
                    Mailbox mailbox = new Mailbox(user);
                    try
                    {
                        FolderView fv = new FolderView(Int32.MaxValue);
                        exservices.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, fv);

                        _isLoggedIn = true;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                        _isLoggedIn = false;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                _isLoggedIn = false;
            }

            return _isLoggedIn;
        }

        /// <summary>
        /// Maps the combo box item text to the EWS enum by exact, case-sensitive comparison.
        /// "Exchange2013" gives Exchange2013, and an empty or unknown string falls back to
        /// Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(string version)
        {
            ExchangeVersion exchangeVersion = new ExchangeVersion();

            if (version == "Exchange2007_SP1")
            {
                exchangeVersion = ExchangeVersion.Exchange2007_SP1;
            }
            else if (version == "Exchange2010")
            {
                exchangeVersion = ExchangeVersion.Exchange2010;
            }
            else if (version == "Exchange2010_SP1")
            {
                exchangeVersion = ExchangeVersion.Exchange2010_SP1;
            }
            else if (version == "Exchange2010_SP2")
            {
                exchangeVersion = ExchangeVersion.Exchange2010_SP2;
            }
            else if (version == "Exchange2013")
            {
                exchangeVersion = ExchangeVersion.Exchange2013;
            }
            else if (version == "Exchange2013_SP1")
            {
                exchangeVersion = ExchangeVersion.Exchange2013_SP1;
            }
            else
            {
                exchangeVersion = ExchangeVersion.Exchange2010_SP1;
            }

            return exchangeVersion;
        }

        /// <summary>
        /// Enables the host and version inputs only for the on-premises mode.
        /// </summary>
        private void radioButtonDomain_CheckedChanged_1(object sender, EventArgs e)
        {
            if (radioButtonDomain.Checked)
            {
                label2.Enabled = false;
                textBoxHost.Enabled = false;
                label1.Enabled = false;
                cbVersion.Enabled = false;
                // The Office365 radio button sets _loginType to "Office365" and its unchecked
                // state sets "Normal" (on premises); LoginButton_Click relies on this pairing.
                _loginType = "Office365";
            }
            else
            {
                label2.Enabled = true;
                textBoxHost.Enabled = true;
                label1.Enabled = true;
                cbVersion.Enabled = true;
                _loginType = "Normal";
            }
        }

        /// <summary>
        /// Closes the form without setting the cancel flag.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void radioButtonDomain_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the Checked state of the first tracked node whose FullPath equals fullPath, or false
        /// if none matches or the list is empty.
        /// </summary>
        private bool IsNodeChecked(string fullPath)
        {
            bool isChecked = false;

            foreach (System.Windows.Forms.TreeNode n in _checkedNode)
            {
                if (n.FullPath == fullPath)
                {
                    if (n.Checked)
                    {
                        isChecked = true;
                        break;
                    }
                    else
                    {
                        isChecked = false;
                        break;
                    }
                }
            }
            return isChecked;
        }

        /// <summary>
        /// Sets Checked on every descendant of treeNode, depth first. Every path returns false, so
        /// the early return never fires and the walk always covers the whole subtree; a node
        /// without children returns at once.
        /// </summary>
        private bool CheckAllChildNodes(System.Windows.Forms.TreeNode treeNode, bool nodeChecked)
        {
            if (treeNode.Nodes.Count == 0)
            {
                return false;
            }
            foreach (System.Windows.Forms.TreeNode node in treeNode.Nodes)
            {
                // Each assignment raises AfterCheck again, so TreeViewNotesDB_AfterCheck also
                // recurses from this child, and the explicit recursion below repeats the same
                // work.
                node.Checked = nodeChecked;
                if (CheckAllChildNodes(node, nodeChecked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uploads one .eml file into folderid. The raw bytes become the item's MIME content, so
        /// EWS reads headers, body and attachments from them. Every failure is swallowed, and
        /// nothing is uploaded for that message.
        /// </summary>
        private void Email2Exchange(Microsoft.Exchange.WebServices.Data.FolderId folderid, string emlPath)
        {
            try
            {
                EmailMessage email = new EmailMessage(exservices);

                using (FileStream fsSource = new FileStream(emlPath, FileMode.Open, FileAccess.Read))
                {
                    // The read loop handles short reads: it asks for the remaining count until all
                    // bytes have arrived or Read returns 0 at end of file.
                    byte[] bytes = new byte[fsSource.Length];
                    int numBytesToRead = (int)fsSource.Length;
                    int numBytesRead = 0;
                    while (numBytesToRead > 0)
                    {
                        int n = fsSource.Read(bytes, numBytesRead, numBytesToRead);
                        if (n == 0)
                            break;
                        numBytesRead += n;
                        numBytesToRead -= n;
                    }

                    // The UTF-8 charset argument tells EWS how to read the bytes.
                    email.MimeContent = new MimeContent("UTF-8", bytes);
                    fsSource.Close();
                }

                // The extended property with tag 0x0E07 is set to 1 before Save, so it goes out in
                // the same create request.
                Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition PR_MESSAGE_FLAGS = new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                email.SetExtendedProperty(PR_MESSAGE_FLAGS, 1);

                try
                {
                    email.Save(folderid);
                    // The file is deleted only after Save succeeds. The caller deletes the same
                    // path again afterwards, and File.Delete does not throw when the file is
                    // already gone.
                    System.IO.File.Delete(emlPath);
                }
                catch (Exception)
                {
                }

                email = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a random hex token: the 16 bytes of a new Guid are read as four 32-bit words and
        /// XOR-ed together. Words 0x1, 0x2, 0x4 and 0x8 give 0xF, formatted as "F". There is no
        /// zero padding, so the length varies from 1 to 8 characters.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            uint number = BitConverter.ToUInt32(bytes, 0) ^ BitConverter.ToUInt32(bytes, 4) ^ BitConverter.ToUInt32(bytes, 8) ^ BitConverter.ToUInt32(bytes, 12);
            return number.ToString("X");
        }

        /// <summary>
        /// Reads up to maxCount entries of a Notes contact view, copies the known Notes fields into
        /// an Aspose MapiContact, extracts $FILE attachments to disk and passes the contact to the
        /// static overload for upload. Progress moves on for every entry, including entries that
        /// failed.
        /// </summary>
        private void Contact2Exchange(string strNotesViewName, Microsoft.Exchange.WebServices.Data.Folder targetFolder)
        {
            try
            {
                int maxCount = 0;

                if (database != null)
                {
                    NotesView view = database.GetView(strNotesViewName);
                    NotesViewEntryCollection NC = view.AllEntries;

                    // Under "ExistingCompany" only the first 30 entries are taken: a view of 45
                    // gives maxCount 30, and one of 12 gives 12.
                    if (SoftwareAs == "ExistingCompany")
                    {
                        if (NC.Count > 30)
                        {
                            maxCount = 30;
                        }
                        else
                        {
                            maxCount = NC.Count;
                        }
                    }
                    else
                    {
                        maxCount = NC.Count;
                    }

                    // This runs on the BackgroundWorker thread, so control updates go through
                    // Invoke; the else path covers a direct call from the UI thread.
                    if (ExportMessageProgressBar.InvokeRequired)
                    {
                        ExportMessageProgressBar.Invoke(new MethodInvoker(delegate
                        {
                            ExportMessageProgressBar.Maximum = maxCount;
                        }));
                    }
                    else
                    {
                        ExportMessageProgressBar.Maximum = maxCount;
                    }

                    // GetNthEntry is 1-based, so the loop runs from 1 to maxCount, and i also
                    // serves as the progress value.
                    for (int i = 1; i <= maxCount; i++)
                    {
                        string htmlBody = "";

                        try
                        {
                            NotesViewEntry NE = NC.GetNthEntry(i);
                            string nickname = "";
                            string companyName = "";
                            string profession = "";
                            string department = "";
                            string homeAddress = "";
                            string body = "";
                            string spousename = "";
                            string children = "";
                            string businessPhone = "";
                            string businessFax = "";
                            string carPhone = "";
                            string business2Phone = "";
                            string homePhone = "";
                            string homeFax = "";
                            string homepage = "";
                            string workPostalCode = "";
                            string workCountry = "";
                            string homePostalCode = "";
                            string homecountry = "";
                            string birthday = "";
                            string displayname = "";
                            string emailAddress = "";
                            string firstname = "";
                            string phoneNumber = "";
                            string pager = "";
                            string weddingdate = "";
                            string initials = "";
                            string lastname = "";
                            string officestreet = "";
                            string offcity = "";
                            string officestate = "";
                            string streetAddress = "";
                            string homeCity = "";
                            string homeState = "";
                            string firstname2 = "";
                            string initials2 = "";
                            string lastname2 = "";
                            string Address = "";
                            string OtherAddress = "";
                            string workstreetAddress = "";
                            string attachmentNames = "";

                            NotesDocument doc = NE.Document;

                            if (NE != null)
                            {
                                try
                                {
                                    // GetAspItemValues joins multi-valued items with ';' and gives
                                    // "" for an empty item, so a field the document lacks simply
                                    // stays empty.
                                    htmlBody = GetAspItemValues(doc.GetItemValue("Body"));
                                    nickname = GetAspItemValues(doc.GetItemValue("NickName"));
                                    companyName = GetAspItemValues(doc.GetItemValue("CompanyName"));
                                    profession = GetAspItemValues(doc.GetItemValue("Profession"));
                                    department = GetAspItemValues(doc.GetItemValue("Department"));
                                    homeAddress = GetAspItemValues(doc.GetItemValue("HomeAddress"));
                                    body = GetAspItemValues(doc.GetItemValue("Comment"));
                                    spousename = GetAspItemValues(doc.GetItemValue("SpouseName"));
                                    children = GetAspItemValues(doc.GetItemValue("Children"));
                                    businessPhone = GetAspItemValues(doc.GetItemValue("OfficePhoneNumber"));
                                    businessFax = GetAspItemValues(doc.GetItemValue("OfficeFAXPhoneNumber"));
                                    carPhone = GetAspItemValues(doc.GetItemValue("CarPhoneNumber"));
                                    business2Phone = GetAspItemValues(doc.GetItemValue("OfficePhoneNumber2"));
                                    homePhone = GetAspItemValues(doc.GetItemValue("HomePhoneNumber"));
                                    homeFax = GetAspItemValues(doc.GetItemValue("HomeFAXPhoneNumber"));
                                    homepage = GetAspItemValues(doc.GetItemValue("HomeWebPage"));
                                    workPostalCode = GetAspItemValues(doc.GetItemValue("OfficeZIP"));
                                    workCountry = GetAspItemValues(doc.GetItemValue("OfficeCountry"));
                                    homePostalCode = GetAspItemValues(doc.GetItemValue("HomeZIP"));
                                    homecountry = GetAspItemValues(doc.GetItemValue("HomeCountry"));
                                    birthday = GetAspItemValues(doc.GetItemValue("Birthday"));
                                    displayname = GetAspItemValues(doc.GetItemValue("FullName"));
                                    emailAddress = GetAspItemValues(doc.GetItemValue("InternetAddress"));
                                    firstname = GetAspItemValues(doc.GetItemValue("FirstName"));
                                    phoneNumber = GetAspItemValues(doc.GetItemValue("PhoneNumber"));
                                    pager = GetAspItemValues(doc.GetItemValue("PagerNumber"));
                                    weddingdate = GetAspItemValues(doc.GetItemValue("WeddingDate"));
                                    initials = GetAspItemValues(doc.GetItemValue("MiddleInitial"));
                                    lastname = GetAspItemValues(doc.GetItemValue("LastName"));
                                    officestreet = GetAspItemValues(doc.GetItemValue("OfficeStreetAddress"));
                                    offcity = GetAspItemValues(doc.GetItemValue("OfficeCity"));
                                    officestate = GetAspItemValues(doc.GetItemValue("OfficeState"));
                                    streetAddress = GetAspItemValues(doc.GetItemValue("Street"));
                                    homeCity = GetAspItemValues(doc.GetItemValue("City"));
                                    homeState = GetAspItemValues(doc.GetItemValue("State"));
                                    firstname2 = GetAspItemValues(doc.GetItemValue("AltFirstName"));
                                    initials2 = GetAspItemValues(doc.GetItemValue("AltMiddleInitial"));
                                    lastname2 = GetAspItemValues(doc.GetItemValue("AltLastName"));
                                    Address = GetAspItemValues(doc.GetItemValue("Address"));
                                    OtherAddress = GetAspItemValues(doc.GetItemValue("OtherAddress"));
                                    workstreetAddress = GetAspItemValues(doc.GetItemValue("OfficeAddress"));
                                    attachmentNames = "";
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Fields are applied in source order, so a later one overwrites an
                            // earlier one with the same target. AltFirstName, AltMiddleInitial and
                            // AltLastName replace the primary name parts, Address replaces
                            // HomeAddress, and the Body item replaces Comment as the contact body.
                            Aspose.Email.Mapi.MapiContact contact = new Aspose.Email.Mapi.MapiContact();

                            if (nickname != "")
                            {
                                contact.NameInfo.Nickname = nickname;
                            }
                            if (companyName != "")
                            {
                                contact.ProfessionalInfo.CompanyName = companyName;
                            }
                            if (profession != "")
                            {
                                contact.ProfessionalInfo.Title = profession;
                            }
                            if (department != "")
                            {
                                contact.ProfessionalInfo.DepartmentName = department;
                            }
                            if (homeAddress != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                            }
                            if (body != "")
                            {
                                contact.Body = body;
                            }
                            if (spousename != "")
                            {
                                contact.PersonalInfo.SpouseName = spousename;
                            }
                            if (children != "")
                            {
                                // Children is split on commas, so "A,B" becomes two entries.
                                contact.PersonalInfo.Children = children.Split(',');
                            }
                            if (businessPhone != "")
                            {
                                contact.Telephones.BusinessTelephoneNumber = businessPhone;
                            }
                            if (businessFax != "")
                            {
                                contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                            }
                            if (carPhone != "")
                            {
                                contact.Telephones.CarTelephoneNumber = carPhone;
                            }
                            if (business2Phone != "")
                            {
                                contact.Telephones.Business2TelephoneNumber = business2Phone;
                            }
                            if (homePhone != "")
                            {
                                contact.Telephones.HomeTelephoneNumber = homePhone;
                            }
                            if (homeFax != "")
                            {
                                contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                            }
                            if (homepage != "")
                            {
                                contact.PersonalInfo.PersonalHomePage = homepage;
                            }
                            if (workPostalCode != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                            }
                            if (workCountry != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                            }
                            if (homePostalCode != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                            }
                            if (homecountry != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Country = homecountry;
                            }
                            if (birthday != "")
                            {
                                // DateTime.Parse uses the current culture. Text it rejects throws
                                // to the per-entry catch, and that contact is not uploaded.
                                contact.Events.Birthday = DateTime.Parse(birthday);
                            }
                            if (displayname != "")
                            {
                                // FullName goes to the Email1 display name, which the static
                                // overload copies to the EWS email entry.
                                contact.ElectronicAddresses.Email1.DisplayName = displayname;
                            }
                            if (emailAddress != "")
                            {
                                contact.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                            }
                            if (firstname != "")
                            {
                                contact.NameInfo.GivenName = firstname;
                            }
                            if (phoneNumber != "")
                            {
                                contact.Telephones.TtyTddPhoneNumber = phoneNumber;
                            }
                            if (pager != "")
                            {
                                contact.Telephones.PagerTelephoneNumber = pager;
                            }
                            if (weddingdate != "")
                            {
                                contact.Events.WeddingAnniversary = DateTime.Parse(weddingdate);
                            }
                            if (initials != "")
                            {
                                contact.NameInfo.Initials = initials;
                            }
                            if (lastname != "")
                            {
                                contact.NameInfo.Surname = lastname;
                            }
                            if (officestreet != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Street = officestreet;
                            }
                            if (offcity != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.City = offcity;
                            }
                            if (officestate != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.StateOrProvince = officestate;
                            }
                            if (streetAddress != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Street = streetAddress;
                            }
                            if (homeCity != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.City = homeCity;
                            }
                            if (homeState != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                            }
                            if (firstname2 != "")
                            {
                                contact.NameInfo.GivenName = firstname2;
                            }
                            if (initials2 != "")
                            {
                                contact.NameInfo.Initials = initials2;
                            }
                            if (lastname2 != "")
                            {
                                contact.NameInfo.Surname = lastname2;
                            }
                            if (Address != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Address = Address;
                            }
                            if (OtherAddress != "")
                            {
                                contact.PhysicalAddresses.OtherAddress.Address = OtherAddress;
                            }
                            if (workstreetAddress != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Address = workstreetAddress;
                            }
                            if (htmlBody != "")
                            {
                                contact.Body = htmlBody;
                            }

                            if (doc.HasEmbedded)
                            {
                                // Each $FILE item holds the attachment name as its first value.
                                // The file is extracted into a folder named tempPath plus the
                                // entry number: tempPath "C:\tmp\" and entry 3 give
                                // "C:\tmp\3\name.pdf".
                                object[] attachments = (object[])doc.Items;
                                foreach (Domino.NotesItem item in attachments)
                                {
                                    if (item.Name.Equals("$FILE"))
                                    {
                                        object[] fileNames = (object[])item.Values;
                                        attachmentNames = attachmentNames + fileNames[0].ToString() + ";";

                                        string attachmentFolder = tempPath + i.ToString();
                                        System.IO.Directory.CreateDirectory(attachmentFolder);

                                        string attachmentFile = GetAttachmentFilePath(attachmentFolder, fileNames[0].ToString());
                                        // A null from GetAttachmentFilePath skips only this
                                        // attachment.
                                        if (attachmentFile == null)
                                        {
                                            continue;
                                        }

                                        doc.GetAttachment(fileNames[0].ToString()).ExtractFile(attachmentFile);

                                        try
                                        {
                                            // An attachment that cannot be read is left off, and
                                            // the contact is still uploaded.
                                            contact.Attachments.Add(fileNames[0].ToString(), System.IO.File.ReadAllBytes(attachmentFile));
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            // Calls the static overload below, which builds the EWS contact on
                            // exservices.
                            Contact2Exchange(targetFolder.Id, contact);
                        }
                        catch (Exception)
                        {
                        }

                        // Progress moves on even when the entry failed, so the bar always reaches
                        // maxCount.
                        if (TreeViewNotesDB.InvokeRequired)
                        {
                            TreeViewNotesDB.Invoke(new MethodInvoker(delegate
                            {
                                ExportMessageLabel.Text = "Exchange export message id = " + i.ToString();
                                ExportMessageProgressBar.Value = i;
                            }));
                        }
                        else
                        {
                            ExportMessageLabel.Text = "Exchange export message id = " + i.ToString();
                            ExportMessageProgressBar.Value = i;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies a MapiContact onto a new EWS Contact and saves it in folderid. Names,
        /// professional and address data, email entries, and phones with body and attachments sit
        /// in separate try blocks, so a failure in one group leaves the others applied. A failed
        /// save is also swallowed.
        /// </summary>
        private static void Contact2Exchange(Microsoft.Exchange.WebServices.Data.FolderId folderid, Aspose.Email.Mapi.MapiContact src)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact contact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);

                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry workaddress = new PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry homeaddress = new PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry otheraddress = new PhysicalAddressEntry();

                Microsoft.Exchange.WebServices.Data.EmailAddress email1 = new EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email2 = new EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email3 = new EmailAddress();

                string displayName = src.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(displayName))
                {
                    try
                    {
                        contact.DisplayName = displayName;
                    }
                    catch
                    {
                    }
                }

                try
                {
                    contact.GivenName = src.NameInfo.GivenName;
                    contact.MiddleName = src.NameInfo.MiddleName;
                    contact.Surname = src.NameInfo.Surname;

                    // The contact's FileAs value is derived from surname and given name.
                    contact.FileAsMapping = Microsoft.Exchange.WebServices.Data.FileAsMapping.SurnameCommaGivenName;
                }
                catch
                { }

                try
                {
                    string company = src.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(company))
                    {
                        contact.CompanyName = company;
                    }

                    string department = src.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(department))
                    {
                        contact.Department = department;
                    }

                    string manager = src.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(manager))
                    {
                        contact.Manager = manager;
                    }
                    string location = src.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(location))
                    {
                        contact.OfficeLocation = location;
                    }

                    string profession = src.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        contact.Profession = profession;
                    }

                    // Title is written after Profession to the same EWS property, so a non-empty
                    // Title wins.
                    string title = src.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(title))
                    {
                        contact.Profession = title;
                    }

                    string assistant = src.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistant))
                    {
                        contact.AssistantName = assistant;
                    }

                    string businessHomePage = src.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(businessHomePage))
                    {
                        contact.BusinessHomePage = businessHomePage;
                    }
                    string spouse = src.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouse))
                    {
                        contact.SpouseName = spouse;
                    }

                    // The home Address is copied into Street, and Street then overwrites it when
                    // it is set, so Street wins when both exist; the work and other addresses
                    // follow the same order.
                    string homeStreetAddress = src.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(homeStreetAddress))
                    {
                        homeaddress.Street = homeStreetAddress;
                    }
                    string homecity = src.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homecity))
                    {
                        homeaddress.City = homecity;
                    }
                    string homecountry = src.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homecountry))
                    {
                        homeaddress.CountryOrRegion = homecountry;
                    }
                    // The country code is appended straight onto the country text: "X" and "Y"
                    // give "XY".
                    string homecountrycode = src.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homecountrycode))
                    {
                        homeaddress.CountryOrRegion = homeaddress.CountryOrRegion + homecountrycode;
                    }
                    string homePostalCode = src.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homePostalCode))
                    {
                        homeaddress.PostalCode = homePostalCode;
                    }
                    string homestate = src.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homestate))
                    {
                        homeaddress.State = homestate;
                    }
                    string homestreet = src.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homestreet))
                    {
                        homeaddress.Street = homestreet;
                    }
                    string workStreetAddress = src.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workStreetAddress))
                    {
                        workaddress.Street = workStreetAddress;
                    }
                    string workcity = src.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workcity))
                    {
                        workaddress.City = workcity;
                    }
                    string workcountry = src.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workcountry))
                    {
                        workaddress.CountryOrRegion = workcountry;
                    }
                    string workPostalCode = src.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(workPostalCode))
                    {
                        workaddress.PostalCode = workPostalCode;
                    }
                    string workstate = src.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(workstate))
                    {
                        workaddress.State = workstate;
                    }
                    string workstreet = src.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(workstreet))
                    {
                        workaddress.Street = workstreet;
                    }
                    string otherStreetAddress = src.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherStreetAddress))
                    {
                        otheraddress.Street = otherStreetAddress;
                    }
                    string othercity = src.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(othercity))
                    {
                        otheraddress.City = othercity;
                    }
                    string othercountry = src.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(othercountry))
                    {
                        otheraddress.CountryOrRegion = othercountry;
                    }
                    string otherPostalCode = src.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherPostalCode))
                    {
                        otheraddress.PostalCode = otherPostalCode;
                    }
                    string otherstate = src.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherstate))
                    {
                        otheraddress.State = otherstate;
                    }
                    string otherstreet = src.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherstreet))
                    {
                        otheraddress.Street = otherstreet;
                    }

                    // All three address entries are stored, even when every field in them is
                    // empty.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = homeaddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = workaddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = otheraddress;
                }
                catch
                {
                }

                try
                {
                    // An EWS email entry is added only when its name or its address is non-empty.
                    bool email1Status = false;
                    string email1Name = src.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email1Name))
                    {
                        email1.Name = email1Name;
                        email1Status = true;
                    }
                    string email1Address = src.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email1Address))
                    {
                        email1.Address = email1Address;
                        email1Status = true;
                    }
                    bool email2Status = false;
                    string email2Name = src.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email2Name))
                    {
                        email2.Name = email2Name;
                        email2Status = true;
                    }
                    string email2Address = src.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email2Address))
                    {
                        email2.Address = email2Address;
                        email2Status = true;
                    }
                    bool email3Status = false;
                    string email3Name = src.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email3Name))
                    {
                        email3.Name = email3Name;
                        email3Status = true;
                    }
                    string email3Address = src.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email3Address))
                    {
                        email3.Address = email3Address;
                        email3Status = true;
                    }

                    if (email1Status)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                    }
                    if (email2Status)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;
                    }
                    if (email3Status)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;
                    }
                }
                catch
                {
                }

                try
                {
                    string assistantNumber = src.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(assistantNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantNumber;
                    }
                    string businessPhone2Number = src.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhone2Number))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = businessPhone2Number;
                    }
                    string businessPhoneNumber = src.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessPhoneNumber;
                    }
                    string callbackNumber = src.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(callbackNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = callbackNumber;
                    }
                    string homeFaxNumber = src.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(homeFaxNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFaxNumber;
                    }
                    string businessFaxNumber = src.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFaxNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFaxNumber;
                    }
                    string carPhoneNumber = src.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = carPhoneNumber;
                    }
                    string companyMainPhoneNumber = src.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(companyMainPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainPhoneNumber;
                    }
                    string homePhone2Number = src.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhone2Number))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = homePhone2Number;
                    }
                    string homePhoneNumber = src.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = homePhoneNumber;
                    }
                    string isdnNumber = src.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(isdnNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = isdnNumber;
                    }
                    string mobilePhoneNumber = src.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(mobilePhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilePhoneNumber;
                    }
                    string otherPhoneNumber = src.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(otherPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherPhoneNumber;
                    }
                    string pagerNumber = src.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pagerNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = pagerNumber;
                    }
                    string primaryNumber = src.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(primaryNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryNumber;
                    }
                    string radioNumber = src.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(radioNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioNumber;
                    }
                    string telexNumber = src.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(telexNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = telexNumber;
                    }
                    string ttytddNumber = src.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(ttytddNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttytddNumber;
                    }
                    string initials = src.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        contact.Initials = initials;
                    }
                    string nickname = src.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickname))
                    {
                        contact.NickName = nickname;
                    }
                    string body = src.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        contact.Body = body;
                    }
                    // Attachments are copied in memory from the Aspose object; no temporary files
                    // are read here.
                    foreach (Aspose.Email.Mapi.MapiAttachment attach in src.Attachments)
                    {
                        contact.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                    }
                }
                catch
                {
                }

                try
                {
                    contact.Save(folderid);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies body, attachments, start, subject, location and end onto a new EWS Appointment
        /// and saves it in folderid. A failure while copying skips the remaining fields, but Save
        /// is still tried, and every failure is swallowed.
        /// </summary>
        private static void Calendar2Exchange(Microsoft.Exchange.WebServices.Data.FolderId folderid, Aspose.Email.Mapi.MapiCalendar src)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment appt = new Appointment(exservices);

                try
                {
                    appt.Body = src.Body;

                    if (src.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment attach in src.Attachments)
                        {
                            try
                            {
                                appt.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Start and End come from the MapiCalendar unchanged.
                    appt.Start = src.StartDate;
                    appt.Subject = src.Subject;
                    appt.Location = src.Location;
                    appt.End = src.EndDate;
                }
                catch
                {
                }

                try
                {
                    appt.Save(folderid);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates an EWS message with the MAPI body as plain text and the subject, then saves it;
        /// recipients, dates and attachments are not copied.
        /// </summary>
        private static void Mail2Exchange(Microsoft.Exchange.WebServices.Data.FolderId folderid, Aspose.Email.Mapi.MapiMessage src)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage emsg = new EmailMessage(exservices);

                try
                {
                    emsg.Body = new MessageBody(Microsoft.Exchange.WebServices.Data.BodyType.Text, src.Body);
                    emsg.ItemClass = "IPM.Note";
                    emsg.Subject = src.Subject;
                }
                catch
                {
                }

                try
                {
                    emsg.Save(folderid);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts a generic MapiMessage into a MapiTask and uploads it through the service passed
        /// in, not through exservices.
        /// </summary>
        private static void Task2Exchange(Microsoft.Exchange.WebServices.Data.ExchangeService service, Microsoft.Exchange.WebServices.Data.FolderId folderid, Aspose.Email.Mapi.MapiMessage src)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(service);
                // If ToMapiMessageItem does not produce a MapiTask, the cast throws to the outer
                // catch and nothing is saved.
                Aspose.Email.Mapi.MapiTask mTask = (Aspose.Email.Mapi.MapiTask)src.ToMapiMessageItem();

                try
                {
                    task.Body = mTask.Body;

                    if (mTask.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment attach in mTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }

                    task.StartDate = mTask.StartDate;
                    task.Subject = mTask.Subject;
                    task.DueDate = mTask.DueDate;
                }
                catch
                {
                }

                try
                {
                    task.Save(folderid);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same copy as the overload above, starting from a MapiTask and using the shared
        /// exservices; Task2ExchangeMessage calls it.
        /// </summary>
        private static void Task2Exchange(Microsoft.Exchange.WebServices.Data.FolderId folderid, Aspose.Email.Mapi.MapiTask src)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(exservices);

                try
                {
                    task.Body = src.Body;

                    if (src.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment attach in src.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }

                    task.StartDate = src.StartDate;
                    task.Subject = src.Subject;
                    task.DueDate = src.DueDate;
                }
                catch
                {
                }

                try
                {
                    task.Save(folderid);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks the path below the mailbox root one segment at a time, reusing a child folder with
        /// the same display name or creating one, and returns the deepest folder. Every folder it
        /// creates gets the class chosen from FolderType, so with "contactsfolder" and path
        /// "a.nsf\Contacts" both a.nsf and Contacts become IPF.Contact folders.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolder(string path, string FolderType)
        {
            // Empty segments from doubled or leading separators are dropped: "a.nsf", "", "Inbox"
            // becomes a.nsf then Inbox.
            string[] subFolders = (path.Split('\\'))
                                   .Where(lf => !string.IsNullOrEmpty(lf)).ToArray();

            string folderClass = "";

            try
            {
                if (FolderType == "contactsfolder" || FolderType == "ContactsFolderForMail")
                {
                    folderClass = "IPF.Contact";
                }
                else if (FolderType == "stationaryfolder" || FolderType == "discussionFolder")
                {
                    folderClass = "IPF.StickyNote";
                }
                else if (FolderType == "calendarfolder" || FolderType == "CalendarFolder")
                {
                    folderClass = "IPF.Appointment";
                }
                else if (FolderType == "taskfolder")
                {
                    folderClass = "IPF.Task";
                }
                else if (FolderType == "goalfolder" || FolderType == "ArchiveGoal")
                {
                    folderClass = "IPF.Note";
                }
                else if (FolderType == "mailfolder" || FolderType == "MailFolderForMail")
                {
                    folderClass = "IPF.Note";
                }
                else
                {
                    folderClass = "IPF.Note";
                }

                // Bind fetches the root of the mailbox's message folders. A failure here goes to
                // the outer catch, which returns null.
                var folder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot);

                foreach (string directoryName in subFolders)
                {
                    if (!string.IsNullOrEmpty(directoryName) && exservices != null)
                    {
                        // A failure at one segment is swallowed and the loop carries on from the
                        // same parent, so the later segments end up one level higher.
                        try
                        {
                            var folderList = exservices.FindFolders(folder.Id, new FolderView(Int32.MaxValue));

                            bool found = false;
                            foreach (Microsoft.Exchange.WebServices.Data.Folder f in folderList)
                            {
                                // Matching is exact and case-sensitive; if two children share the
                                // name, the last one listed is used.
                                if (f.DisplayName == directoryName)
                                {
                                    found = true;
                                    folder = f;
                                }
                            }

                            if (!found)
                            {
                                if (folderClass == "")
                                {
                                    if (directoryName == "contactsfolder")
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                    else if (directoryName == "mailfolder")
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                    else if (directoryName == "iwfolder")
                                    {
                                        folderClass = "IPF.Contact";
                                    }
                                    else if (directoryName == "Journal")
                                    {
                                        folderClass = "IPF.StickyNote";
                                    }
                                    else if (directoryName == "goalfolder")
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                    else if (directoryName == "CalendarFolder")
                                    {
                                        folderClass = "IPF.Appointment";
                                    }
                                    else
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                }

                                var subfolder = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                subfolder.DisplayName = directoryName;
                                subfolder.FolderClass = folderClass;
                                // The new folder is saved under the current folder and becomes the
                                // parent for the next segment.
                                subfolder.Save(folder.Id);

                                folder = subfolder;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The Inbox fallback applies only if CreateFolder throws. A null return from CreateFolder
        /// is passed through, and callers then fail on targetFolder.Id.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder GetExchangeFolder(string path, string FolderType)
        {
            Microsoft.Exchange.WebServices.Data.Folder rootFolder = null;
            try
            {
                rootFolder = CreateFolder(path, FolderType);
                return rootFolder;
            }
            catch (Exception)
            {
                rootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Inbox);
                return rootFolder;
            }
        }

        /// <summary>
        /// Parses the text with MailAddress and requires the parsed address to equal the input
        /// exactly, so surrounding spaces or the "Name &lt;addr&gt;" form fail; a parse error
        /// returns false.
        /// </summary>
        private bool isValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Strict at both ends: a testDate equal to fromDate or toDate returns false.
        /// </summary>
        private bool IsBetween(DateTime testDate, DateTime fromDate, DateTime toDate)
        {
            return fromDate < testDate && testDate < toDate;
        }

        /// <summary>
        /// Background worker body. It locks the UI, exports every checked folder of every source
        /// file, then unlocks the UI and reports success. Failures of single folders are swallowed,
        /// so the success message shows even when items were skipped; any other failure unlocks
        /// the UI and is shown instead.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (sourceFileListData != null)
            {
                try
                {
                    // LoadData runs on the worker thread, so locking the controls and reading
                    // checkBoxUnmappedEmployee are marshalled to the UI thread. Invoke waits for
                    // the delegate, so isUnmapped is set before any export starts.
                    if (cancelButton.InvokeRequired)
                    {
                        cancelButton.Invoke(new MethodInvoker(delegate
                        {
                            cancelButton.Enabled = false;
                            TreeViewNotesDB.Enabled = false;
                            groupBoxForLogin.Enabled = false;
                            groupBoxPlan.Enabled = false;
                            groupBox1.Enabled = false;

                            panel1.Visible = true;
                            loadingCircle1.Active = true;

                            checkBoxUnmappedEmployee.Enabled = false;

                            if (checkBoxUnmappedEmployee.Checked)
                            {
                                isUnmapped = true;
                            }
                            else
                            {
                                isUnmapped = false;
                            }
                        }));
                    }
                    else
                    {
                        cancelButton.Enabled = false;
                        groupBoxForLogin.Enabled = false;
                        groupBoxPlan.Enabled = false;
                        groupBox1.Enabled = false;
                        TreeViewNotesDB.Enabled = false;

                        panel1.Visible = true;
                        loadingCircle1.Active = true;

                        checkBoxUnmappedEmployee.Enabled = false;

                        if (checkBoxUnmappedEmployee.Checked)
                        {
                            isUnmapped = true;
                        }
                        else
                        {
                            isUnmapped = false;
                        }
                    }

                    foreach (var item in sourceFileListData)
                    {
                        // NSFDataExport and its exporters read these fields, so each source file's
                        // values must be in place before its folders are exported.
                        this.session1 = item.session;
                        this.database = item.database;
                        this.exportersForBody = item.exporter;
                        this.folderList = item.ExportMessageFolderList;
                        this.DestinationStoreName = item.FileName;

                        if (folderList != null)
                        {
                            foreach (FolderList currentFile in folderList)
                            {
                                // Only folders whose tree node is checked are exported. TreeNode
                                // is set by SetExchangeNotesDBTree, so an entry that never got a
                                // node throws here and stops the export, which reports it.
                                if (currentFile.TreeNode.Checked)
                                {
                                    try
                                    {
                                        if (ExportMessageLabel.InvokeRequired)
                                        {
                                            ExportMessageLabel.Invoke(new MethodInvoker(delegate
                                            {
                                                label4.Text = item.FilePath;
                                                ExportMessageLabel.Text = "Converted Text = " + currentFile.folderpath;
                                            }));
                                        }
                                        else
                                        {
                                            label4.Text = item.FilePath;
                                            ExportMessageLabel.Text = "Converted Text = " + currentFile.folderpath;
                                        }

                                        if (!string.IsNullOrEmpty(currentFile.folderpath))
                                        {
                                            // folderpath is changed in place to the part after the
                                            // source path: with FilePath "C:\a.nsf",
                                            // "C:\a.nsf\Inbox" becomes "\Inbox". A later run finds
                                            // nothing left to remove.
                                            currentFile.folderpath = currentFile.folderpath.Replace(item.FilePath, "");
                                        }

                                        // The destination is the store name plus the relative
                                        // path, so "a.nsf" and "\Inbox" give "a.nsf\\Inbox", and
                                        // CreateFolder drops the empty segment. foldername is the
                                        // Notes view name that NSFDataExport routes on.
                                        NSFDataExport(currentFile.foldername, DestinationStoreName + "\\" + currentFile.folderpath);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }

                    // Reached after every folder has been tried, whether or not single exports
                    // succeeded.
                    if (cancelButton.InvokeRequired)
                    {
                        cancelButton.Invoke(new MethodInvoker(delegate
                        {
                            cancelButton.Enabled = true;
                            TreeViewNotesDB.Enabled = true;
                            groupBoxForLogin.Enabled = true;
                            groupBox1.Enabled = true;
                            groupBoxPlan.Enabled = true;
                            ExportMessageProgressBar.Value = 0;
                            buttonMigrate.Text = "Migrate";

                            panel1.Visible = false;
                            loadingCircle1.Active = false;

                            checkBoxUnmappedEmployee.Enabled = true;

                            ExportMessageLabel.Text = "File exported successfully !!";
                            MessageBox.Show("File exported successfully !!", pd.pd_title);
                        }));
                    }
                    else
                    {
                        cancelButton.Enabled = true;
                        TreeViewNotesDB.Enabled = true;
                        groupBoxForLogin.Enabled = true;
                        groupBox1.Enabled = true;
                        groupBoxPlan.Enabled = true;
                        ExportMessageProgressBar.Value = 0;
                        buttonMigrate.Text = "Migrate";

                        panel1.Visible = false;
                        loadingCircle1.Active = false;

                        checkBoxUnmappedEmployee.Enabled = true;

                        ExportMessageLabel.Text = "File exported successfully !!";
                        MessageBox.Show("File exported successfully !!", pd.pd_title);
                    }
                }
                catch (Exception ex)
                {
                    // Invoke is used without the InvokeRequired check; when it is called on the UI
                    // thread, Invoke runs the delegate directly.
                    cancelButton.Invoke(new MethodInvoker(delegate
                    {
                        cancelButton.Enabled = true;
                        TreeViewNotesDB.Enabled = true;
                        groupBoxForLogin.Enabled = true;
                        groupBox1.Enabled = true;
                        groupBoxPlan.Enabled = true;

                        panel1.Visible = false;
                        loadingCircle1.Active = false;

                        checkBoxUnmappedEmployee.Enabled = true;

                        ExportMessageLabel.Text = ex.Message;
                        MessageBox.Show(ex.Message, pd.pd_title);
                    }));
                }
            }
        }

        /// <summary>
        /// Routes a Notes view name to a handler by substring, on the view names the loader hands
        /// on: "Contacts" goes to the contact uploader; "Calendar", goals and iNotes_Contact go to
        /// the calendar uploader; "ToDo" goes to tasks; anything else is treated as mail.
        /// </summary>
        public void NSFDataExport(string NSFFolder, string destPath)
        {
            // The tests run in this order and the first match returns, so a name containing both
            // "Contacts" and "Calendar" goes to contacts. "iNotes_Contact" has no trailing s, so
            // it passes this test and reaches its own branch.
            if (NSFFolder.IndexOf("Contacts") != -1)
            {
                ExchangeFolder = GetExchangeFolder(destPath, "contactsfolder");
                Contact2Exchange(NSFFolder, ExchangeFolder);
                return;
            }

            if (NSFFolder.IndexOf("Calendar") != -1)
            {
                ExchangeFolder = GetExchangeFolder(destPath, "calendarfolder");
                Calendar2ExchangeMessage(NSFFolder, ExchangeFolder);
                return;
            }
            // "Goals" must match exactly, unlike the substring tests around it.
            if (NSFFolder == "Goals")
            {
                ExchangeFolder = GetExchangeFolder(destPath, "contactsfolder");
                Calendar2ExchangeMessage(NSFFolder, ExchangeFolder);
                return;
            }

            if (NSFFolder.IndexOf("iNotes_Contact") != -1)
            {
                ExchangeFolder = GetExchangeFolder(destPath, "ContactsFolderForMail");
                Calendar2ExchangeMessage(NSFFolder, ExchangeFolder);
                return;
            }

            if (NSFFolder.IndexOf("ToDo") != -1)
            {
                ExchangeFolder = GetExchangeFolder(destPath, "taskfolder");
                Task2ExchangeMessage(NSFFolder, ExchangeFolder);
                return;
            }

            // Any view not matched above is exported as mail into an IPF.Note folder.
            ExchangeFolder = GetExchangeFolder(destPath, "MailFolderForMail");
            MessageString2ExchangeMessage(NSFFolder, ExchangeFolder);
        }

        /// <summary>
        /// Exports a Notes task view. For each entry up to maxCount it reads Subject, StartDateTime
        /// and DueDateTime, builds a MapiTask with its $FILE attachments and uploads it through
        /// Task2Exchange. Fetching an entry and its items happens outside the per-entry try, so a
        /// failure there ends the whole view.
        /// </summary>
        private void Task2ExchangeMessage(string strNotesViewName, Microsoft.Exchange.WebServices.Data.Folder targetFolder)
        {
            try
            {
                if (database != null)
                {
                    int maxCount = 0;
                    NotesView view = database.GetView(strNotesViewName);
                    NotesViewEntryCollection NC = view.AllEntries;

                    // These values are declared outside the item loop and cleared for each
                    // document, so a document missing a field leaves it empty.
                    string startDate = "";
                    string dueDate = "";
                    string subject = "";
                    string attachmentNames = "";

                    // The cap applies unless SoftwareAs is "ExistingCompany"; a view of 45 then
                    // gives 30.
                    if (SoftwareAs != "ExistingCompany")
                    {
                        if (NC.Count > 30)
                        {
                            maxCount = 30;
                        }
                        else
                        {
                            maxCount = NC.Count;
                        }
                    }
                    else
                    {
                        maxCount = NC.Count;
                    }

                    if (ExportMessageProgressBar.InvokeRequired)
                    {
                        ExportMessageProgressBar.Invoke(new MethodInvoker(delegate
                        {
                            ExportMessageProgressBar.Maximum = maxCount;
                        }));
                    }
                    else
                    {
                        ExportMessageProgressBar.Maximum = maxCount;
                    }

                    for (int i = 1; i <= maxCount; i++)
                    {
                        attachmentNames = "";
                        startDate = "";
                        dueDate = "";
                        subject = "";

                        NotesViewEntry NE = NC.GetNthEntry(i);
                        NotesDocument doc = NE.Document;

                        Array objitem = (Array)doc.Items;

                        // All items are scanned by name, so when a name repeats, the last
                        // occurrence wins. item.Text gives the text form that DateTime.Parse reads
                        // below.
                        for (int j = 0; j < objitem.Length; j++)
                        {
                            Domino.NotesItem item = (Domino.NotesItem)objitem.GetValue(j);

                            if (item.Name == "Subject")
                            {
                                subject = item.Text;
                            }
                            if (item.Name == "StartDateTime")
                            {
                                startDate = item.Text;
                            }
                            if (item.Name == "DueDateTime")
                            {
                                dueDate = item.Text;
                            }
                        }

                        Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();

                        try
                        {
                            task.Subject = subject;

                            // Each date is parsed in its own try, so a bad date leaves only that
                            // field unset and the task is still uploaded.
                            try
                            {
                                if (startDate != "")
                                {
                                    task.StartDate = DateTime.Parse(startDate);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                if (dueDate != "")
                                {
                                    task.DueDate = DateTime.Parse(dueDate);
                                }
                            }
                            catch
                            {
                            }

                            if (doc.HasEmbedded)
                            {
                                object[] attachments = (object[])doc.Items;
                                foreach (Domino.NotesItem attachItem in attachments)
                                {
                                    if (attachItem.Name.Equals("$FILE"))
                                    {
                                        object[] fileNames = (object[])attachItem.Values;
                                        attachmentNames = attachmentNames + fileNames[0].ToString() + ";";

                                        string attachmentFolder = tempPath + i.ToString();
                                        System.IO.Directory.CreateDirectory(attachmentFolder);

                                        string attachmentFile = GetAttachmentFilePath(attachmentFolder, fileNames[0].ToString());
                                        if (attachmentFile == null)
                                        {
                                            continue;
                                        }

                                        doc.GetAttachment(fileNames[0].ToString()).ExtractFile(attachmentFile);

                                        try
                                        {
                                            task.Attachments.Add(fileNames[0].ToString(), System.IO.File.ReadAllBytes(attachmentFile));
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            Task2Exchange(targetFolder.Id, task);
                        }
                        catch
                        {
                        }

                        // Progress moves on even when building or uploading the task failed.
                        if (ExportMessageProgressBar.InvokeRequired)
                        {
                            ExportMessageProgressBar.Invoke(new MethodInvoker(delegate
                            {
                                ExportMessageProgressBar.Value = i;
                                ExportMessageLabel.Text = "Converted Text = " + i.ToString() + " - " + subject;
                            }));
                        }
                        else
                        {
                            ExportMessageProgressBar.Value = i;
                            ExportMessageLabel.Text = "Converted Text = " + i.ToString() + " - " + subject;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exports a Notes calendar view the same way as the task export: body, location, subject
        /// and start and end text go into a MapiCalendar along with the attachments, and
        /// Calendar2Exchange uploads it. The 30-entry cap applies unless SoftwareAs is
        /// "ExistingCompany". NSFDataExport also sends the "Goals" and "iNotes_Contact" views here.
        /// </summary>
        private void Calendar2ExchangeMessage(string strNotesViewName, Microsoft.Exchange.WebServices.Data.Folder targetFolder)
        {
            try
            {
                if (database != null)
                {
                    int maxCount = 0;
                    NotesView view = database.GetView(strNotesViewName);
                    NotesViewEntryCollection NC = view.AllEntries;

                    string startDate = "";
                    string endDate = "";
                    string subject = "";
                    string location = "";
                    string attachmentNames = "";
                    string body = "";

                    if (SoftwareAs != "ExistingCompany")
                    {
                        if (NC.Count > 30)
                        {
                            maxCount = 30;
                        }
                        else
                        {
                            maxCount = NC.Count;
                        }
                    }
                    else
                    {
                        maxCount = NC.Count;
                    }

                    if (ExportMessageProgressBar.InvokeRequired)
                    {
                        ExportMessageProgressBar.Invoke(new MethodInvoker(delegate
                        {
                            ExportMessageProgressBar.Maximum = maxCount;
                        }));
                    }
                    else
                    {
                        ExportMessageProgressBar.Maximum = maxCount;
                    }

                    for (int i = 1; i <= maxCount; i++)
                    {
                        attachmentNames = "";

                        NotesViewEntry NE = NC.GetNthEntry(i);
                        NotesDocument doc = NE.Document;

                        // GetAspItemValues gives "" for an empty item, so a missing StartDateTime
                        // or EndDateTime leaves that date unset below.
                        body = GetAspItemValues(doc.GetItemValue("Body"));
                        location = GetAspItemValues(doc.GetItemValue("Location"));
                        subject = GetAspItemValues(doc.GetItemValue("Subject"));
                        startDate = GetAspItemValues(doc.GetItemValue("StartDateTime"));
                        endDate = GetAspItemValues(doc.GetItemValue("EndDateTime"));

                        Aspose.Email.Mapi.MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();

                        try
                        {
                            calendar.Subject = subject;
                            calendar.Location = location;
                            calendar.Body = body;

                            try
                            {
                                if (startDate != "")
                                {
                                    calendar.StartDate = DateTime.Parse(startDate);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                if (endDate != "")
                                {
                                    calendar.EndDate = DateTime.Parse(endDate);
                                }
                            }
                            catch
                            {
                            }

                            if (doc.HasEmbedded)
                            {
                                object[] attachments = (object[])doc.Items;
                                foreach (Domino.NotesItem item in attachments)
                                {
                                    if (item.Name.Equals("$FILE"))
                                    {
                                        object[] fileNames = (object[])item.Values;
                                        attachmentNames = attachmentNames + fileNames[0].ToString() + ";";

                                        string attachmentFolder = tempPath + i.ToString();
                                        System.IO.Directory.CreateDirectory(attachmentFolder);

                                        string attachmentFile = GetAttachmentFilePath(attachmentFolder, fileNames[0].ToString());
                                        if (attachmentFile == null)
                                        {
                                            continue;
                                        }

                                        doc.GetAttachment(fileNames[0].ToString()).ExtractFile(attachmentFile);

                                        try
                                        {
                                            calendar.Attachments.Add(fileNames[0].ToString(), System.IO.File.ReadAllBytes(attachmentFile));
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            Calendar2Exchange(targetFolder.Id, calendar);
                        }
                        catch
                        {
                        }

                        if (ExportMessageProgressBar.InvokeRequired)
                        {
                            ExportMessageProgressBar.Invoke(new MethodInvoker(delegate
                            {
                                ExportMessageProgressBar.Value = i;
                                ExportMessageLabel.Text = "Converted Text = " + i.ToString();
                            }));
                        }
                        else
                        {
                            ExportMessageProgressBar.Value = i;
                            ExportMessageLabel.Text = "Converted Text = " + i.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets a document's Body as HTML by way of DXL. It copies Body into a scratch document,
        /// exports that to DXL text, parses the lines with TextCleaner and returns the first value
        /// keyed "Body". It returns "" when no exporter or database is set, when parsing finds no
        /// Body, or on any exception.
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            string htmlBody = "";
            try
            {
                if (exportersForBody != null && database != null)
                {
                    // The scratch document limits the export to the one item instead of the whole
                    // source document.
                    NotesDocument note = database.CreateDocument();
                    note.CopyItem(doc.GetFirstItem("Body"), "Body");

                    string dxlExport = exportersForBody.Export(note);
                    dxlExport = dxlExport.Replace("<item></item>", "");
                    string[] stringSeparators = new string[] { "\n" };
                    string[] lines = dxlExport.Split(stringSeparators, StringSplitOptions.None);

                    TextProcessing.TextCleaner reader = new TextProcessing.TextCleaner();
                    dxlfiledataobject dxlData = reader.ParseDxl(lines);

                    try
                    {
                        // Remove(true) deletes the scratch document; a failure there is ignored
                        // because the DXL has already been parsed.
                        note.Remove(true);
                    }
                    catch
                    {
                    }

                    if (dxlData != null && dxlData.dxldata != null)
                    {
                        foreach (NodeDataValue nd in dxlData.dxldata)
                        {
                            if (nd.Key == "Body")
                            {
                                htmlBody = nd.Value;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return htmlBody;
        }

        /// <summary>
        /// Turns a Notes address item value into NSFEmailAddress entries. Each non-empty value
        /// keeps its raw text in DisplayString. Notes canonical names are reduced to a mail address
        /// by rewriting the organisation components, and the result is parsed with MailAddress to
        /// fill Address and Name. Returns null for null input and an empty list when no value is
        /// usable.
        /// </summary>
        private List<NSFEmailAddress> nsfEmail(object obj)
        {
            List<NSFEmailAddress> addresses = new List<NSFEmailAddress>();

            string email1 = "";

            if (obj == null)
            {
                return null;
            }
            try
            {
                object[] values = (object[])obj;
                if (values.Count() > 0)
                {
                    foreach (object value in values)
                    {
                        email1 = value.ToString();

                        if (!string.IsNullOrEmpty(email1))
                        {
                            NSFEmailAddress address = new NSFEmailAddress();
                            address.DisplayString = email1;

                            try
                            {
                                // Only values containing cn=, in any case, are rewritten; plain
                                // SMTP values go straight to MailAddress.
                                if (email1.ToLower().Contains("cn="))
                                {
                                    if (isUnmapped)
                                    {
                                        // With mapping on, a Notes name found in nscnList becomes
                                        // "Name <addr>", which MailAddress parses below.
                                        email1 = ExtractSMTPAddress(email1);
                                    }

                                    // The organisation suffixes are replaced in the order written:
                                    // the OU forms with their leading '/' become the mail domain
                                    // before the bare organisation component is removed.
                                    email1 = email1.Replace("CN=", "");
                                    email1 = email1.Replace("/OU=ZNotes/O=dalvira", "@dalvira.com");
                                    email1 = email1.Replace("/OU=Notes/O=dalvira", "@dalvira.com");
                                    email1 = email1.Replace("O=dalvira", "");

                                    if (email1.Contains("@dalvira.com"))
                                    {
                                        // The text is cut at the first '/', which drops any
                                        // components the replacements did not consume.
                                        email1 = email1.Split('/')[0];
                                    }
                                }

                                // MailAddress accepts both "addr" and "Name <addr>"; when there is
                                // no display name, the address doubles as Name.
                                MailAddress mailAddress = new MailAddress(email1);

                                address.Address = mailAddress.Address;
                                address.Name = mailAddress.DisplayName;

                                if (String.IsNullOrEmpty(mailAddress.DisplayName))
                                {
                                    address.Name = mailAddress.Address;
                                }
                            }
                            catch
                            {
                                // When MailAddress rejects the text, the same rewriting is
                                // applied. If no address or name was set, the cleaned text becomes
                                // both Name and DisplayString, so CreateIMailMessage can still use
                                // it as a mailbox.
                                if (!string.IsNullOrEmpty(email1))
                                {
                                    email1 = email1.Replace("CN=", "");
                                    email1 = email1.Replace("/OU=ZNotes/O=dalvira", "@dalvira.com");
                                    email1 = email1.Replace("/OU=Notes/O=dalvira", "@dalvira.com");
                                    email1 = email1.Replace("O=dalvira", "");
                                }

                                if (email1.Contains("@dalvira.com"))
                                {
                                    email1 = email1.Split('/')[0];
                                }

                                if (string.IsNullOrEmpty(address.Address) && string.IsNullOrEmpty(address.Name))
                                {
                                    address.Name = email1;
                                    address.DisplayString = email1;
                                }
                            }

                            // Entries are added whether or not parsing succeeded.
                            addresses.Add(address);
                        }
                    }
                }
            }
            catch
            {
            }

            return addresses;
        }

        /// <summary>
        /// Exports a Notes mail view one message at a time. It collects the body from the Body
        /// item's MIME parts, or from DXL or plain text, reads subject, addresses, date and
        /// attachments, writes a MIME file with CreateIMailMessage and uploads it through
        /// Email2Exchange. Body and headers come from two separate GetNthEntry calls in separate
        /// try blocks, so a body failure still leaves a message with headers.
        /// </summary>
        private void MessageString2ExchangeMessage(string strNotesViewName, Microsoft.Exchange.WebServices.Data.Folder targetFolder)
        {
            string bodyType = "html";

            int iCnt = 0;

            try
            {
                if (database != null)
                {
                    NotesView view = database.GetView(strNotesViewName);
                    List<AttachmentList> attachmentFiles = new List<AttachmentList>();
                    NotesViewEntryCollection NC = view.AllEntries;

                    // The progress maximum is at least 100: a view of 40 messages sets 100 and the
                    // bar stops at 40, while one of 250 sets 250.
                    if (TreeViewNotesDB.InvokeRequired)
                    {
                        TreeViewNotesDB.Invoke(new MethodInvoker(delegate
                        {
                            if (NC.Count > 100)
                            {
                                this.ExportMessageProgressBar.Maximum = NC.Count;
                            }
                            else
                            {
                                this.ExportMessageProgressBar.Maximum = 100;
                            }
                        }));
                    }
                    else
                    {
                        if (NC.Count > 100)
                        {
                            this.ExportMessageProgressBar.Maximum = NC.Count;
                        }
                        else
                        {
                            this.ExportMessageProgressBar.Maximum = 100;
                        }
                    }

                    // As in the contact export, "ExistingCompany" caps the run at 30 messages.
                    if (SoftwareAs == "ExistingCompany")
                    {
                        if (NC.Count > 30)
                        {
                            iCnt = 30;
                        }
                        else
                        {
                            iCnt = NC.Count;
                        }
                    }
                    else
                    {
                        iCnt = NC.Count;
                    }

                    for (int i = 1; i <= iCnt; i++)
                    {
                        // The flag is checked only here, before each message, so a message already
                        // under way is finished first.
                        if (_isCancelled)
                        {
                            break;
                        }

                        string bodyText = "";
                        string htmlBody = "";
                        string plainText = "";
                        string strPlainBody = "";

                        try
                        {
                            // If the entry is missing, the body stays empty; the header step below
                            // fetches the entry again.
                            NotesViewEntry docE = NC.GetNthEntry(i);
                            if (docE != null)
                            {
                                NotesDocument doc = docE.Document;

                                NotesItem bodyItem = doc.GetFirstItem("Body");

                                string strHtmlBody = "";
                                if (bodyItem != null)
                                {
                                    // A null MIME entity means the body is not stored as MIME, and
                                    // the else branch below handles that case.
                                    NotesMIMEEntity richTextBody = bodyItem.GetMIMEEntity();

                                    if (richTextBody != null)
                                    {
                                        // ContentType holds only the top-level type, so
                                        // "multipart" covers every multipart subtype.
                                        if (richTextBody.ContentType.ToLower() == "multipart")
                                        {
                                            NotesMIMEEntity next = null;
                                            // Walks the MIME tree depth first: to the first child
                                            // if there is one, else to the next sibling, else to
                                            // the parent's next sibling. It climbs only one level,
                                            // so the walk ends when a leaf and its parent are both
                                            // the last of their siblings.
                                            for (NotesMIMEEntity child = richTextBody.GetFirstChildEntity(); child != null; child = next)
                                            {
                                                // Parts whose encoding reads EncLATIN_1 are
                                                // base64-decoded before use; other parts are taken
                                                // as ContentAsText returns them. HTML parts are
                                                // joined into strHtmlBody and plain parts into
                                                // plainText, in walk order.
                                                if (child.Encoding.ToString() == "EncLATIN_1")
                                                {
                                                    if (child.ContentSubType.ToLower() == "html")
                                                    {
                                                        htmlBody = child.ContentAsText;
                                                        htmlBody = base64Decode(htmlBody);

                                                        // "charset=us-ascii" followed by a line break first
                                                        // becomes "charset=UTF-8" and is then removed along
                                                        // with the line break; on Windows NewLine is "\r\n".
                                                        htmlBody = htmlBody.Replace("charset=us-ascii", "charset=UTF-8");
                                                        htmlBody = htmlBody.Replace("charset=UTF-8" + System.Environment.NewLine, "");

                                                        strHtmlBody = strHtmlBody + htmlBody;
                                                    }
                                                    else
                                                    {
                                                        if (child.ContentSubType.ToLower() == "plain")
                                                        {
                                                            htmlBody = child.ContentAsText;
                                                            plainText = plainText + base64Decode(htmlBody);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (child.ContentSubType.ToLower() == "html")
                                                    {
                                                        htmlBody = child.ContentAsText;
                                                        htmlBody = htmlBody.Replace("charset=us-ascii", "charset=UTF-8");
                                                        htmlBody = htmlBody.Replace("charset=UTF-8" + System.Environment.NewLine, "");

                                                        strHtmlBody = strHtmlBody + htmlBody;
                                                    }
                                                    else
                                                    {
                                                        if (child.ContentSubType.ToLower() == "plain")
                                                        {
                                                            plainText = plainText + child.ContentAsText;
                                                        }
                                                    }
                                                }

                                                next = child.GetFirstChildEntity();
                                                if (next == null)
                                                {
                                                    next = child.GetNextSibling();
                                                    if (next == null)
                                                    {
                                                        next = child.GetParentEntity();
                                                        if (next != null)
                                                        {
                                                            next = next.GetNextSibling();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (richTextBody.Encoding.ToString() == "EncLATIN_1")
                                            {
                                                try
                                                {
                                                    if (richTextBody.ContentSubType.ToLower() == "html")
                                                    {
                                                        htmlBody = richTextBody.ContentAsText;
                                                        // base64Decode throws FormatException on text that
                                                        // is not base64, and the try around this single-part
                                                        // case then loses only the body.
                                                        htmlBody = base64Decode(htmlBody);

                                                        htmlBody = htmlBody.Replace("charset=us-ascii", "charset=UTF-8");
                                                        // In the single-part case the upper-case
                                                        // "charset=US-ASCII" is removed instead of the
                                                        // line-break form.
                                                        htmlBody = htmlBody.Replace("charset=US-ASCII", "");

                                                        strHtmlBody = strHtmlBody + htmlBody;
                                                    }
                                                    else
                                                    {
                                                        if (richTextBody.ContentSubType.ToLower() == "plain")
                                                        {
                                                            htmlBody = richTextBody.ContentAsText;
                                                            plainText = plainText + base64Decode(htmlBody);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (richTextBody.ContentSubType.ToLower() == "html")
                                                    {
                                                        strHtmlBody = richTextBody.ContentAsText;
                                                    }
                                                    else if (richTextBody.ContentSubType.ToLower() == "plain")
                                                    {
                                                        plainText = plainText + richTextBody.ContentAsText;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }

                                            if (strHtmlBody == null)
                                            {
                                                strHtmlBody = bodyItem.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Without MIME, the body is either rendered to HTML
                                            // through DXL or taken as the item's text, depending
                                            // on extactBodyByDXL.
                                            if (extactBodyByDXL)
                                            {
                                                strHtmlBody = extactDXLBody(doc);
                                            }
                                            else
                                            {
                                                // NotesItem.Text gives the rich text flattened to
                                                // plain text.
                                                plainText = bodyItem.Text;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // bodyText carries the HTML and strPlainBody the plain text;
                                    // the HTML is used below when it is present.
                                    bodyText = strHtmlBody;
                                    strPlainBody = plainText;
                                }
                            }

                            docE = null;
                        }
                        catch (Exception)
                        {
                        }

                        // The entry is fetched again for the header fields, since docE belonged to
                        // the body step.
                        NotesViewEntry NE = NC.GetNthEntry(i);

                        string strSubject = "";
                        string attachmentNames = "";
                        List<NSFEmailAddress> fromAddress = null;
                        List<NSFEmailAddress> toAddress = null;
                        List<NSFEmailAddress> ccAddress = null;
                        List<NSFEmailAddress> bccAddress = null;

                        object receivedItemText = null;
                        string ReceivedDate = "";

                        if (NE != null)
                        {
                            try
                            {
                                NotesDocument doc = NE.Document;

                                strSubject = GetAspItemValues(doc.GetItemValue("Subject"));
                                // Each address item goes through nsfEmail, which returns null for
                                // a null value and a list otherwise.
                                toAddress = nsfEmail(doc.GetItemValue("SendTo"));
                                ccAddress = nsfEmail(doc.GetItemValue("CopyTo"));
                                bccAddress = nsfEmail(doc.GetItemValue("BlindCopyTo"));
                                fromAddress = nsfEmail(doc.GetItemValue("From"));

                                ReceivedDate = GetAspItemValues(doc.GetItemValue("PostedDate"));

                                // The received item text is passed to CreateIMailMessage, which
                                // writes each of its values as a custom header.
                                receivedItemText = doc.GetReceivedItemText();

                                if (ReceivedDate == "" || ReceivedDate == null)
                                {
                                    ReceivedDate = GetAspItemValues(doc.GetItemValue("$MessageDate"));
                                }

                                attachmentNames = "";

                                // A new list for each message, so one message's attachments never
                                // carry into the next.
                                attachmentFiles = new List<AttachmentList>();
                                if (doc.HasEmbedded)
                                {
                                    object[] attachments = (object[])doc.Items;
                                    foreach (Domino.NotesItem item in attachments)
                                    {
                                        if (item.Name.Equals("$FILE"))
                                        {
                                            object[] fileNames = (object[])item.Values;

                                            // attachmentNames gathers the names separated by ";".
                                            // It is not read afterwards.
                                            attachmentNames = attachmentNames + fileNames[0].ToString() + ";";
                                            string orgFileName = fileNames[0].ToString();

                                            // Each message extracts into a folder named tempPath
                                            // plus its entry number, so equal file names in
                                            // different messages do not collide.
                                            string attachmentFolder = tempPath + i.ToString();
                                            System.IO.Directory.CreateDirectory(attachmentFolder);

                                            string attachmentFile = GetAttachmentFilePath(attachmentFolder, fileNames[0].ToString());
                                            if (attachmentFile == null)
                                            {
                                                continue;
                                            }

                                            AttachmentList attachment = new AttachmentList();
                                            attachment.fileName = orgFileName;
                                            attachment.filepath = attachmentFile;
                                            attachmentFiles.Add(attachment);

                                            doc.GetAttachment(fileNames[0].ToString()).ExtractFile(attachmentFile);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        NE = null;

                        // An HTML body is sent as html after empty font tags and charset remnants
                        // are stripped and <br> tags are closed; otherwise the plain text, which
                        // may be empty, goes out as text.
                        if (!string.IsNullOrEmpty(bodyText))
                        {
                            bodyType = "html";
                            bodyText = bodyText.Replace("</font>\r\n&#8203;", "");
                            bodyText = bodyText.Replace("content=\"text-html; charset=us-ascii\">", "");
                            bodyText = bodyText.Replace("charset=us-ascii", "");
                            bodyText = bodyText.Replace("</img>", "");
                            bodyText = bodyText.Replace("<font size=\"1\"></font>", "");
                            bodyText = bodyText.Replace("<br>", "<br />");
                            bodyText = bodyText.Replace("<font size=1></font>", "");

                            bodyText = bodyText.Replace("<font size=\"2\"></font>", "");
                            bodyText = bodyText.Replace("<font size=2></font>", "");

                            bodyText = bodyText.Replace("<font size=\"3\"></font>", "");
                            bodyText = bodyText.Replace("<font size=3></font>", "");

                            bodyText = bodyText.Replace("<font size=\"4\"></font>", "");
                            bodyText = bodyText.Replace("<font size=4></font>", "");

                            bodyText = bodyText.Replace("<font size=\"5\"></font>", "");
                            bodyText = bodyText.Replace("<font size=5></font>", "");
                        }
                        else
                        {
                            bodyType = "text";
                            bodyText = strPlainBody;
                        }

                        try
                        {
                            // One fixed file name under tempPath is reused for every message.
                            // Messages are processed one after another, and the file is deleted
                            // after each upload.
                            string emlPath = tempPath + "5353534534.eml";

                            CreateIMailMessage(emlPath, "", bodyText, bodyType, attachmentFiles, fromAddress, toAddress, ccAddress, bccAddress, ReceivedDate, strSubject, receivedItemText);
                            Email2Exchange(targetFolder.Id, emlPath);

                            System.IO.File.Delete(emlPath);
                        }
                        catch
                        {
                        }

                        if (TreeViewNotesDB.InvokeRequired)
                        {
                            TreeViewNotesDB.Invoke(new MethodInvoker(delegate
                            {
                                ExportMessageLabel.Text = "Converted Text = " + strSubject;
                                // Value = i stays within the maximum set above, because i never
                                // exceeds NC.Count.
                                ExportMessageProgressBar.Value = i;
                            }));
                        }
                        else
                        {
                            ExportMessageLabel.Text = "Converted Text = " + strSubject;
                            ExportMessageProgressBar.Value = i;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the extraction path for an attachment from the last component of its name only,
        /// so "sub\report.pdf" in folder F gives "F\report.pdf". It returns null for a name that is
        /// empty, ".", or "..", and callers then skip that attachment.
        /// </summary>
        private static string GetAttachmentFilePath(string folder, string attachmentName)
        {
            string fileName = Path.GetFileName(attachmentName);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            {
                return null;
            }
            return folder + "\\" + fileName;
        }

        /// <summary>
        /// Decodes base64 text and reads the bytes as UTF-8. FromBase64String throws
        /// FormatException on invalid input, which is left to the callers' try blocks.
        /// </summary>
        private string base64Decode(string input)
        {
            byte[] bytes = System.Convert.FromBase64String(input);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Flattens a Notes item value, an object array, into one string: a single element as it
        /// is, several joined with ';', so {"A","B"} gives "A;B". CN= prefixes and the fixed O=
        /// components are then removed. Null gives "". A non-array value, or a non-string element
        /// in a multi-valued item, throws into the catch, which returns whatever was built so far
        /// without the final clean-up.
        /// </summary>
        private string GetAspItemValues(object obj)
        {
            string output = "";

            if (obj == null)
            {
                return "";
            }
            try
            {
                object[] values = (object[])obj;

                if (values.Count() != 0)
                {
                    if (values.Count() == 1)
                    {
                        output = values[0].ToString();
                    }
                    else
                    {
                        foreach (string item in values)
                        {
                            output = output + item + ";";
                        }

                        // Removes the trailing separator, so "A;B;" becomes "A;B".
                        if (output.Length > 0)
                        {
                            output = output.Substring(0, output.Length - 1);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(output))
                {
                    output = output.Replace("CN=", "");
                    output = output.Replace("CN=", "");
                    output = output.Replace("O=dalvira", "");
                    output = output.Replace("O=stats", "");
                }
            }
            catch
            {
            }

            return output;
        }

        /// <summary>
        /// Turns each element of an item value array into a string. Null input gives null output;
        /// the foreach in CreateIMailMessage then throws into its catch, and no custom headers are
        /// written.
        /// </summary>
        private List<string> XCustomHeaders(object obj)
        {
            List<string> headerlist = new List<string>();

            if (obj == null)
            {
                return null;
            }

            object[] values = (object[])obj;
            foreach (object item in values)
            {
                headerlist.Add(item.ToString());
            }

            return headerlist;
        }

        /// <summary>
        /// Writes one message as a MIME file at savepath and returns that path even when building
        /// or writing failed. To, Cc and Bcc are always present, possibly empty, and From is
        /// present only when fromAddress is non-null. Each recipient group, the date, the custom
        /// headers, the attachments and the body sit in their own try, so one failing part does not
        /// stop the rest.
        /// </summary>
        private string CreateIMailMessage(string savepath, string FileName, string BodyText, string type, List<AttachmentList> attachments, List<NSFEmailAddress> fromAddress, List<NSFEmailAddress> toAddress, List<NSFEmailAddress> ccAddress, List<NSFEmailAddress> bccAddress, string date, string subject, object ExtraHeaderTags)
        {
            string attachmentFileName = "";

            try
            {
                Mime mimeMessage = new Mime();
                MimeEntity entity = mimeMessage.MainEntity;

                entity.To = new AddressList();

                if (toAddress != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress Address in toAddress)
                        {
                            if (Address != null)
                            {
                                // An entry without an Address uses its Name as both display name
                                // and address, which is how nsfEmail's fallback entries get
                                // through; To, Cc, Bcc and From all follow this rule.
                                if (string.IsNullOrEmpty(Address.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Name);
                                    entity.To.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Address);
                                    entity.To.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                entity.Cc = new AddressList();
                if (ccAddress != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress Address in ccAddress)
                        {
                            if (Address != null)
                            {
                                if (string.IsNullOrEmpty(Address.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Name);
                                    entity.Cc.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Address);
                                    entity.Cc.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                entity.Bcc = new AddressList();
                if (bccAddress != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress Address in bccAddress)
                        {
                            if (Address != null)
                            {
                                if (string.IsNullOrEmpty(Address.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Name);
                                    entity.Bcc.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Address);
                                    entity.Bcc.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (fromAddress != null)
                {
                    try
                    {
                        entity.From = new AddressList();
                        foreach (NSFEmailAddress Address in fromAddress)
                        {
                            if (Address != null)
                            {
                                if (string.IsNullOrEmpty(Address.Address))
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Name);
                                    entity.From.Add(mailbox);
                                }
                                else
                                {
                                    MailboxAddress mailbox = new MailboxAddress(Address.Name, Address.Address);
                                    entity.From.Add(mailbox);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // The date text is parsed with the current culture; a value it rejects leaves
                // entity.Date unassigned.
                if (date != null && date != "")
                {
                    try
                    {
                        entity.Date = DateTime.Parse(date);
                    }
                    catch
                    { }
                }

                if (subject != null)
                {
                    entity.Subject = subject;
                }

                try
                {
                    List<string> CustomHeaders = XCustomHeaders(ExtraHeaderTags);
                    foreach (string Header in CustomHeaders)
                    {
                        // Every value becomes one instance of the same fixed X- header.
                        entity.Header.Add("X-DalviraImport ", Header);
                    }
                }
                catch
                {
                }

                try
                {
                    // The multipart/mixed entity holds its parts in the order they are added:
                    // attachments first, then the body part.
                    entity.ContentType = MediaType_enum.Multipart_mixed;

                    if (attachments.Count != 0)
                    {
                        foreach (AttachmentList att in attachments)
                        {
                            if (att != null)
                            {
                                // The MIME file name comes from the extracted path, which
                                // GetAttachmentFilePath already reduced to the last component of
                                // the original name.
                                attachmentFileName = Path.GetFileName(att.filepath);

                                MimeEntity attachmentPart = entity.ChildEntities.Add();
                                attachmentPart.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentPart.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentPart.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentPart.ContentDisposition_FileName = attachmentFileName;
                                attachmentPart.DataFromFile(att.filepath);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // A type other than "text" or "html" leaves the added body part empty.
                    MimeEntity bodyPart = entity.ChildEntities.Add();
                    if (type == "text")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_plain;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;

                        bodyPart.DataText = BodyText;
                    }
                    else
                    {
                        if (type == "html")
                        {
                            bodyPart.ContentType = MediaType_enum.Text_html;
                            bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                            bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                            bodyPart.DataText = BodyText;
                        }
                    }
                }
                catch
                {
                }

                mimeMessage.ToFile(savepath);
            }
            catch
            {
            }

            return savepath;
        }

        /// <summary>
        /// Passes a check or uncheck of any node on to all its descendants; parents are not updated
        /// when a child changes.
        /// </summary>
        private void TreeViewNotesDB_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                CheckAllChildNodes(e.Node, true);
            }
            else
            {
                CheckAllChildNodes(e.Node, false);
            }
        }

        /// <summary>
        /// Sets the cancel flag and closes the form, the same as cancelButton_Click.
        /// </summary>
        private void buttonMigrate_Click(object sender, EventArgs e)
        {
            _isCancelled = true;
            Close();
        }

        /// <summary>
        /// This handler and radioButtonDomain_CheckedChanged_1 both set the host and version
        /// controls when the selection moves. When this radio button is cleared they differ only
        /// for textBoxHost and label1, so the final state of those two depends on which handler
        /// runs last.
        /// </summary>
        private void RadioNormalLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioNormalLogin.Checked)
            {
                label2.Enabled = true;
                textBoxHost.Enabled = true;
                label1.Enabled = true;
                cbVersion.Enabled = true;
            }
            else
            {
                label2.Enabled = false;
                textBoxHost.Enabled = true;
                label1.Enabled = true;
                cbVersion.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the SMTP mapping dialog modally with the source files and SQL data. When it
        /// closes, its nscnList replaces the current mapping only if it holds at least one entry,
        /// so closing with an empty or null list keeps the previous mapping.
        /// </summary>
        private void smtpButton_Click(object sender, EventArgs e)
        {
            SMTPConfigration mappingDialog = new SMTPConfigration();

            mappingDialog.sourceFileListData = sourceFileListData;
            mappingDialog.sqldata = sqldata;

            mappingDialog.StartPosition = FormStartPosition.CenterParent;
            mappingDialog.FormClosed += new FormClosedEventHandler(delegate(object closedSender, FormClosedEventArgs arg)
            {
                if (mappingDialog.nscnList != null && mappingDialog.nscnList.Count > 0)
                {
                    nscnList = mappingDialog.nscnList;
                }
            });
            mappingDialog.ShowDialog();
        }

        /// <summary>
        /// Reuses smtpButton_Click with null arguments, which that method does not read.
        /// </summary>
        private void linkSMTP_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            smtpButton_Click(null, null);
        }
    }
}
