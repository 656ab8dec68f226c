/*
 * Exports Notes folders from a dialog. The start button runs LoadData on a BackgroundWorker, which
 * walks each source file's checked folders and passes each one to NSFDataExport. NSFDataExport
 * routes the folder by name to a contact, calendar, task or general item exporter. Per-file state
 * lives in form fields: LoadData sets the session, database, DXL exporter, folder list and store
 * name before the export methods read them. In PST mode a store is created per source file,
 * replaced when it reaches the split size, and released after that file's folders. Worker-thread
 * UI updates go through Invoke.
 */
using Aspose.Email.Mapi;
using Domino;
using Microsoft.Win32;
using MRG.Controls.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MailMessage = System.Net.Mail.MailMessage;
using MapiCalendar = Aspose.Email.Mapi.MapiCalendar;
using MapiContact = Aspose.Email.Mapi.MapiContact;
using MapiEmbeddedMessage = Aspose.Email.Mapi.MapiEmbeddedMessage;
using MapiMessage = Aspose.Email.Mapi.MapiMessage;
using MapiNote = Aspose.Email.Mapi.MapiNote;
using MapiTask = Aspose.Email.Mapi.MapiTask;

namespace WelraVia
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Chooses whether rich-text item bodies are taken via DXL in the mail export.
        /// </summary>
        public bool extactBodyByDXL
        {
            get { return bodyByDxl; }
            set { bodyByDxl = value; }
        }

     /// <summary>
     /// These wrap private fields that the export methods in this class read. LoadData reassigns
     /// session1, database, folderList and DestinationStoreName for each source file, so their
     /// values belong to the file currently being exported.
     /// </summary>
     public List<sourceFileList> sourceFileListData { get => sourceFiles; set => sourceFiles = value; }
        public TreeView treeView { get => assignedTreeView; set => assignedTreeView = value; }
        public string SoftwareAs { get => QmKWjL6flS; set => QmKWjL6flS = value; }
        public string DestinationStoreName { get => destinationStoreName; set => destinationStoreName = value; }
        public string SourceOSTPath { get => sourceOstPath; set => sourceOstPath = value; }
        public List<FolderList> folderList { get => exportFolders; set => exportFolders = value; }
        public Product pd { get => productInfo; set => productInfo = value; }
        public string tempPath { get => tempDirectory; set => tempDirectory = value; }
        public NotesSession session1 { get => notesSession; set => notesSession = value; }
        public NotesDatabase database { get => notesDatabase; set => notesDatabase = value; }
        public List<NSSMTPCN> nscnList { get => cnSmtpList; set => cnSmtpList = value; }
        public SQLData sqldata { get { return sqlData; } set { sqlData = value; } }
        public SaveData()
        {
          // Defaults are set before InitializeComponent, so they already hold these values while
          // the designer code runs; PST stays the format until a click copies the combo text into
          // exportFormat.
          exportFormat = "PST";
          selectedPstFolder = "";
          dragStart = new Point(0, 0);
          treeNodes = new List<TreeNode>();
          exportOptions = new List<ExportDataOption>();
          InitializeComponent();
        }

        private void SaveData_MouseDown(object sender, MouseEventArgs e)
        {
            // Saves the cursor offset inside the form; MouseMove uses it to keep that grab point
            // under the cursor.
            isDragging = true;
            dragStart = new Point(e.X, e.Y);
        }

        private void SaveData_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }

        private void SaveData_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                var mousePos = PointToScreen(e.Location);
                // Screen position minus grab offset gives the new window origin: grabbing at
                // (10,5) with the cursor at screen (300,200) moves the form to (290,195).
                Location = new Point(mousePos.X - dragStart.X, mousePos.Y - dragStart.Y);
            }
        }

        /// <summary>
        /// Returns true when a Notes COM class can be resolved, first by its unversioned ProgID and
        /// then by a versioned one built from the registry. Any failure on the way counts as not
        /// present.
        /// </summary>
        private bool DominoPresentCheck()
        {
            Type objDomino = null;
            try
            {
                // Passing false makes the lookup return null rather than throw when the ProgID is
                // not registered, which is what sends control into the registry fallback.
                objDomino = Type.GetTypeFromProgID("Lotus.Notes.NotesSession", false);
                if (objDomino == null)
                {
                    RegistryKey objSubKey = null;
                    try
                    {
                        objSubKey = Registry.CurrentUser.OpenSubKey("Software\\Lotus\\Notes", false);
                        if ((objSubKey != null))
                        {
                            double dblVersion = 0;
                            double dblChkVersion = 0;
                            string[] SubKeyArr = objSubKey.GetSubKeyNames();
                            for (int i = 0; i < SubKeyArr.Length; i++)
                            {
                                // Subkeys are named by version, e.g. "8.5"; other names give 0.
                                double.TryParse(SubKeyArr[i], NumberStyles.Float, CultureInfo.InvariantCulture, out dblChkVersion);
                                // Keeps the highest version among the subkeys. Names such as
                                // "9.0.1" do not parse as a double and count as 0, so they are
                                // never chosen.
                                if ((dblChkVersion > dblVersion))
                                {
                                    dblVersion = dblChkVersion;
                                }
                            }
                            objSubKey.Close();
                            // With no parsable version subkey, objDomino stays null and the method
                            // returns false.
                            if ((dblVersion != 0))
                            {
                                // Builds a versioned ProgID from the highest version, with dots
                                // turned into underscores: 8.5 gives "Lotus.Notes.8_5", and 9.0
                                // prints as "9", giving "Lotus.Notes.9".
                                objDomino = Type.GetTypeFromProgID("Lotus.Notes." + dblVersion.ToString(CultureInfo.InvariantCulture).Replace(".", "_"), false);
                            }
                        }
                    }
                    catch
                    {
                        // Closes the key if reading its subkeys threw; the check for a COM type
                        // then sees objDomino still null.
                        if ((objSubKey != null))
                        {
                            objSubKey.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            if ((objDomino == null))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            try
            {
                abortFlag = 0;
                // Without a destination directory there is nowhere to write, so nothing starts.
                if ((destinationDir == "") || (destinationDir == null))
                {
                    MessageBox.Show(chooseFolderMessage,  pd.pd_title);
                    return;
                }

                // One button serves two roles: LoadData sets its text to "Close" after a
                // successful run, and a later click then closes the form.
                if (startButton.Text == "Export")
                {
                    // Captured on the UI thread before the worker starts, because LoadData and
                    // NSFDataExport read exportFormat from the worker thread.
                    exportFormat = formatCombo.Text;
                    if (SoftwareAs != "Full")
                    {
                        // The message is shown and the export then starts anyway.
                        MessageBox.Show("Please activate the full version to export all items.",  pd.pd_title);
                    }

                    try
                    {
                        // The export runs off the UI thread so the form stays responsive; LoadData
                        // therefore marshals every control access through Invoke.
                        BackgroundWorker exportWorker = new BackgroundWorker();
                        exportWorker.DoWork += new DoWorkEventHandler(LoadData);
                        exportWorker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }


        private bool IsBetween(DateTime currTime, DateTime fromTime, DateTime toTime)
        {
            return (fromTime < currTime && currTime < toTime);
        }

        private bool getcheckedtreenode(string path)
        {
            bool isChecked = false;
            foreach (var node in treeNodes)
            {
                if (node.FullPath == path)
                {
                    if (node.Checked == false)
                    {
                        isChecked = false;
                        break;
                    }
                    else
                    {
                        isChecked = true;
                        break;
                    }
                }
            }
            return isChecked;
        }
        /// <summary>
        /// Sets check on every descendant, depth first. The recursive call returns true only if a
        /// deeper call did, and no branch returns true, so in practice the whole subtree is
        /// visited.
        /// </summary>
        private bool SelectChildNodes(TreeNode parent, bool check)
        {
            if (parent.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode child in parent.Nodes)
            {
                child.Checked = check;

                if (SelectChildNodes(child, check))
                {
                    return true;
                }
            }

            return false;
        }

        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The handler detaches itself while it changes child nodes. Otherwise every
            // child.Checked assignment would raise AfterCheck again and re-walk subtrees that
            // SelectChildNodes already walks.
            folderTree.Invoke((MethodInvoker)delegate ()
            {
                folderTree.AfterCheck -= new TreeViewEventHandler(this.TreeView_AfterCheck);
            });
            if (e.Node.Checked)
            {
                SelectChildNodes(e.Node, true);
            }
            else
            {
                SelectChildNodes(e.Node, false);
            }

            folderTree.Invoke((MethodInvoker)delegate ()
            {
                // Reattached after the subtree is updated, so the user's next check still
                // propagates.
                folderTree.AfterCheck += new TreeViewEventHandler(this.TreeView_AfterCheck);
            });

        }

        #region Export
        /// <summary>
        /// Worker entry point. It locks the dialog, exports each source file's checked folders in
        /// the chosen format, and then unlocks the dialog and reports one status. Nothing happens
        /// when sourceFileListData is null.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (sourceFileListData != null)
            {
                try
                {
                    // Read from splitSizeCombo inside Invoke. Text that is not an integer throws
                    // there and sends control to the outer catch before any export starts.
                    int splitSizeGb = 1;
                    // Replaced by the error of a folder that fails, so the end of the run does not
                    // report success while that folder's data is missing.
                    string completed = "Conversion completed successfully.";
                    // Called as DoWork, so InvokeRequired is normally true. Control values,
                    // including the dotted-address option, are read on the UI thread.
                    if (startButton.InvokeRequired)
                    {
                        startButton.Invoke((MethodInvoker)delegate ()
                        {
                            startButton.Enabled = false;
                            splitSizeGb = Convert.ToInt32(splitSizeCombo.Text);
                            spinnerPanel.Visible = true;
                            loadingSpinner.Active = true;
                            dottedAddressesBox.Enabled = false;
                            settingsPanel.Enabled = false;
                            destinationGroup.Enabled = false;
                            foldersGroup.Enabled = false;
                            folderTree.Enabled = false;
                            optionsGroup.Enabled = false;
                            useDottedAddresses = dottedAddressesBox.Checked;
                        });
                    }
                    else
                    {
                        startButton.Enabled = false;
                        destinationGroup.Enabled = false;
                        foldersGroup.Enabled = false;
                        folderTree.Enabled = false;
                        optionsGroup.Enabled = false;
                        splitSizeGb = Convert.ToInt32(splitSizeCombo.Text);
                        spinnerPanel.Visible = true;
                        loadingSpinner.Active = true;
                        dottedAddressesBox.Enabled = false;
                        settingsPanel.Enabled = false;
                        if (dottedAddressesBox.Checked)
                        {
                            useDottedAddresses = true;
                        }
                        else
                        {
                            useDottedAddresses = false;
                        }
                    }

                    foreach (var sfl in sourceFileListData)
                    {
                        // Points the shared fields at this source file. Every later call in this
                        // loop iteration, including CreatePST and NSFDataExport, works against
                        // this file's session, database and folder list.
                        session1 = sfl.session;
                        database = sfl.database;
                        dxlExporter = sfl.exporter;
                        folderList = sfl.ExportMessageFolderList;
                        DestinationStoreName = sfl.FileName;
                        // Cleared for each source file before its store is created, so a new file
                        // does not inherit the previous file's store name.
                        pstFileName = "";
                        if (exportFormat == "PST")
                        {
                            // One PST store per source file, named after the source file and
                            // placed using selectedPstFolder.
                            CreatePST(getPSTPath(selectedPstFolder), DestinationStoreName);
                        }

                        foreach (var flist in folderList)
                        {
                            try
                            {
                                if (progressBar.InvokeRequired)
                                {
                                    progressBar.Invoke((MethodInvoker)delegate ()
                                    {
                                        folderStatusLabel.Text = folderStatusPrefix + flist.folderpath;
                                        if (!string.IsNullOrEmpty(flist.folderpath))
                                        {
                                            // Turns the folder path into one relative to the
                                            // source file by removing the file path: with FilePath
                                            // "D:\a.nsf", "D:\a.nsf\Inbox" becomes "\Inbox".
                                            // Because this changes the FolderList entry itself,
                                            // the shortened path is what later steps and any later
                                            // run see.
                                            flist.folderpath = flist.folderpath.Replace(sfl.FilePath, "");
                                        }
                                    });
                                }
                                else
                                {
                                    folderStatusLabel.Text = folderStatusPrefix + flist.folderpath;
                                    if (!string.IsNullOrEmpty(flist.folderpath))
                                    {
                                        flist.folderpath = flist.folderpath.Replace(sfl.FilePath, "");
                                    }
                                }
                                // Only folders whose tree node is checked are exported; the status
                                // label still shows unchecked folders as they are passed.
                                if (flist.TreeNode.Checked)
                                {
                                    try
                                    {
                                        if (exportFormat == "PST")
                        {
                                            if ((splitPstBox.Checked) && (splitSizeGb != 0))
                                            {
                                                // The cast to long comes before the multiplications,
                                                // so 2 GB gives 2,147,483,648 bytes and does not
                                                // overflow int. A size of 0 skips splitting.
                                                pstSplitBytes = (long)splitSizeGb * 1024 * 1024 * 1024;
                                                if ((pstSplitBytes > 0))
                                                {
                                                    FileInfo fInfo = new FileInfo(currentPstPath);
                                                    long length = fInfo.Length;
                                                    // The size check runs only between folders, so a
                                                    // single large folder can push a store past the
                                                    // limit. The next folder then starts a fresh store
                                                    // named after the same source file.
                                                    if ((length >= pstSplitBytes))
                                                    {
                                                        ReleaseStore();
                                                        CreatePST(getPSTPath(selectedPstFolder), DestinationStoreName);
                                                    }
                                                }
                                            }

                                            // A failure in one folder is kept for the end report
                                            // and the remaining folders still export.
                                            try
                                            {
                                                // The folder is first created and prepared in the
                                                // open store, then its items are exported. The empty
                                                // destination path is passed because PST items go to
                                                // the store and not to the file system.
                                                AddFolder(flist.folderpath, flist.type);
                                                initFolder(flist.folderpath.ToString());
                                                NSFDataExport(flist.foldername, "");
                                            }
                                            catch (Exception ex)
                                            {
                                                // Only the last failure is kept: if two folders
                                                // fail, the final message shows the second one.
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                        else if ((exportFormat == "MSG" || (exportFormat == "EML")) || (exportFormat == "EMLX") || (exportFormat == "HTML"))
                        {
                                            try
                                            {
                                                // Each file format gets a directory that mirrors the
                                                // Notes folder path under destinationDir.
                                                // CreateDirectory also makes missing parent
                                                // directories and does nothing if the directory
                                                // already exists.
                                                string filePath = destinationDir + "\\" + folderConvert(flist.folderpath.ToString());
                                                Directory.CreateDirectory(filePath);
                                                NSFDataExport(flist.foldername, filePath);
                                            }
                                            catch (Exception ex)
                                            {
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                        else if (exportFormat == "MBOX")
                        {
                                            try
                                            {
                                                string filePath2 = destinationDir + "\\" + folderConvert(flist.folderpath.ToString());
                                                Directory.CreateDirectory(filePath2);
                                                NSFDataExport(flist.foldername, filePath2);
                                            }
                                            catch (Exception ex)
                                            {
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                        else if (exportFormat == "CSV")
                        {
                                            try
                                            {
                                                // Unlike the other formats, CSV builds its directory
                                                // from the folder name and not the folder path.
                                                string filePath = destinationDir + "\\" + folderConvert(flist.foldername.ToString());
                                                filePath = filePath.Replace("1/n0", "Inbox");
                                                Directory.CreateDirectory(filePath);
                                                // Folders whose type names contacts, calendar,
                                                // tasks, notes or journal get a directory but no CSV
                                                // export; only the remaining folders are passed on.
                                                if ((!flist.type.ToLower().Contains("contact")) && (!flist.type.ToLower().Contains("calender")) && (!flist.type.ToLower().Contains("task")) && (!flist.type.ToLower().Contains("note")) && (!flist.type.ToLower().Contains("journal")))
                                                {
                                                    NSFDataExport(flist.foldername, filePath);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                        else if (exportFormat == "MHT")
                        {
                                            try
                                            {
                                                string filePath = destinationDir + "\\" + folderConvert(flist.folderpath.ToString());
                                                Directory.CreateDirectory(filePath);
                                                NSFDataExport(flist.foldername, filePath);
                                            }
                                            catch (Exception ex)
                                            {
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                        else if (exportFormat == "PDF")
                        {
                                            try
                                            {
                                                string filePath = destinationDir + "\\" + folderConvert(flist.folderpath.ToString());

                                                Directory.CreateDirectory(filePath);
                                                NSFDataExport(flist.foldername, filePath);
                                            }
                                            catch (Exception ex)
                                            {
                                                completed = "Error: " + ex.Message;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                        try
                        {
                            if (exportFormat == "PST")
                        {
                                // Releases the last store of this source file, including one
                                // opened by a split. This has to happen before the loop assigns
                                // the next file's store.
                                ReleaseStore();
                            }
                        }
                        catch
                        {

                        }
                    }
                    // Success path: the dialog is unlocked and the button becomes "Close". The
                    // shared status is shown, and the destination directory is opened with the
                    // shell.
                    if (startButton.InvokeRequired)
                    {
                        startButton.Invoke((MethodInvoker)delegate ()
                        {
                            startButton.Enabled = true;
                            folderTree.Enabled = true;
                            destinationGroup.Enabled = true;
                            foldersGroup.Enabled = true;
                            progressBar.Value = 0;
                            folderStatusLabel.Text = "";
                            spinnerPanel.Visible = false;
                            loadingSpinner.Active = false;
                            optionsGroup.Enabled = true;
                            dottedAddressesBox.Enabled = true;
                            settingsPanel.Enabled = true;
                            startButton.Text = "Close";
                            // Shows the success text, or the last folder error if any folder
                            // export failed.
                            statusLabel.Text = completed;
                            MessageBox.Show(completed, pd.pd_title);
                            Process.Start(destinationDir);
                        });
                    }
                    else
                    {
                        startButton.Enabled = true;
                        folderTree.Enabled = true;
                        destinationGroup.Enabled = true;
                        foldersGroup.Enabled = true;
                        optionsGroup.Enabled = true;
                        progressBar.Value = 0;
                        folderStatusLabel.Text = "";
                        spinnerPanel.Visible = false;
                        loadingSpinner.Active = false;
                        settingsPanel.Enabled = true;
                        startButton.Text = "Close";
                        statusLabel.Text = completed;
                        MessageBox.Show(completed, pd.pd_title);
                        Process.Start(destinationDir);
                    }
                }
                catch (Exception ex)
                {
                    // Unlocks the dialog after a failure outside the per-folder handlers, such as
                    // a bad split size. The button text is left unchanged, so a "Export" button
                    // can start another run.
                    if (startButton.InvokeRequired)
                    {
                        startButton.Invoke((MethodInvoker)delegate ()
                        {
                            startButton.Enabled = true;
                            folderTree.Enabled = true;
                            destinationGroup.Enabled = true;
                            foldersGroup.Enabled = true;
                            progressBar.Value = 0;
                            folderStatusLabel.Text = "";
                            spinnerPanel.Visible = false;
                            loadingSpinner.Active = false;
                            statusLabel.Text = "Error: " + ex.Message;
                            optionsGroup.Enabled = true;
                            settingsPanel.Enabled = true;
                            dottedAddressesBox.Enabled = true;
                            // The checkbox is set back to the value captured when the run started.
                            if (useDottedAddresses == true)
                            {
                                dottedAddressesBox.Checked = true;
                            }
                            else
                            {
                                dottedAddressesBox.Checked = false;
                            }

                        });
                    }
                    else
                    {
                        startButton.Enabled = true;
                        folderTree.Enabled = true;
                        destinationGroup.Enabled = true;
                        foldersGroup.Enabled = true;
                        optionsGroup.Enabled = true;
                        progressBar.Value = 0;
                        folderStatusLabel.Text = "";
                        spinnerPanel.Visible = false;
                        loadingSpinner.Active = false;
                        statusLabel.Text = "Error: " + ex.Message;
                        dottedAddressesBox.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Routes a folder by substrings of its Notes name, checked in order, so the first match
        /// wins. A name containing both "Calendar" and "Tasks" goes to SaveCalendar. The matching
        /// is case-sensitive, and names that match nothing go to the general item exporter.
        /// </summary>
        public void NSFDataExport(string NSFFolder, string DestPath)
        {
            if (NSFFolder.IndexOf("Contacts") != -1)
            {
                // Contacts are written as ".pff" when the target is a PST store and as ".vcf3.0"
                // for every other format. contactFormat is read later by the contact export.
                contactFormat = exportFormat == "PST" ? ".pff" : ".vcf3.0";
                ExportViewEntries(NSFFolder, DestPath);
                return;
            }

            if (NSFFolder.IndexOf("Calendar") != -1)
            {
                SaveCalendar(NSFFolder, DestPath);
                return;
            }

            // Only the exact name "($Alarms)" takes the calendar path here; "Calendar" alone
            // already matched above.
            if (NSFFolder == "($Alarms)")
            {
                SaveCalendar(NSFFolder, DestPath);
                return;
            }

            if (NSFFolder.IndexOf("Tasks") != -1)
            {
                SaveTasks(NSFFolder, DestPath);
                return;
            }

            if (NSFFolder.IndexOf("ToDo") != -1)
            {
                SaveTasks(NSFFolder, DestPath);
                return;
            }

            ExportViewItems(NSFFolder, DestPath);
        }

        /// <summary>
        /// Makes a Notes folder path usable as a relative directory: characters that Windows forbids
        /// in names become '_', the '\' separators stay.
        /// </summary>
        private string folderConvert(string folder)
        {
            // Each forbidden character is replaced in turn: "Q1: Plans?" becomes "Q1_ Plans_".
            // Characters outside this set, such as '/', pass through unchanged.
            foreach (char c in ":*?\"<>|")
                folder = folder.Replace(c, '_');
            return folder;
        }

        #endregion
    }
}
