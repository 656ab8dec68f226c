using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelraVia
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, so docking resolves once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            OutlookStyleControls.OutlookBarButton mailsButton = new OutlookStyleControls.OutlookBarButton();
            OutlookStyleControls.OutlookBarButton contactsButton = new OutlookStyleControls.OutlookBarButton();
            OutlookStyleControls.OutlookBarButton calendarButton = new OutlookStyleControls.OutlookBarButton();
            OutlookStyleControls.OutlookBarButton tasksButton = new OutlookStyleControls.OutlookBarButton();
            OutlookStyleControls.OutlookBarButton notesButton = new OutlookStyleControls.OutlookBarButton();
            OutlookStyleControls.OutlookBarButton journalButton = new OutlookStyleControls.OutlookBarButton();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            mainMenu = new System.Windows.Forms.MenuStrip();
            fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            convertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpSubMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            statusStrip = new System.Windows.Forms.StatusStrip();
            progressBar = new System.Windows.Forms.ToolStripProgressBar();
            statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            mainSplit = new System.Windows.Forms.SplitContainer();
            leftSplit = new System.Windows.Forms.SplitContainer();
            treePanel = new System.Windows.Forms.Panel();
            MessageTree = new System.Windows.Forms.TreeView();
            treeHeaderPanel = new System.Windows.Forms.Panel();
            treeHeaderLabel = new System.Windows.Forms.Label();
            outlookBar = new OutlookStyleControls.OutlookBar();
            rightSplit = new System.Windows.Forms.SplitContainer();
            itemList = new Paravit.FastObjectListView();
            checkColumn = new Paravit.OLVColumn();
            iconColumn = new Paravit.OLVColumn();
            markerColumn = new Paravit.OLVColumn();
            primaryColumn = new Paravit.OLVColumn();
            secondaryColumn = new Paravit.OLVColumn();
            tertiaryColumn = new Paravit.OLVColumn();
            itemImages = new System.Windows.Forms.ImageList(components);
            headerPanel = new System.Windows.Forms.Panel();
            loadingPanel = new System.Windows.Forms.Panel();
            loadingPanelButton = new System.Windows.Forms.Button();
            loadingCircle = new MRG.Controls.UI.LoadingCircle();
            loadingLabel = new System.Windows.Forms.Label();
            CcLabel = new System.Windows.Forms.Label();
            ToLabel = new System.Windows.Forms.Label();
            SubjectLabel = new System.Windows.Forms.Label();
            FromLabel = new System.Windows.Forms.Label();
            DateLabel = new System.Windows.Forms.Label();
            dateCaptionLabel = new System.Windows.Forms.Label();
            ccCaptionLabel = new System.Windows.Forms.Label();
            toCaptionLabel = new System.Windows.Forms.Label();
            subjectCaptionLabel = new System.Windows.Forms.Label();
            fromCaptionLabel = new System.Windows.Forms.Label();
            headerLine = new System.Windows.Forms.Panel();
            attachmentsLine = new System.Windows.Forms.Panel();
            AttachmentsView = new System.Windows.Forms.ListView();
            Browser = new System.Windows.Forms.WebBrowser();
            itemContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            exportContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            logoPicture = new System.Windows.Forms.PictureBox();
            toolBar = new System.Windows.Forms.ToolStrip();
            openButton = new System.Windows.Forms.ToolStripButton();
            separator1 = new System.Windows.Forms.ToolStripSeparator();
            exportButton = new System.Windows.Forms.ToolStripButton();
            separator2 = new System.Windows.Forms.ToolStripSeparator();
            office365Button = new System.Windows.Forms.ToolStripButton();
            separator3 = new System.Windows.Forms.ToolStripSeparator();
            gmailButton = new System.Windows.Forms.ToolStripButton();
            separator4 = new System.Windows.Forms.ToolStripSeparator();
            supportButton = new System.Windows.Forms.ToolStripButton();
            separator6 = new System.Windows.Forms.ToolStripSeparator();
            buyButton = new System.Windows.Forms.ToolStripButton();
            separator7 = new System.Windows.Forms.ToolStripSeparator();
            exitButton = new System.Windows.Forms.ToolStripButton();
            folderImages = new System.Windows.Forms.ImageList(components);
            smtpButton = new System.Windows.Forms.ToolStripButton();
            separator5 = new System.Windows.Forms.ToolStripSeparator();
            mainMenu.SuspendLayout();
            statusStrip.SuspendLayout();
            mainSplit.Panel1.SuspendLayout();
            mainSplit.Panel2.SuspendLayout();
            mainSplit.SuspendLayout();
            leftSplit.Panel1.SuspendLayout();
            leftSplit.Panel2.SuspendLayout();
            leftSplit.SuspendLayout();
            treePanel.SuspendLayout();
            treeHeaderPanel.SuspendLayout();
            rightSplit.Panel1.SuspendLayout();
            rightSplit.Panel2.SuspendLayout();
            rightSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(itemList)).BeginInit();
            headerPanel.SuspendLayout();
            loadingPanel.SuspendLayout();
            itemContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(logoPicture)).BeginInit();
            toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            mainMenu.BackColor = System.Drawing.Color.FromArgb(74, 134, 172);
            mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileMenuItem, helpMenuItem });
            mainMenu.Location = new System.Drawing.Point(0, 0);
            mainMenu.Name = Strings.StringTable.Get(48706);
            mainMenu.Size = new System.Drawing.Size(1147, 24);
            mainMenu.TabIndex = 0;
            mainMenu.Text = Strings.StringTable.Get(48706);
            // 
            // fileMenuItem
            // 
            fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { convertMenuItem, saveMenuItem, exitMenuItem });
            fileMenuItem.Name = Strings.StringTable.Get(48730);
            fileMenuItem.Size = new System.Drawing.Size(37, 20);
            fileMenuItem.Text = Strings.StringTable.Get(48776);
            // 
            // convertMenuItem
            // 
            convertMenuItem.Name = Strings.StringTable.Get(48790);
            convertMenuItem.Size = new System.Drawing.Size(108, 22);
            convertMenuItem.Text = Strings.StringTable.Get(48836);
            convertMenuItem.Click += new System.EventHandler(OnConvertClicked);
            // 
            // saveMenuItem
            // 
            saveMenuItem.Name = Strings.StringTable.Get(48848);
            saveMenuItem.Size = new System.Drawing.Size(108, 22);
            saveMenuItem.Text = Strings.StringTable.Get(48898);
            saveMenuItem.Click += new System.EventHandler(OnSaveClicked);
            // 
            // exitMenuItem
            // 
            exitMenuItem.Name = Strings.StringTable.Get(48914);
            exitMenuItem.Size = new System.Drawing.Size(108, 22);
            exitMenuItem.Text = Strings.StringTable.Get(10718);
            exitMenuItem.Click += new System.EventHandler(OnExitClicked);
            // 
            // helpMenuItem
            // 
            helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { aboutMenuItem, helpSubMenuItem });
            helpMenuItem.Name = Strings.StringTable.Get(48960);
            helpMenuItem.Size = new System.Drawing.Size(44, 20);
            helpMenuItem.Text = Strings.StringTable.Get(49006);
            // 
            // aboutMenuItem
            // 
            aboutMenuItem.Name = Strings.StringTable.Get(49020);
            aboutMenuItem.Size = new System.Drawing.Size(148, 22);
            aboutMenuItem.Text = Strings.StringTable.Get(49068);
            aboutMenuItem.Click += new System.EventHandler(OnAboutMenuClicked);
            // 
            // helpSubMenuItem
            // 
            helpSubMenuItem.Name = Strings.StringTable.Get(49082);
            helpSubMenuItem.Size = new System.Drawing.Size(148, 22);
            helpSubMenuItem.Text = Strings.StringTable.Get(49144);
            helpSubMenuItem.Click += new System.EventHandler(OnHelpPageClicked);
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { progressBar, statusLabel });
            statusStrip.Location = new System.Drawing.Point(0, 619);
            statusStrip.Name = Strings.StringTable.Get(23582);
            statusStrip.Size = new System.Drawing.Size(1147, 22);
            statusStrip.TabIndex = 1;
            statusStrip.Text = Strings.StringTable.Get(23582);
            // 
            // progressBar
            // 
            progressBar.Name = Strings.StringTable.Get(5064);
            progressBar.Size = new System.Drawing.Size(300, 16);
            // 
            // statusLabel
            // 
            statusLabel.Name = Strings.StringTable.Get(49174);
            statusLabel.Size = new System.Drawing.Size(65, 17);
            statusLabel.Text = Strings.StringTable.Get(49220);
            // 
            // mainSplit
            // 
            mainSplit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            mainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            mainSplit.Location = new System.Drawing.Point(0, 78);
            mainSplit.Name = Strings.StringTable.Get(49246);
            mainSplit.Panel1.Controls.Add(leftSplit);
            mainSplit.Panel2.Controls.Add(rightSplit);
            mainSplit.Size = new System.Drawing.Size(1147, 541);
            mainSplit.SplitterDistance = 268;
            mainSplit.TabIndex = 3;
            // 
            // leftSplit
            // 
            leftSplit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            leftSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            leftSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            leftSplit.Location = new System.Drawing.Point(0, 0);
            leftSplit.Name = Strings.StringTable.Get(49280);
            leftSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            leftSplit.Panel1.Controls.Add(treePanel);
            leftSplit.Panel1.Controls.Add(treeHeaderPanel);
            leftSplit.Panel2.Controls.Add(outlookBar);
            leftSplit.Size = new System.Drawing.Size(268, 541);
            leftSplit.SplitterDistance = 283;
            leftSplit.TabIndex = 0;
            // 
            // treePanel
            // 
            treePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            treePanel.BackColor = System.Drawing.Color.White;
            treePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            treePanel.Controls.Add(MessageTree);
            treePanel.Location = new System.Drawing.Point(-1, 28);
            treePanel.Name = Strings.StringTable.Get(5890);
            treePanel.Size = new System.Drawing.Size(267, 253);
            treePanel.TabIndex = 2;
            // 
            // MessageTree
            // 
            MessageTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            MessageTree.CheckBoxes = true;
            MessageTree.Dock = System.Windows.Forms.DockStyle.Fill;
            MessageTree.FullRowSelect = true;
            MessageTree.HideSelection = false;
            MessageTree.Location = new System.Drawing.Point(0, 0);
            MessageTree.Name = Strings.StringTable.Get(4218);
            MessageTree.Size = new System.Drawing.Size(265, 251);
            MessageTree.TabIndex = 0;
            MessageTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(OnTreeAfterCheck);
            MessageTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(TV_Folder_AfterSelect);
            // 
            // treeHeaderPanel
            // 
            treeHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            treeHeaderPanel.Controls.Add(treeHeaderLabel);
            treeHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            treeHeaderPanel.Location = new System.Drawing.Point(0, 0);
            treeHeaderPanel.Name = Strings.StringTable.Get(6026);
            treeHeaderPanel.Size = new System.Drawing.Size(266, 26);
            treeHeaderPanel.TabIndex = 1;
            // 
            // treeHeaderLabel
            // 
            treeHeaderLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            treeHeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            treeHeaderLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            treeHeaderLabel.Font = new System.Drawing.Font(Strings.StringTable.Get(4558), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeHeaderLabel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            treeHeaderLabel.Location = new System.Drawing.Point(0, 0);
            treeHeaderLabel.Name = Strings.StringTable.Get(3178);
            treeHeaderLabel.Size = new System.Drawing.Size(264, 24);
            treeHeaderLabel.TabIndex = 0;
            treeHeaderLabel.Text = Strings.StringTable.Get(45384);
            treeHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // outlookBar
            // 
            outlookBar.BackColor = System.Drawing.SystemColors.Highlight;
            outlookBar.BackgroundImage = global::WelraVia.Properties.Resources.headerbg;
            outlookBar.ButtonHeight = 40;
            mailsButton.Enabled = true;
            mailsButton.Image = global::WelraVia.Properties.Resources.Mails;
            mailsButton.Tag = null;
            mailsButton.Text = Strings.StringTable.Get(49314);
            contactsButton.Enabled = true;
            contactsButton.Image = global::WelraVia.Properties.Resources.Contacts;
            contactsButton.Tag = null;
            contactsButton.Text = Strings.StringTable.Get(260);
            calendarButton.Enabled = true;
            calendarButton.Image = global::WelraVia.Properties.Resources.calendar;
            calendarButton.Tag = null;
            calendarButton.Text = Strings.StringTable.Get(332);
            tasksButton.Enabled = true;
            tasksButton.Image = global::WelraVia.Properties.Resources.tasks;
            tasksButton.Tag = null;
            tasksButton.Text = Strings.StringTable.Get(7374);
            notesButton.Enabled = true;
            notesButton.Image = global::WelraVia.Properties.Resources.notes;
            notesButton.Tag = null;
            notesButton.Text = Strings.StringTable.Get(420);
            journalButton.Enabled = true;
            journalButton.Image = global::WelraVia.Properties.Resources.journal;
            journalButton.Tag = null;
            journalButton.Text = Strings.StringTable.Get(498);
            outlookBar.Buttons.Add(mailsButton);
            outlookBar.Buttons.Add(contactsButton);
            outlookBar.Buttons.Add(calendarButton);
            outlookBar.Buttons.Add(tasksButton);
            outlookBar.Buttons.Add(notesButton);
            outlookBar.Buttons.Add(journalButton);
            outlookBar.Cursor = System.Windows.Forms.Cursors.Hand;
            outlookBar.Dock = System.Windows.Forms.DockStyle.Fill;
            outlookBar.Font = new System.Drawing.Font(Strings.StringTable.Get(4558), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            outlookBar.GradientButtonHoverDark = System.Drawing.Color.FromArgb(247, 192, 91);
            outlookBar.GradientButtonHoverLight = System.Drawing.Color.FromArgb(255, 255, 220);
            outlookBar.GradientButtonNormalDark = System.Drawing.Color.LightSteelBlue;
            outlookBar.GradientButtonNormalLight = System.Drawing.Color.FromArgb(222, 239, 246);
            outlookBar.GradientButtonSelectedDark = System.Drawing.Color.FromArgb(239, 150, 21);
            outlookBar.GradientButtonSelectedLight = System.Drawing.Color.FromArgb(251, 230, 148);
            outlookBar.Location = new System.Drawing.Point(0, 0);
            outlookBar.Name = Strings.StringTable.Get(49328);
            outlookBar.SelectedButton = null;
            outlookBar.Size = new System.Drawing.Size(266, 252);
            outlookBar.TabIndex = 0;
            outlookBar.Load += new System.EventHandler(OnOutlookBarLoad);
            outlookBar.Click += new OutlookStyleControls.OutlookBar.ButtonClickEventHandler(OnOutlookBarButtonClicked);
            // 
            // rightSplit
            // 
            rightSplit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            rightSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            rightSplit.Location = new System.Drawing.Point(0, 0);
            rightSplit.Name = Strings.StringTable.Get(49354);
            rightSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            rightSplit.Panel1.Controls.Add(itemList);
            rightSplit.Panel2.Controls.Add(headerPanel);
            rightSplit.Panel2.Controls.Add(headerLine);
            rightSplit.Panel2.Controls.Add(attachmentsLine);
            rightSplit.Panel2.Controls.Add(AttachmentsView);
            rightSplit.Panel2.Controls.Add(Browser);
            rightSplit.Size = new System.Drawing.Size(875, 541);
            rightSplit.SplitterDistance = 166;
            rightSplit.TabIndex = 0;
            // 
            // itemList
            // 
            itemList.AllColumns.Add(checkColumn);
            itemList.AllColumns.Add(iconColumn);
            itemList.AllColumns.Add(markerColumn);
            itemList.AllColumns.Add(primaryColumn);
            itemList.AllColumns.Add(secondaryColumn);
            itemList.AllColumns.Add(tertiaryColumn);
            itemList.AllowColumnReorder = true;
            itemList.AllowDrop = true;
            itemList.CellEditUseWholeCell = false;
            itemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { checkColumn, iconColumn, markerColumn, primaryColumn, secondaryColumn, tertiaryColumn });
            itemList.Cursor = System.Windows.Forms.Cursors.Default;
            itemList.Dock = System.Windows.Forms.DockStyle.Fill;
            itemList.FullRowSelect = true;
            itemList.GridLines = true;
            itemList.HeaderUsesThemes = true;
            itemList.HeaderWordWrap = true;
            itemList.HideSelection = false;
            itemList.HighlightBackgroundColor = System.Drawing.Color.Empty;
            itemList.HighlightForegroundColor = System.Drawing.Color.Empty;
            itemList.IncludeColumnHeadersInCopy = true;
            itemList.LargeImageList = itemImages;
            itemList.Location = new System.Drawing.Point(0, 0);
            itemList.Name = Strings.StringTable.Get(5772);
            itemList.ShowGroups = false;
            itemList.ShowImagesOnSubItems = true;
            itemList.Size = new System.Drawing.Size(873, 164);
            itemList.SmallImageList = itemImages;
            itemList.TabIndex = 3;
            itemList.UseCompatibleStateImageBehavior = false;
            itemList.UseSubItemCheckBoxes = true;
            itemList.View = System.Windows.Forms.View.Details;
            itemList.VirtualMode = true;
            itemList.SelectedIndexChanged += new System.EventHandler(ListView_Mail_Click);
            itemList.ContextMenuStrip = itemContextMenu;
            // 
            // checkColumn
            // 
            checkColumn.AspectName = "";
            checkColumn.ButtonMaxWidth = 222;
            checkColumn.Groupable = false;
            checkColumn.HeaderCheckBox = true;
            checkColumn.HeaderForeColor = System.Drawing.Color.FromArgb(192, 192, 255);
            checkColumn.Text = "";
            checkColumn.Width = 0;
            // 
            // iconColumn
            // 
            iconColumn.AspectName = "";
            iconColumn.ButtonMaxWidth = 333;
            iconColumn.HeaderImageKey = Strings.StringTable.Get(34914);
            iconColumn.ImageAspectName = "";
            iconColumn.Text = "";
            iconColumn.ToolTipText = Strings.StringTable.Get(34914);
            iconColumn.Width = 49;
            // 
            // markerColumn
            // 
            markerColumn.AspectName = "";
            markerColumn.Groupable = false;
            markerColumn.HeaderImageKey = Strings.StringTable.Get(34938);
            markerColumn.ImageAspectName = "";
            markerColumn.Sortable = false;
            markerColumn.Text = "";
            markerColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            markerColumn.Width = 42;
            // 
            // primaryColumn
            // 
            primaryColumn.AspectName = Strings.StringTable.Get(49388);
            primaryColumn.Text = Strings.StringTable.Get(22652);
            primaryColumn.Width = 260;
            // 
            // secondaryColumn
            // 
            secondaryColumn.AspectName = Strings.StringTable.Get(49404);
            secondaryColumn.FillsFreeSpace = true;
            secondaryColumn.Text = Strings.StringTable.Get(22442);
            secondaryColumn.Width = 260;
            // 
            // tertiaryColumn
            // 
            tertiaryColumn.AspectName = Strings.StringTable.Get(49426);
            tertiaryColumn.Text = Strings.StringTable.Get(49442);
            tertiaryColumn.Width = 130;
            // 
            // itemImages
            // 
            itemImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Strings.StringTable.Get(49454))));
            itemImages.TransparentColor = System.Drawing.Color.Transparent;
            itemImages.Images.SetKeyName(0, Strings.StringTable.Get(34938));
            itemImages.Images.SetKeyName(1, Strings.StringTable.Get(34996));
            itemImages.Images.SetKeyName(2, Strings.StringTable.Get(34914));
            itemImages.Images.SetKeyName(3, Strings.StringTable.Get(34966));
            itemImages.Images.SetKeyName(4, Strings.StringTable.Get(34976));
            itemImages.Images.SetKeyName(5, Strings.StringTable.Get(49502));
            itemImages.Images.SetKeyName(6, Strings.StringTable.Get(34986));
            itemImages.Images.SetKeyName(7, Strings.StringTable.Get(874));
            // 
            // headerPanel
            // 
            headerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            headerPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            headerPanel.BackgroundImage = global::WelraVia.Properties.Resources.headerbg;
            headerPanel.Controls.Add(loadingPanel);
            headerPanel.Controls.Add(CcLabel);
            headerPanel.Controls.Add(ToLabel);
            headerPanel.Controls.Add(SubjectLabel);
            headerPanel.Controls.Add(FromLabel);
            headerPanel.Controls.Add(DateLabel);
            headerPanel.Controls.Add(dateCaptionLabel);
            headerPanel.Controls.Add(ccCaptionLabel);
            headerPanel.Controls.Add(toCaptionLabel);
            headerPanel.Controls.Add(subjectCaptionLabel);
            headerPanel.Controls.Add(fromCaptionLabel);
            headerPanel.Location = new System.Drawing.Point(-1, 0);
            headerPanel.Name = Strings.StringTable.Get(49512);
            headerPanel.Size = new System.Drawing.Size(874, 72);
            headerPanel.TabIndex = 22;
            // 
            // loadingPanel
            // 
            loadingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            loadingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            loadingPanel.Controls.Add(loadingPanelButton);
            loadingPanel.Controls.Add(loadingCircle);
            loadingPanel.Controls.Add(loadingLabel);
            loadingPanel.Location = new System.Drawing.Point(526, 20);
            loadingPanel.Name = Strings.StringTable.Get(4848);
            loadingPanel.Size = new System.Drawing.Size(337, 39);
            loadingPanel.TabIndex = 11;
            loadingPanel.Visible = false;
            // 
            // loadingPanelButton
            // 
            loadingPanelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            loadingPanelButton.Location = new System.Drawing.Point(239, 7);
            loadingPanelButton.Name = Strings.StringTable.Get(49528);
            loadingPanelButton.Size = new System.Drawing.Size(93, 23);
            loadingPanelButton.TabIndex = 16;
            loadingPanelButton.Text = Strings.StringTable.Get(49554);
            loadingPanelButton.UseVisualStyleBackColor = true;
            loadingPanelButton.Visible = false;
            loadingPanelButton.Click += new System.EventHandler(OnStopLoadingClicked);
            // 
            // loadingCircle
            // 
            loadingCircle.Active = false;
            loadingCircle.BackColor = System.Drawing.Color.Transparent;
            loadingCircle.Color = System.Drawing.Color.DarkGray;
            loadingCircle.ForeColor = System.Drawing.SystemColors.HotTrack;
            loadingCircle.InnerCircleRadius = 5;
            loadingCircle.Location = new System.Drawing.Point(9, 3);
            loadingCircle.Name = Strings.StringTable.Get(4880);
            loadingCircle.NumberSpoke = 12;
            loadingCircle.OuterCircleRadius = 11;
            loadingCircle.RotationSpeed = 80;
            loadingCircle.Size = new System.Drawing.Size(46, 33);
            loadingCircle.SpokeThickness = 2;
            loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            loadingCircle.TabIndex = 15;
            loadingCircle.Text = Strings.StringTable.Get(4880);
            // 
            // loadingLabel
            // 
            loadingLabel.AutoSize = true;
            loadingLabel.Location = new System.Drawing.Point(57, 12);
            loadingLabel.Name = Strings.StringTable.Get(4910);
            loadingLabel.Size = new System.Drawing.Size(160, 13);
            loadingLabel.TabIndex = 0;
            loadingLabel.Text = Strings.StringTable.Get(45592);
            // 
            // CcLabel
            // 
            CcLabel.AutoSize = true;
            CcLabel.BackColor = System.Drawing.Color.Transparent;
            CcLabel.Location = new System.Drawing.Point(62, 59);
            CcLabel.Name = Strings.StringTable.Get(49582);
            CcLabel.Size = new System.Drawing.Size(46, 13);
            CcLabel.TabIndex = 9;
            CcLabel.Text = Strings.StringTable.Get(49608);
            // 
            // ToLabel
            // 
            ToLabel.AutoSize = true;
            ToLabel.BackColor = System.Drawing.Color.Transparent;
            ToLabel.Location = new System.Drawing.Point(62, 38);
            ToLabel.Name = Strings.StringTable.Get(49638);
            ToLabel.Size = new System.Drawing.Size(46, 13);
            ToLabel.TabIndex = 8;
            ToLabel.Text = Strings.StringTable.Get(49608);
            // 
            // SubjectLabel
            // 
            SubjectLabel.AutoSize = true;
            SubjectLabel.BackColor = System.Drawing.Color.Transparent;
            SubjectLabel.Location = new System.Drawing.Point(62, 20);
            SubjectLabel.Name = Strings.StringTable.Get(49664);
            SubjectLabel.Size = new System.Drawing.Size(46, 13);
            SubjectLabel.TabIndex = 7;
            SubjectLabel.Text = Strings.StringTable.Get(49608);
            // 
            // FromLabel
            // 
            FromLabel.AutoSize = true;
            FromLabel.BackColor = System.Drawing.Color.Transparent;
            FromLabel.Location = new System.Drawing.Point(62, 4);
            FromLabel.Name = Strings.StringTable.Get(49700);
            FromLabel.Size = new System.Drawing.Size(46, 13);
            FromLabel.TabIndex = 6;
            FromLabel.Text = Strings.StringTable.Get(49608);
            // 
            // DateLabel
            // 
            DateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            DateLabel.AutoSize = true;
            DateLabel.BackColor = System.Drawing.Color.Transparent;
            DateLabel.Location = new System.Drawing.Point(699, 4);
            DateLabel.Name = Strings.StringTable.Get(49730);
            DateLabel.Size = new System.Drawing.Size(46, 13);
            DateLabel.TabIndex = 5;
            DateLabel.Text = Strings.StringTable.Get(49608);
            // 
            // dateCaptionLabel
            // 
            dateCaptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            dateCaptionLabel.AutoSize = true;
            dateCaptionLabel.BackColor = System.Drawing.Color.Transparent;
            dateCaptionLabel.Location = new System.Drawing.Point(664, 4);
            dateCaptionLabel.Name = Strings.StringTable.Get(49760);
            dateCaptionLabel.Size = new System.Drawing.Size(39, 13);
            dateCaptionLabel.TabIndex = 4;
            dateCaptionLabel.Text = Strings.StringTable.Get(49776);
            // 
            // ccCaptionLabel
            // 
            ccCaptionLabel.AutoSize = true;
            ccCaptionLabel.BackColor = System.Drawing.Color.Transparent;
            ccCaptionLabel.Location = new System.Drawing.Point(4, 56);
            ccCaptionLabel.Name = Strings.StringTable.Get(3900);
            ccCaptionLabel.Size = new System.Drawing.Size(29, 13);
            ccCaptionLabel.TabIndex = 3;
            ccCaptionLabel.Text = Strings.StringTable.Get(49794);
            // 
            // toCaptionLabel
            // 
            toCaptionLabel.AutoSize = true;
            toCaptionLabel.BackColor = System.Drawing.Color.Transparent;
            toCaptionLabel.Location = new System.Drawing.Point(4, 38);
            toCaptionLabel.Name = Strings.StringTable.Get(3010);
            toCaptionLabel.Size = new System.Drawing.Size(29, 13);
            toCaptionLabel.TabIndex = 2;
            toCaptionLabel.Text = Strings.StringTable.Get(49808);
            // 
            // subjectCaptionLabel
            // 
            subjectCaptionLabel.AutoSize = true;
            subjectCaptionLabel.BackColor = System.Drawing.Color.Transparent;
            subjectCaptionLabel.Location = new System.Drawing.Point(4, 20);
            subjectCaptionLabel.Name = Strings.StringTable.Get(4602);
            subjectCaptionLabel.Size = new System.Drawing.Size(52, 13);
            subjectCaptionLabel.TabIndex = 1;
            subjectCaptionLabel.Text = Strings.StringTable.Get(49822);
            // 
            // fromCaptionLabel
            // 
            fromCaptionLabel.AutoSize = true;
            fromCaptionLabel.BackColor = System.Drawing.Color.Transparent;
            fromCaptionLabel.Location = new System.Drawing.Point(4, 4);
            fromCaptionLabel.Name = Strings.StringTable.Get(3136);
            fromCaptionLabel.Size = new System.Drawing.Size(39, 13);
            fromCaptionLabel.TabIndex = 0;
            fromCaptionLabel.Text = Strings.StringTable.Get(49846);
            // 
            // headerLine
            // 
            headerLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            headerLine.BackColor = System.Drawing.SystemColors.ActiveCaption;
            headerLine.Location = new System.Drawing.Point(1, 72);
            headerLine.Name = Strings.StringTable.Get(49864);
            headerLine.Size = new System.Drawing.Size(874, 1);
            headerLine.TabIndex = 21;
            // 
            // attachmentsLine
            // 
            attachmentsLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            attachmentsLine.BackColor = System.Drawing.Color.RoyalBlue;
            attachmentsLine.Location = new System.Drawing.Point(0, 110);
            attachmentsLine.Name = Strings.StringTable.Get(49880);
            attachmentsLine.Size = new System.Drawing.Size(873, 1);
            attachmentsLine.TabIndex = 20;
            // 
            // AttachmentsView
            // 
            AttachmentsView.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            AttachmentsView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            AttachmentsView.BackColor = System.Drawing.Color.Lavender;
            AttachmentsView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            AttachmentsView.Location = new System.Drawing.Point(3, 75);
            AttachmentsView.Name = Strings.StringTable.Get(49896);
            AttachmentsView.Scrollable = false;
            AttachmentsView.Size = new System.Drawing.Size(874, 33);
            AttachmentsView.TabIndex = 19;
            AttachmentsView.UseCompatibleStateImageBehavior = false;
            AttachmentsView.View = System.Windows.Forms.View.Tile;
            // 
            // Browser
            // 
            Browser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Browser.Location = new System.Drawing.Point(-1, 112);
            Browser.MinimumSize = new System.Drawing.Size(20, 20);
            Browser.Name = Strings.StringTable.Get(49918);
            Browser.Size = new System.Drawing.Size(872, 257);
            Browser.TabIndex = 0;
            // 
            // itemContextMenu
            // 
            itemContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { exportContextMenuItem });
            itemContextMenu.Name = Strings.StringTable.Get(49944);
            itemContextMenu.Size = new System.Drawing.Size(162, 26);
            // 
            // exportContextMenuItem
            // 
            exportContextMenuItem.Image = global::WelraVia.Properties.Resources.Export;
            exportContextMenuItem.Name = Strings.StringTable.Get(49982);
            exportContextMenuItem.Size = new System.Drawing.Size(161, 22);
            exportContextMenuItem.Text = Strings.StringTable.Get(50050);
            exportContextMenuItem.Click += new System.EventHandler(OnExportSelectedClicked);
            // 
            // logoPicture
            // 
            logoPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            logoPicture.BackColor = System.Drawing.Color.Transparent;
            logoPicture.Image = ((System.Drawing.Image)(resources.GetObject(Strings.StringTable.Get(50088))));
            logoPicture.Location = new System.Drawing.Point(877, 26);
            logoPicture.Name = Strings.StringTable.Get(10692);
            logoPicture.Size = new System.Drawing.Size(260, 47);
            logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            logoPicture.TabIndex = 4;
            logoPicture.TabStop = false;
            // 
            // toolBar
            // 
            toolBar.AutoSize = false;
            toolBar.BackgroundImage = global::WelraVia.Properties.Resources.headerbg;
            toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { openButton, separator1, exportButton, separator2, office365Button, separator3, gmailButton, separator4, smtpButton, separator5, supportButton, separator6, buyButton, separator7, exitButton });
            toolBar.Location = new System.Drawing.Point(0, 24);
            toolBar.Name = Strings.StringTable.Get(50126);
            toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolBar.Size = new System.Drawing.Size(1147, 54);
            toolBar.TabIndex = 2;
            toolBar.Text = Strings.StringTable.Get(50126);
            // 
            // openButton
            // 
            openButton.Image = global::WelraVia.Properties.Resources.open;
            openButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            openButton.Name = Strings.StringTable.Get(50150);
            openButton.Size = new System.Drawing.Size(94, 51);
            openButton.Text = Strings.StringTable.Get(50192);
            openButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            openButton.Click += new System.EventHandler(OnOpenClicked);
            // 
            // separator1
            // 
            separator1.Name = Strings.StringTable.Get(50240);
            separator1.Size = new System.Drawing.Size(6, 54);
            // 
            // exportButton
            // 
            exportButton.Image = global::WelraVia.Properties.Resources.Export;
            exportButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            exportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            exportButton.Name = Strings.StringTable.Get(50282);
            exportButton.Size = new System.Drawing.Size(108, 51);
            exportButton.Text = Strings.StringTable.Get(50328);
            exportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            exportButton.Click += new System.EventHandler(ShowSaveDialog);
            // 
            // separator2
            // 
            separator2.Name = Strings.StringTable.Get(50386);
            separator2.Size = new System.Drawing.Size(6, 54);
            // 
            // office365Button
            // 
            office365Button.Image = ((System.Drawing.Image)(resources.GetObject(Strings.StringTable.Get(50428))));
            office365Button.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            office365Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            office365Button.Name = Strings.StringTable.Get(50476);
            office365Button.Size = new System.Drawing.Size(100, 51);
            office365Button.Text = Strings.StringTable.Get(50512);
            office365Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            office365Button.Click += new System.EventHandler(OnOffice365Clicked);
            // 
            // separator3
            // 
            separator3.Name = Strings.StringTable.Get(50560);
            separator3.Size = new System.Drawing.Size(6, 54);
            // 
            // gmailButton
            // 
            gmailButton.Image = ((System.Drawing.Image)(resources.GetObject(Strings.StringTable.Get(50602))));
            gmailButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            gmailButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            gmailButton.Name = Strings.StringTable.Get(50658);
            gmailButton.Size = new System.Drawing.Size(78, 51);
            gmailButton.Text = Strings.StringTable.Get(50702);
            gmailButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            gmailButton.Click += new System.EventHandler(importingToGmailToolStripMenuItem_Click);
            // 
            // separator4
            // 
            separator4.Name = Strings.StringTable.Get(50740);
            separator4.Size = new System.Drawing.Size(6, 54);
            // 
            // supportButton
            // 
            supportButton.Image = global::WelraVia.Properties.Resources.Help;
            supportButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            supportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            supportButton.Name = Strings.StringTable.Get(50782);
            supportButton.Size = new System.Drawing.Size(120, 51);
            supportButton.Text = Strings.StringTable.Get(50824);
            supportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            supportButton.Click += new System.EventHandler(OnSupportClicked);
            // 
            // separator6
            // 
            separator6.Name = Strings.StringTable.Get(50892);
            separator6.Size = new System.Drawing.Size(6, 54);
            // 
            // buyButton
            // 
            buyButton.Image = ((System.Drawing.Image)(resources.GetObject(Strings.StringTable.Get(50934))));
            buyButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            buyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            buyButton.Name = Strings.StringTable.Get(50982);
            buyButton.Size = new System.Drawing.Size(95, 51);
            buyButton.Text = Strings.StringTable.Get(51018);
            buyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buyButton.Click += new System.EventHandler(buyNowToolStripMenuItem_Click);
            // 
            // separator7
            // 
            separator7.Name = Strings.StringTable.Get(51060);
            separator7.Size = new System.Drawing.Size(6, 54);
            // 
            // exitButton
            // 
            exitButton.Image = global::WelraVia.Properties.Resources.exit;
            exitButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            exitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            exitButton.Name = Strings.StringTable.Get(51102);
            exitButton.Size = new System.Drawing.Size(120, 51);
            exitButton.Text = Strings.StringTable.Get(51144);
            exitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            exitButton.Click += new System.EventHandler(OnExitButtonClicked);
            // 
            // folderImages
            // 
            folderImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Strings.StringTable.Get(4240))));
            folderImages.TransparentColor = System.Drawing.Color.Transparent;
            folderImages.Images.SetKeyName(0, Strings.StringTable.Get(51216));
            folderImages.Images.SetKeyName(1, Strings.StringTable.Get(4530));
            folderImages.Images.SetKeyName(2, Strings.StringTable.Get(4412));
            folderImages.Images.SetKeyName(3, Strings.StringTable.Get(4308));
            folderImages.Images.SetKeyName(4, Strings.StringTable.Get(4336));
            folderImages.Images.SetKeyName(5, Strings.StringTable.Get(4364));
            folderImages.Images.SetKeyName(6, Strings.StringTable.Get(4390));
            folderImages.Images.SetKeyName(7, Strings.StringTable.Get(4434));
            folderImages.Images.SetKeyName(8, Strings.StringTable.Get(4460));
            folderImages.Images.SetKeyName(9, Strings.StringTable.Get(4488));
            folderImages.Images.SetKeyName(10, Strings.StringTable.Get(51290));
            folderImages.Images.SetKeyName(11, Strings.StringTable.Get(51314));
            folderImages.Images.SetKeyName(12, Strings.StringTable.Get(51338));
            folderImages.Images.SetKeyName(13, Strings.StringTable.Get(4510));
            folderImages.Images.SetKeyName(14, Strings.StringTable.Get(51366));
            // 
            // smtpButton
            // 
            smtpButton.Image = ((System.Drawing.Image)(resources.GetObject(Strings.StringTable.Get(51396))));
            smtpButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            smtpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            smtpButton.Name = Strings.StringTable.Get(51444);
            smtpButton.Size = new System.Drawing.Size(103, 51);
            smtpButton.Text = Strings.StringTable.Get(51480);
            smtpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            smtpButton.Click += new System.EventHandler(smtpServerToolStripMenuItem_Click);
            // 
            // separator5
            // 
            separator5.Name = Strings.StringTable.Get(51522);
            separator5.Size = new System.Drawing.Size(6, 54);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1147, 641);
            this.Controls.Add(logoPicture);
            this.Controls.Add(mainSplit);
            this.Controls.Add(toolBar);
            this.Controls.Add(statusStrip);
            this.Controls.Add(mainMenu);
            Icon = ((System.Drawing.Icon)(resources.GetObject(Strings.StringTable.Get(5092))));
            MainMenuStrip = mainMenu;
            this.Name = Strings.StringTable.Get(51564);
            this.Text = Strings.StringTable.Get(51578);
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(Form1_Load);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form1_FormClosing);
            mainMenu.ResumeLayout(false);
            mainMenu.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            mainSplit.Panel1.ResumeLayout(false);
            mainSplit.Panel2.ResumeLayout(false);
            mainSplit.ResumeLayout(false);
            leftSplit.Panel1.ResumeLayout(false);
            leftSplit.Panel2.ResumeLayout(false);
            leftSplit.ResumeLayout(false);
            treePanel.ResumeLayout(false);
            treeHeaderPanel.ResumeLayout(false);
            rightSplit.Panel1.ResumeLayout(false);
            rightSplit.Panel2.ResumeLayout(false);
            rightSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(itemList)).EndInit();
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            loadingPanel.ResumeLayout(false);
            loadingPanel.PerformLayout();
            itemContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(logoPicture)).EndInit();
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpSubMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.SplitContainer mainSplit;
        private System.Windows.Forms.SplitContainer leftSplit;
        private System.Windows.Forms.Panel treePanel;
        private System.Windows.Forms.TreeView MessageTree;
        private System.Windows.Forms.Panel treeHeaderPanel;
        private System.Windows.Forms.Label treeHeaderLabel;
        private OutlookStyleControls.OutlookBar outlookBar;
        private System.Windows.Forms.SplitContainer rightSplit;
        private Paravit.FastObjectListView itemList;
        private Paravit.OLVColumn checkColumn;
        private Paravit.OLVColumn iconColumn;
        private Paravit.OLVColumn markerColumn;
        private Paravit.OLVColumn primaryColumn;
        private Paravit.OLVColumn secondaryColumn;
        private Paravit.OLVColumn tertiaryColumn;
        private System.Windows.Forms.ImageList itemImages;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Panel loadingPanel;
        private System.Windows.Forms.Button loadingPanelButton;
        private MRG.Controls.UI.LoadingCircle loadingCircle;
        private System.Windows.Forms.Label loadingLabel;
        private System.Windows.Forms.Label CcLabel;
        private System.Windows.Forms.Label ToLabel;
        private System.Windows.Forms.Label SubjectLabel;
        private System.Windows.Forms.Label FromLabel;
        private System.Windows.Forms.Label DateLabel;
        private System.Windows.Forms.Label dateCaptionLabel;
        private System.Windows.Forms.Label ccCaptionLabel;
        private System.Windows.Forms.Label toCaptionLabel;
        private System.Windows.Forms.Label subjectCaptionLabel;
        private System.Windows.Forms.Label fromCaptionLabel;
        private System.Windows.Forms.Panel headerLine;
        private System.Windows.Forms.Panel attachmentsLine;
        private System.Windows.Forms.ListView AttachmentsView;
        private System.Windows.Forms.WebBrowser Browser;
        private System.Windows.Forms.ContextMenuStrip itemContextMenu;
        private System.Windows.Forms.ToolStripMenuItem exportContextMenuItem;
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton openButton;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripButton exportButton;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripButton office365Button;
        private System.Windows.Forms.ToolStripSeparator separator3;
        private System.Windows.Forms.ToolStripButton gmailButton;
        private System.Windows.Forms.ToolStripSeparator separator4;
        private System.Windows.Forms.ToolStripButton supportButton;
        private System.Windows.Forms.ToolStripSeparator separator6;
        private System.Windows.Forms.ToolStripButton buyButton;
        private System.Windows.Forms.ToolStripSeparator separator7;
        private System.Windows.Forms.ToolStripButton exitButton;
        private System.Windows.Forms.ImageList folderImages;
        private System.Windows.Forms.ToolStripButton smtpButton;
        private System.Windows.Forms.ToolStripSeparator separator5;
    }
}
