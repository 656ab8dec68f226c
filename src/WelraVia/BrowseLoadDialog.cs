using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WelraVia
{
    /// <summary>
    /// Asks which Notes databases to open, the folder for temporary files, whether message bodies
    /// are read through DXL and whether predefined folders are shown. CancelProcess stays true
    /// unless the user presses OK with at least one existing file;
    /// files that do not exist are reported and left out.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        /// <summary>
        /// Starts true so that closing by the title bar, by Escape or by Cancel all count as
        /// cancelled. Only a completed OK clears it.
        /// </summary>
        public bool CancelProcess = true;
        public string tempPath;
        public bool extactBodyByDXL;
        public bool showpredefinefolder;
        public List<sourceFileList> sourceFileListData = new List<sourceFileList>();

        internal ListBox fileListBox = new ListBox();
        internal TextBox tempPathBox = new TextBox();
        internal CheckBox dxlBodyCheck = new CheckBox();
        internal CheckBox predefinedCheck = new CheckBox();
        internal Button okButton = new Button();
        Button cancelButton = new Button();
        Button addButton = new Button();
        Button removeButton = new Button();
        Button tempBrowseButton = new Button();

        public BrowseLoadDialog()
        {
            Text = "Open Notes databases";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(520, 320);
            Controls.Add(new Label { Text = "Notes databases (.nsf):", Left = 12, Top = 12, Width = 300 });
            fileListBox.SetBounds(12, 34, 400, 130);
            fileListBox.SelectionMode = SelectionMode.MultiExtended;
            addButton.SetBounds(422, 34, 86, 26);
            addButton.Text = "Add...";
            addButton.Click += AddButton_Click;
            removeButton.SetBounds(422, 66, 86, 26);
            removeButton.Text = "Remove";
            removeButton.Click += RemoveButton_Click;
            Controls.Add(new Label { Text = "Temporary folder:", Left = 12, Top = 176, Width = 300 });
            tempPathBox.SetBounds(12, 198, 400, 24);
            tempBrowseButton.SetBounds(422, 196, 86, 26);
            tempBrowseButton.Text = "Browse...";
            tempBrowseButton.Click += TempBrowseButton_Click;
            dxlBodyCheck.SetBounds(12, 230, 400, 24);
            dxlBodyCheck.Text = "Read message bodies through DXL";
            predefinedCheck.SetBounds(12, 256, 400, 24);
            predefinedCheck.Text = "Show predefined folders";
            okButton.SetBounds(332, 286, 86, 26);
            okButton.Text = "OK";
            okButton.Click += OkButton_Click;
            cancelButton.SetBounds(422, 286, 86, 26);
            cancelButton.Text = "Cancel";
            cancelButton.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { fileListBox, addButton, removeButton, tempPathBox, tempBrowseButton, dxlBodyCheck, predefinedCheck, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Filled on Load rather than in the constructor, so a caller can set tempPath between
            // construction and showing. When tempPath is null, the system temp folder is used.
            Load += (s, e) => tempPathBox.Text = tempPath ?? Path.GetTempPath();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Notes databases (*.nsf)|*.nsf|All files (*.*)|*.*", Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string file in dialog.FileNames)
                    {
                        // Paths already listed are skipped. The comparison is exact, so two paths
                        // that differ only in letter case are both kept.
                        if (!fileListBox.Items.Contains(file))
                            fileListBox.Items.Add(file);
                    }
                }
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            // Walks the selection from the highest index down, so each removal leaves the lower
            // selected indices still pointing at their items.
            for (int i = fileListBox.SelectedIndices.Count - 1; i >= 0; i--)
                fileListBox.Items.RemoveAt(fileListBox.SelectedIndices[i]);
        }

        private void TempBrowseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = tempPathBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tempPathBox.Text = dialog.SelectedPath;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // With an empty list the dialog stays open and no output is set.
            if (fileListBox.Items.Count == 0)
            {
                MessageBox.Show(this, "Add at least one Notes database.", Text);
                return;
            }
            string[] missing = fileListBox.Items.Cast<string>().Where(f => !File.Exists(f)).ToArray();
            if (missing.Length > 0)
            {
                MessageBox.Show(this, "These files do not exist and are left out:\r\n" + string.Join("\r\n", missing), Text);
                // The dialog stays open only when every listed file is missing; otherwise the
                // remaining files go ahead.
                if (missing.Length == fileListBox.Items.Count)
                    return;
            }
            // Callers join file names straight onto the folder, so it keeps a trailing separator.
            tempPath = tempPathBox.Text.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(tempPath);
            extactBodyByDXL = dxlBodyCheck.Checked;
            showpredefinefolder = predefinedCheck.Checked;
            // Keeps the list box order and drops missing files by exact path match.
            foreach (string file in fileListBox.Items.Cast<string>().Except(missing))
                sourceFileListData.Add(new sourceFileList { FilePath = file, FileName = Path.GetFileName(file) });
            // Cleared only after every output field is filled, so a caller that sees false can
            // read them all.
            CancelProcess = false;
            Close();
        }
    }
}
