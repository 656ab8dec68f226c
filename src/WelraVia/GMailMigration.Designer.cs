namespace WelraVia
{
    partial class GMailMigration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gpbIMAPCredentials;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExitIMAP;
        private System.Windows.Forms.Button btnIMAPConnect;
        private System.Windows.Forms.Label gmaillabel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_imap_password;
        private System.Windows.Forms.TextBox txt_imap_user;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblConnectionStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnStartMigration;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView trvFolders;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ImageList ImgList;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkDateFilter;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker dtFromDate;
        private System.Windows.Forms.DateTimePicker dtToDate;
        private System.Windows.Forms.TextBox txt_imap_server;
        private System.Windows.Forms.Label gmaillabel8;
        private System.Windows.Forms.ComboBox cmbSecurityType;
        private System.Windows.Forms.Panel panel2;
        private MRG.Controls.UI.LoadingCircle loadingCircle1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_imap_port;
        private System.Windows.Forms.Label lblProfileName;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.LinkLabel lnkSMTP;
        private System.Windows.Forms.CheckBox chkUseSmtpMap;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelraVia.GMailMigration));
            this.gpbIMAPCredentials = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_imap_port = new System.Windows.Forms.TextBox();
            this.gmaillabel8 = new System.Windows.Forms.Label();
            this.cmbSecurityType = new System.Windows.Forms.ComboBox();
            this.txt_imap_server = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_imap_password = new System.Windows.Forms.TextBox();
            this.txt_imap_user = new System.Windows.Forms.TextBox();
            this.gmaillabel3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnExitIMAP = new System.Windows.Forms.Button();
            this.btnIMAPConnect = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.lnkSMTP = new System.Windows.Forms.LinkLabel();
            this.chkUseSmtpMap = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkDateFilter = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.dtFromDate = new System.Windows.Forms.DateTimePicker();
            this.dtToDate = new System.Windows.Forms.DateTimePicker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStartMigration = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.trvFolders = new System.Windows.Forms.TreeView();
            this.ImgList = new System.Windows.Forms.ImageList(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.label7 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.gpbIMAPCredentials.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbIMAPCredentials
            // 
            this.gpbIMAPCredentials.Controls.Add(this.label8);
            this.gpbIMAPCredentials.Controls.Add(this.txt_imap_port);
            this.gpbIMAPCredentials.Controls.Add(this.gmaillabel8);
            this.gpbIMAPCredentials.Controls.Add(this.cmbSecurityType);
            this.gpbIMAPCredentials.Controls.Add(this.txt_imap_server);
            this.gpbIMAPCredentials.Controls.Add(this.label1);
            this.gpbIMAPCredentials.Controls.Add(this.txt_imap_password);
            this.gpbIMAPCredentials.Controls.Add(this.txt_imap_user);
            this.gpbIMAPCredentials.Controls.Add(this.gmaillabel3);
            this.gpbIMAPCredentials.Controls.Add(this.label2);
            this.gpbIMAPCredentials.Controls.Add(this.btnExitIMAP);
            this.gpbIMAPCredentials.Controls.Add(this.btnIMAPConnect);
            this.gpbIMAPCredentials.Location = new System.Drawing.Point(237, 28);
            this.gpbIMAPCredentials.Name = "gpbIMAPCredentials";
            this.gpbIMAPCredentials.Size = new System.Drawing.Size(478, 246);
            this.gpbIMAPCredentials.TabIndex = 0;
            this.gpbIMAPCredentials.TabStop = false;
            this.gpbIMAPCredentials.Text = "Destination Server Credentials";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 125);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Port :";
            // 
            // txt_imap_port
            // 
            this.txt_imap_port.Location = new System.Drawing.Point(151, 118);
            this.txt_imap_port.Name = "txt_imap_port";
            this.txt_imap_port.Size = new System.Drawing.Size(314, 20);
            this.txt_imap_port.TabIndex = 13;
            // 
            // gmaillabel8
            // 
            this.gmaillabel8.AutoSize = true;
            this.gmaillabel8.Location = new System.Drawing.Point(20, 157);
            this.gmaillabel8.Name = "gmaillabel8";
            this.gmaillabel8.Size = new System.Drawing.Size(85, 13);
            this.gmaillabel8.TabIndex = 12;
            this.gmaillabel8.Text = "Security / Port :";
            // 
            // cmbSecurityType
            // 
            this.cmbSecurityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecurityType.FormattingEnabled = true;
            this.cmbSecurityType.Items.AddRange(new object[] {
            "Secure Socket Layer (SSL)",
            "None",
            "SSL (Always)",
            "SSL (If Available)",
            "TLS (If Available)"});
            this.cmbSecurityType.Location = new System.Drawing.Point(151, 149);
            this.cmbSecurityType.Name = "cmbSecurityType";
            this.cmbSecurityType.Size = new System.Drawing.Size(314, 21);
            this.cmbSecurityType.TabIndex = 11;
            // 
            // txt_imap_server
            // 
            this.txt_imap_server.Location = new System.Drawing.Point(151, 29);
            this.txt_imap_server.Name = "txt_imap_server";
            this.txt_imap_server.Size = new System.Drawing.Size(314, 20);
            this.txt_imap_server.TabIndex = 10;
            this.txt_imap_server.Text = "imap.gmail.com";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "IMAP Host :";
            // 
            // txt_imap_password
            // 
            this.txt_imap_password.Location = new System.Drawing.Point(151, 89);
            this.txt_imap_password.Name = "txt_imap_password";
            this.txt_imap_password.Size = new System.Drawing.Size(314, 20);
            this.txt_imap_password.TabIndex = 5;
            this.txt_imap_password.UseSystemPasswordChar = true;
            // 
            // txt_imap_user
            // 
            this.txt_imap_user.Location = new System.Drawing.Point(151, 58);
            this.txt_imap_user.Name = "txt_imap_user";
            this.txt_imap_user.Size = new System.Drawing.Size(314, 20);
            this.txt_imap_user.TabIndex = 4;
            // 
            // gmaillabel3
            // 
            this.gmaillabel3.AutoSize = true;
            this.gmaillabel3.Location = new System.Drawing.Point(21, 92);
            this.gmaillabel3.Name = "gmaillabel3";
            this.gmaillabel3.Size = new System.Drawing.Size(62, 13);
            this.gmaillabel3.TabIndex = 3;
            this.gmaillabel3.Text = "Admin password :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "User/Loginname  :";
            // 
            // btnExitIMAP
            // 
            this.btnExitIMAP.Location = new System.Drawing.Point(312, 177);
            this.btnExitIMAP.Name = "btnExitIMAP";
            this.btnExitIMAP.Size = new System.Drawing.Size(84, 32);
            this.btnExitIMAP.TabIndex = 1;
            this.btnExitIMAP.Text = "Exit";
            this.btnExitIMAP.UseVisualStyleBackColor = true;
            this.btnExitIMAP.Click += new System.EventHandler(this.btnExitIMAP_Click);
            // 
            // btnIMAPConnect
            // 
            this.btnIMAPConnect.Location = new System.Drawing.Point(180, 177);
            this.btnIMAPConnect.Name = "btnIMAPConnect";
            this.btnIMAPConnect.Size = new System.Drawing.Size(126, 32);
            this.btnIMAPConnect.TabIndex = 0;
            this.btnIMAPConnect.Text = "Connect";
            this.btnIMAPConnect.UseVisualStyleBackColor = true;
            this.btnIMAPConnect.Click += new System.EventHandler(this.btnIMAPConnect_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnStartMigration);
            this.groupBox2.Location = new System.Drawing.Point(233, 280);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(482, 228);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Migration Profile Setting";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lnkSMTP);
            this.groupBox6.Controls.Add(this.chkUseSmtpMap);
            this.groupBox6.Location = new System.Drawing.Point(9, 128);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(460, 55);
            this.groupBox6.TabIndex = 33;
            this.groupBox6.TabStop = false;
            // 
            // lnkSMTP
            // 
            this.lnkSMTP.AutoSize = true;
            this.lnkSMTP.Location = new System.Drawing.Point(6, 27);
            this.lnkSMTP.Name = "lnkSMTP";
            this.lnkSMTP.Size = new System.Drawing.Size(254, 13);
            this.lnkSMTP.TabIndex = 26;
            this.lnkSMTP.TabStop = true;
            this.lnkSMTP.Text = "Click here to Upload NScnAddress.NSF(Optional)";
            this.lnkSMTP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSMTP_LinkClicked);
            // 
            // chkUseSmtpMap
            // 
            this.chkUseSmtpMap.AutoSize = true;
            this.chkUseSmtpMap.Location = new System.Drawing.Point(10, 0);
            this.chkUseSmtpMap.Name = "chkUseSmtpMap";
            this.chkUseSmtpMap.Size = new System.Drawing.Size(215, 17);
            this.chkUseSmtpMap.TabIndex = 25;
            this.chkUseSmtpMap.Text = "Upgrade Single to legacy E-mail";
            this.chkUseSmtpMap.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkDateFilter);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.dtFromDate);
            this.groupBox5.Controls.Add(this.dtToDate);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox5.Location = new System.Drawing.Point(6, 31);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(464, 86);
            this.groupBox5.TabIndex = 30;
            this.groupBox5.TabStop = false;
            // 
            // chkDateFilter
            // 
            this.chkDateFilter.AutoSize = true;
            this.chkDateFilter.Location = new System.Drawing.Point(7, 0);
            this.chkDateFilter.Name = "chkDateFilter";
            this.chkDateFilter.Size = new System.Drawing.Size(108, 17);
            this.chkDateFilter.TabIndex = 4;
            this.chkDateFilter.Text = "Date Filter (utc)";
            this.chkDateFilter.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 60);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(52, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "To Date :";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(19, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "From date:";
            // 
            // dtFromDate
            // 
            this.dtFromDate.Location = new System.Drawing.Point(108, 29);
            this.dtFromDate.Name = "dtFromDate";
            this.dtFromDate.Size = new System.Drawing.Size(330, 20);
            this.dtFromDate.TabIndex = 1;
            // 
            // dtToDate
            // 
            this.dtToDate.Location = new System.Drawing.Point(108, 56);
            this.dtToDate.Name = "dtToDate";
            this.dtToDate.Size = new System.Drawing.Size(329, 20);
            this.dtToDate.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(256, 189);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Exit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStartMigration
            // 
            this.btnStartMigration.Location = new System.Drawing.Point(98, 189);
            this.btnStartMigration.Name = "btnStartMigration";
            this.btnStartMigration.Size = new System.Drawing.Size(152, 28);
            this.btnStartMigration.TabIndex = 2;
            this.btnStartMigration.Text = "Start Migration";
            this.btnStartMigration.UseVisualStyleBackColor = true;
            this.btnStartMigration.Click += new System.EventHandler(this.btnStartMigration_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.trvFolders);
            this.groupBox1.Location = new System.Drawing.Point(2, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 659);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mail Folders";
            // 
            // trvFolders
            // 
            this.trvFolders.CheckBoxes = true;
            this.trvFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvFolders.FullRowSelect = true;
            this.trvFolders.HideSelection = false;
            this.trvFolders.ImageIndex = 0;
            this.trvFolders.ImageList = this.ImgList;
            this.trvFolders.Location = new System.Drawing.Point(3, 16);
            this.trvFolders.Name = "trvFolders";
            this.trvFolders.SelectedImageIndex = 0;
            this.trvFolders.Size = new System.Drawing.Size(221, 640);
            this.trvFolders.TabIndex = 21;
            this.trvFolders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvFolders_AfterCheck);
            // 
            // ImgList
            // 
            this.ImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgList.ImageStream")));
            this.ImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgList.Images.SetKeyName(0, "(1144).bmp");
            this.ImgList.Images.SetKeyName(1, "(1145).bmp");
            this.ImgList.Images.SetKeyName(2, "(1146).bmp");
            this.ImgList.Images.SetKeyName(3, "(1157).bmp");
            this.ImgList.Images.SetKeyName(4, "(1163).bmp");
            this.ImgList.Images.SetKeyName(5, "(1166).bmp");
            this.ImgList.Images.SetKeyName(6, "(1167).bmp");
            this.ImgList.Images.SetKeyName(7, "(1172).bmp");
            this.ImgList.Images.SetKeyName(8, "(1173).bmp");
            this.ImgList.Images.SetKeyName(9, "(1176).bmp");
            this.ImgList.Images.SetKeyName(10, "(1177).bmp");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Location = new System.Drawing.Point(537, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Current Status :";
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnectionStatus.ForeColor = System.Drawing.Color.Green;
            this.lblConnectionStatus.Location = new System.Drawing.Point(623, 12);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new System.Drawing.Size(92, 13);
            this.lblConnectionStatus.TabIndex = 4;
            this.lblConnectionStatus.Text = "Not Connected";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblProfileName);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.btnExit);
            this.groupBox4.Controls.Add(this.lblStatus);
            this.groupBox4.Controls.Add(this.progressBar1);
            this.groupBox4.Location = new System.Drawing.Point(231, 514);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(490, 157);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Status";
            // 
            // lblProfileName
            // 
            this.lblProfileName.AutoSize = true;
            this.lblProfileName.Location = new System.Drawing.Point(8, 27);
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.Size = new System.Drawing.Size(52, 13);
            this.lblProfileName.TabIndex = 25;
            this.lblProfileName.Text = "........You";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.loadingCircle1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Location = new System.Drawing.Point(270, 112);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(214, 31);
            this.panel2.TabIndex = 23;
            this.panel2.Visible = false;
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
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(38, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(157, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Please Wait Verifying Server .....";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(155, 112);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(101, 29);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(4, 56);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(52, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "........You";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 83);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(478, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // GMailMigration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 676);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.lblConnectionStatus);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gpbIMAPCredentials);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMailMigration";
            this.Text = "Gmail";
            this.Load += new System.EventHandler(this.GMailMigration_Load);
            this.gpbIMAPCredentials.ResumeLayout(false);
            this.gpbIMAPCredentials.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
