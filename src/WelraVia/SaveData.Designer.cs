using System.Drawing;
using System.Windows.Forms;
using Paravit;

namespace WelraVia
{
    partial class SaveData
    {
        private GroupBox foldersGroup, optionsGroup, destinationGroup;
        private Panel settingsPanel, spinnerPanel;
        private ComboBox splitSizeCombo;
        private CheckBox splitPstBox, dottedAddressesBox;
        private Label folderStatusLabel;
        private Button abortButton;
        private OLVColumn optionColumn, descriptionColumn;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            foldersGroup = new GroupBox();
            folderTree = new TreeView();
            optionsGroup = new GroupBox();
            optionListView = new FastObjectListView();
            optionColumn = new OLVColumn();
            descriptionColumn = new OLVColumn();
            settingsPanel = new Panel();
            exportGroup = new GroupBox();
            formatCombo = new ComboBox();
            splitPstBox = new CheckBox();
            splitSizeCombo = new ComboBox();
            dottedAddressesBox = new CheckBox();
            filterGroup = new GroupBox();
            allOption = new RadioButton();
            mailOption = new RadioButton();
            tasksOption = new RadioButton();
            contactsOption = new RadioButton();
            notesOption = new RadioButton();
            option6 = new RadioButton();
            option7 = new RadioButton();
            option8 = new RadioButton();
            option9 = new RadioButton();
            dateGroup = new GroupBox();
            useDateFilter = new CheckBox();
            fromPicker = new DateTimePicker();
            toLabel = new Label();
            toPicker = new DateTimePicker();
            destinationGroup = new GroupBox();
            pathBox = new TextBox();
            browseButton = new Button();
            folderStatusLabel = new Label();
            progressBar = new ProgressBar();
            statusLabel = new Label();
            spinnerPanel = new Panel();
            loadingSpinner = new MRG.Controls.UI.LoadingCircle();
            startButton = new Button();
            abortButton = new Button();
            cancelButton = new Button();
            SuspendLayout();

            // Folders of the source files, checked for export.
            foldersGroup.Text = "Folders";
            foldersGroup.SetBounds(12, 12, 300, 380);
            foldersGroup.Controls.Add(folderTree);
            folderTree.Dock = DockStyle.Fill;
            folderTree.CheckBoxes = true;
            folderTree.AfterCheck += TreeView_AfterCheck;

            // Export options (one checked at a time).
            optionsGroup.Text = "Export options";
            optionsGroup.SetBounds(324, 12, 424, 150);
            optionsGroup.Controls.Add(optionListView);
            optionColumn.Text = "Option";
            optionColumn.AspectName = "ExportOption";
            optionColumn.Width = 160;
            descriptionColumn.Text = "Description";
            descriptionColumn.AspectName = "ExportDesc";
            descriptionColumn.Width = 230;
            optionListView.Columns.AddRange(new ColumnHeader[] { optionColumn, descriptionColumn });
            optionListView.Dock = DockStyle.Fill;
            optionListView.View = View.Details;
            optionListView.CheckBoxes = true;
            optionListView.FullRowSelect = true;
            optionListView.HideSelection = false;
            optionListView.MultiSelect = false;
            optionListView.SelectedIndexChanged += OptionListViewSelectedIndexChanged;
            optionListView.ItemChecked += OptionListViewItemChecked;

            // Format, PST split, folder filter and date filter; disabled while exporting.
            settingsPanel.SetBounds(324, 168, 424, 224);
            settingsPanel.Controls.AddRange(new Control[] { exportGroup, filterGroup, dateGroup });
            exportGroup.Text = "Format";
            exportGroup.SetBounds(0, 0, 424, 76);
            exportGroup.Controls.AddRange(new Control[] { formatCombo, splitPstBox, splitSizeCombo, dottedAddressesBox });
            formatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            formatCombo.Items.AddRange(new object[] { "PST", "MSG", "EML", "EMLX", "HTML", "MBOX" });
            formatCombo.SelectedIndex = 0;
            formatCombo.SetBounds(10, 20, 100, 21);
            splitPstBox.Text = "Split PST at GB:";
            splitPstBox.SetBounds(130, 20, 120, 22);
            splitSizeCombo.Items.AddRange(new object[] { "1", "2", "5", "10", "20", "50" });
            splitSizeCombo.SetBounds(255, 20, 60, 21);
            splitSizeCombo.Validating += SplitSizeComboValidating;
            dottedAddressesBox.Text = "Dotted addresses for quoted names";
            dottedAddressesBox.SetBounds(10, 48, 300, 22);
            filterGroup.Text = "Show";
            filterGroup.SetBounds(0, 80, 424, 70);
            RadioButton[] radios = { allOption, mailOption, tasksOption, contactsOption, notesOption, option6, option7, option8, option9 };
            string[] texts = { "All", "Mail", "Tasks", "Contacts", "Notes", "Option 6", "Option 7", "Option 8", "Option 9" };
            for (int i = 0; i < radios.Length; i++)
            {
                radios[i].Text = texts[i];
                radios[i].SetBounds(10 + (i % 5) * 82, 18 + (i / 5) * 24, 80, 22);
                filterGroup.Controls.Add(radios[i]);
            }
            allOption.Checked = true;
            allOption.CheckedChanged += AllOptionCheckedChanged;
            mailOption.CheckedChanged += MailOptionCheckedChanged;
            tasksOption.CheckedChanged += TasksOptionCheckedChanged;
            contactsOption.CheckedChanged += ContactsOptionCheckedChanged;
            notesOption.CheckedChanged += NotesOptionCheckedChanged;
            option6.CheckedChanged += Option6CheckedChanged;
            option7.CheckedChanged += Option7CheckedChanged;
            option8.CheckedChanged += Option8CheckedChanged;
            option9.CheckedChanged += Option9CheckedChanged;
            dateGroup.Text = "Date filter (mail)";
            dateGroup.SetBounds(0, 154, 424, 68);
            dateGroup.Controls.AddRange(new Control[] { useDateFilter, fromPicker, toLabel, toPicker });
            useDateFilter.Text = "Between";
            useDateFilter.SetBounds(10, 26, 80, 22);
            fromPicker.Format = toPicker.Format = DateTimePickerFormat.Short;
            fromPicker.SetBounds(95, 26, 140, 21);
            toLabel.Text = "and";
            toLabel.SetBounds(240, 29, 30, 18);
            toPicker.SetBounds(272, 26, 140, 21);

            // Destination folder.
            destinationGroup.Text = "Destination";
            destinationGroup.SetBounds(12, 398, 736, 52);
            destinationGroup.Controls.AddRange(new Control[] { pathBox, browseButton });
            pathBox.ReadOnly = true;
            pathBox.SetBounds(10, 20, 620, 21);
            browseButton.Text = "Browse...";
            browseButton.SetBounds(640, 18, 86, 25);
            browseButton.Click += browseButton_Click;

            // Progress, status and buttons.
            folderStatusLabel.SetBounds(12, 456, 736, 18);
            progressBar.SetBounds(12, 476, 736, 18);
            statusLabel.SetBounds(12, 504, 420, 20);
            spinnerPanel.SetBounds(440, 498, 32, 32);
            spinnerPanel.Visible = false;
            spinnerPanel.Controls.Add(loadingSpinner);
            loadingSpinner.Dock = DockStyle.Fill;
            startButton.Text = "Export";
            startButton.SetBounds(484, 502, 80, 26);
            startButton.Click += startButton_Click;
            abortButton.Text = "Abort";
            abortButton.SetBounds(572, 502, 80, 26);
            abortButton.Click += btnAbort_Click;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(660, 502, 80, 26);
            cancelButton.Click += BtncancelClick;

            // The form.
            ClientSize = new Size(760, 540);
            Controls.AddRange(new Control[] { foldersGroup, optionsGroup, settingsPanel, destinationGroup, folderStatusLabel, progressBar, statusLabel, spinnerPanel, startButton, abortButton, cancelButton });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Export";
            Load += SaveDataLoad;
            FormClosing += SaveData_FormClosing;
            MouseDown += SaveData_MouseDown;
            MouseMove += SaveData_MouseMove;
            MouseUp += SaveData_MouseUp;
            ResumeLayout(false);
        }
    }
}
