/*
 * Fills the export dialog's folder tree from each source file's folder list, sets up the list of
 * export options, and tracks which option and item type the user picks. SaveDataLoad adds one
 * checked root node per source file, points the shared folderList field at that file's folders,
 * and then calls PopulateTree to nest folder nodes beneath it. Radio-button handlers record the
 * chosen item type in exportFormat and show or hide foldersGroup, while the option list handlers
 * keep one row checked and set exportOption. Other helpers validate the split size, build a
 * display string from a name and its SMTP address, open the SMTP settings dialog, and restore the
 * controls when an export ends.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Collections.Generic;
using Paravit;

using System.Diagnostics;
using MRG.Controls.UI;
using System.Security.Principal;


namespace WelraVia
{
    public partial class SaveData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds nested nodes under rootNode from the backslash-separated folderpath of each entry in
        /// folderList. filter selects which entries are added. Only "EmailFormat" adds every
        /// entry. The other values add only entries whose type contains the matching word, compared
        /// in lower case. Any other value adds nothing. Entries with a null folderpath are skipped.
        /// </summary>
        private void PopulateTree(string filter, TreeNode rootNode)
        {
            // The backslash both splits each folderpath and ends every piece of a node key, so
            // keys look like "Inbox\Work\".
            char separator = '\\';
            // Reads the folderList field rather than a parameter, so the caller must assign the
            // wanted list before calling; SaveDataLoad does this once per source file.
            foreach (FolderList folder in folderList)
            {
                if (filter == "EmailFormat")
                {
                    // root is rebuilt for each folder and becomes the node key for each level.
                    // node stays null until the first segment is handled, which is how the first
                    // new node ends up directly under rootNode.
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    if (path != null)
                    {
                        // Removes every occurrence of the root node's text. For example, root text
                        // "C:\a.pst" and folderpath "C:\a.pst\Inbox\Work" leave "\Inbox\Work".
                        path = path.Replace(rootNode.Text, "");
                        // Splitting "\Inbox\Work" gives "", "Inbox" and "Work". The empty pieces
                        // from a leading or doubled backslash are skipped below, so they add no
                        // tree level.
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                // The cleaned text serves as both the label and part of the key,
                                // so two segments that differ only by these markers map to the
                                // same node.
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                // The key holds the whole path down to this level, for example
                                // "Inbox\" and then "Inbox\Work\". A folder with the same name
                                // under a different parent therefore gets a different key.
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                // With the second argument true, Find searches every level below
                                // rootNode. Folders that share a path prefix reuse the nodes
                                // already built instead of adding duplicates.
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {
                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        // folder.TreeNode ends up as the deepest node created for
                                        // this folder. If every level already existed, it is not
                                        // assigned here and keeps its earlier value.
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    // A reused node becomes the parent for the next segment, so a
                                    // missing deeper level is added beneath it.
                                    node = found[0];
                                }
                                // Each level is expanded as it is reached, so the path down to
                                // every folder is open.
                                node.Expand();
                            }
                        }
                    }
                }
                else if (filter == "EmailExchange")
                {
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    // Same steps as the EmailFormat branch, but the entry is kept only if its
                    // lower-cased type contains "mail", for example type "Mail".
                    if (path != null && folder.type.ToLower().Contains("mail"))
                    {
                        path = path.Replace(rootNode.Text, "");
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {

                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    node = found[0];
                                }
                                node.Expand();
                            }
                        }
                    }
                }

                else if (filter == "Task")
                {
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    // Same steps as the EmailFormat branch, limited to entries whose lower-cased
                    // type contains "task".
                    if (path != null && folder.type.ToLower().Contains("task"))
                    {
                        path = path.Replace(rootNode.Text, "");
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {
                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    node = found[0];
                                }
                                node.Expand();
                            }
                        }
                    }
                }

                else if (filter == "Contact")
                {
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    // Same steps as the EmailFormat branch, limited to entries whose lower-cased
                    // type contains "contact".
                    if (path != null && folder.type.ToLower().Contains("contact"))
                    {
                        path = path.Replace(rootNode.Text, "");
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {
                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    node = found[0];
                                }
                                node.Expand();
                            }
                        }
                    }
                }
                else if (filter == "Note")
                {
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    // Same steps as the EmailFormat branch, limited to entries whose lower-cased
                    // type contains "note".
                    if (path != null && folder.type.ToLower().Contains("note"))
                    {
                        path = path.Replace(rootNode.Text, "");
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {
                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    node = found[0];
                                }
                                node.Expand();
                            }
                        }
                    }
                }
                else if (filter == "other")
                {
                    string root = "";
                    TreeNode node = null;
                    string path = folder.folderpath;
                    // Same steps as the EmailFormat branch, limited to entries whose lower-cased
                    // type contains "other".
                    if (path != null && folder.type.ToLower().Contains("other"))
                    {
                        path = path.Replace(rootNode.Text, "");
                        foreach (string segment in path.Split(separator))
                        {
                            if (segment != "")
                            {
                                string text = segment;
                                text = text.Replace("$RApplicationValues$", "");
                                text = text.Replace("$RARuleHideContent$", "");
                                text = text.Replace("$RARuleRedirect$", "");
                                root = root + text + separator;
                                int imageIndex = Getimageindex(text, folder.type);
                                TreeNode[] found = rootNode.Nodes.Find(root, true);
                                if (found.Length == 0)
                                {
                                    if (node == null)
                                    {
                                        node = rootNode.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                    else
                                    {
                                        node = node.Nodes.Add(root, text, imageIndex, imageIndex);
                                        folder.TreeNode = node;
                                    }
                                }
                                else
                                {
                                    node = found[0];
                                }
                                node.Expand();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The form has no image list, so every folder node takes index 0 whatever its name or type.
        /// </summary>
        private int Getimageindex(string text, string type)
        {
            return 0;
        }

        #region events

        void BtncancelClick(object sender, EventArgs e)
        {
            // Closes the form without exporting anything.
            this.Close();
        }


        void SaveDataLoad(object sender, EventArgs e)
        {
            // Only this first option sets exportcheck. The rows are added to optionListView in the
            // order they are built here.
            ExportDataOption eoption = new ExportDataOption();
            eoption.exportcheck = true;
            eoption.ExportOption = "All Emails";
            eoption.ExportDesc = "Export All Email";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Email Range";
            eoption.ExportDesc = "Export specific Email(s)";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Email Date Before";
            eoption.ExportDesc = "Export Email Before selected Date";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Email Date After";
            eoption.ExportDesc = "Export Email After Selected Date";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Email Date Range";
            eoption.ExportDesc = "Export Email Between Selected Date";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Selective Contact(s)";
            eoption.ExportDesc = "Export Contact by Selection";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Selective Note(s)";
            eoption.ExportDesc = "Export Note(s) by Selection";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Selective Task(s)";
            eoption.ExportDesc = "Export Task(s) by Selection";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Specific Folders(s)";
            eoption.ExportDesc = "Export only selected Folder(s)";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Other Item(s)";
            eoption.ExportDesc = "Export other Item(s)";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Email Range";
            eoption.ExportDesc = "Export specific Email(s)";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Send Email by Name";
            eoption.ExportDesc = "Send Email by Name";
            exportOptions.Add(eoption);
            eoption = new ExportDataOption();
            eoption.ExportOption = "Send Email by Email ID";
            eoption.ExportDesc = "Send Email by Email ID";
            exportOptions.Add(eoption);

            // Selecting row 0 makes "All Emails" the current option when the form opens.
            optionListView.AddObjects(exportOptions);
            optionListView.SelectedIndex = 0;
            // This starts in the same state as the handler that sets "EmailFormat" and shows
            // foldersGroup.
            exportFormat = "EmailFormat";
            // Each source file gets its own root node, and its folders are nested beneath it.
            foreach (sourceFileList slist in sourceFileListData)
            {
                List<FolderList> folders = slist.FolderList;
                // PopulateTree reads the folderList field, so it has to be set before that call.
                // After the loop, the field holds the last file's list.
                folderList = folders;
                // The file path serves as both key and label, and PopulateTree strips this text
                // from every folderpath, so folder nodes are relative to the file. The root uses
                // image index 10.
                TreeNode parentNode = folderTree.Nodes.Add(slist.FilePath, slist.FilePath, 10, 10);
                PopulateTree("EmailFormat", parentNode);
                // The same list object is stored as the file's export folder list, so both names
                // refer to one list.
                slist.ExportMessageFolderList = folders;
                parentNode.Checked = true;
            }

            folderTree.ExpandAll();
            // FindString returns the first entry that starts with "1", or -1 if none does. Setting
            // SelectedIndex to -1 leaves nothing selected.
            int Index = splitSizeCombo.FindString("1");
            splitSizeCombo.SelectedIndex = Index;
        }

        #endregion



        #region private fuction

        void AllOptionCheckedChanged(object sender, EventArgs e)
        {
            // Of all the option handlers, this is the only one that makes foldersGroup visible;
            // every other one hides it.
            exportFormat = "EmailFormat";
            foldersGroup.Visible = true;
        }

        void MailOptionCheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "EmailExchange";
            foldersGroup.Visible = false;
        }


        void TasksOptionCheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Task";
            foldersGroup.Visible = false;
        }

        void ContactsOptionCheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Contact";
            foldersGroup.Visible = false;
        }

        void NotesOptionCheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Note";
            foldersGroup.Visible = false;
        }

        void Option6CheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Option6";
            foldersGroup.Visible = false;
        }

        void RdbOptionClick(object sender, EventArgs e)
        {
        }

        void Option7CheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Option7";
            foldersGroup.Visible = false;
        }

        void Option8CheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Option8";
            foldersGroup.Visible = false;
        }

        void SplitSizeComboValidating(object sender, EventArgs e)
        {
            try
            {

                // The && check skips the conversion for empty text, so an empty box passes. Text
                // such as "-5" converts and lands in this branch.
                if (splitSizeCombo.Text != "" && Convert.ToInt32(splitSizeCombo.Text) < 0)
                {

                    MessageBox.Show("Please Provide a valid Number Between 0 to 2147483647 ", "Error");
                    splitSizeCombo.Text = "4000";
                    splitSizeCombo.Focus();
                }
            }
            catch
            {
                // Text that is not a number, such as "abc", throws a FormatException, and
                // "3000000000" throws an OverflowException. Both show the same message and reset
                // the box.
                MessageBox.Show("Please Provide a valid Number Between 0 to 2147483647 ", "Error");
                splitSizeCombo.Text = "4000";
                splitSizeCombo.Focus();
            }
        }

        void TxtRecepientIDValidating(object sender, EventArgs e)
        {
        }



        void TxtmtapassExportDataOptionActivated(object sender, EventArgs e)
        {
        }

        void Option9CheckedChanged(object sender, EventArgs e)
        {
            exportFormat = "Option9";
            foldersGroup.Visible = false;
        }

        void CmbTaskOptionsSelectedValueChanged(object sender, EventArgs e)
        {
        }

        void CmbTaskOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        void OptionListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            // Makes the option list act like a single choice: the selected row is checked and
            // every other row is unchecked.
            OLVListItem item = optionListView.SelectedItem;
            if (item != null)
            {
                item.Checked = true;
                // The array holds all row objects. With the selected one removed, the remainder is
                // the set passed to UncheckObjects.
                var unSelectable = ObjectListView.EnumerableToArray(optionListView.Objects, true);
                unSelectable.Remove(item.RowObject);
                optionListView.UncheckObjects(unSelectable);
            }
            object selobj = optionListView.SelectedObject;

            if (selobj == null)
            {
                return;
            }
            ExportDataOption tmpExportDataOption = (ExportDataOption)selobj;
            // Lower-casing lets "Specific Folders(s)" from SaveDataLoad match the lower-case text
            // tested below.
            exportOption = tmpExportDataOption.ExportOption.ToLower();
            // foldersGroup is enabled only for the folder option and disabled for every other
            // option.
            if (exportOption == "specific folders(s)")
            {
                foldersGroup.Enabled = true;
            }
            else
            {
                foldersGroup.Enabled = false;
            }

        }

        void OptionListViewItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Works the other way round from the selection handler. Checking a row makes it the
            // selected row and unchecks the rest. Unchecking a row does nothing here.
            OLVListItem item = e.Item as OLVListItem;
            if (item != null && e.Item.Checked)
            {
                optionListView.SelectedItem = item;
                var unSelectable = ObjectListView.EnumerableToArray(optionListView.Objects, true);
                unSelectable.Remove(item.RowObject);
                optionListView.UncheckObjects(unSelectable);
            }
        }

        private string Getemailusingname(string name)
        {
            // If nscnList exists but no entry matches, the name comes back unchanged. If an
            // exception is thrown, the value set so far is returned.
            string email = name;

            try
            {

                if (nscnList != null)
                {

                    // The first entry whose cn_address exactly equals name wins, and the break
                    // stops the search.
                    foreach (NSSMTPCN ns in nscnList)
                    {

                        if (ns.cn_address != null && ns.cn_address == name)
                        {
                            // The part before the first '/' is kept and "CN=" and "Extn=" are
                            // removed. For example, "CN=A B/O=X" becomes "A B", and with
                            // smtp_address "S" the result is "A B(S)".
                            string namestring = name.Split(new char[] { '/' })[0];
                            namestring = namestring.Replace("CN=", "");
                            namestring = namestring.Replace("Extn=", "");

                            if (!string.IsNullOrEmpty(ns.smtp_address))
                            {
                                email = namestring + "(" + ns.smtp_address + ")";
                                break;
                            }
                            else
                            {
                                email = namestring;
                                break;
                            }

                        }
                    }


                }
                else
                {
                    // With no list to search, the name is only trimmed the same way, so "CN=A
                    // B/O=X" returns "A B".
                    string namestring = name.Split(new char[] { '/' })[0];
                    namestring = namestring.Replace("CN=", "");
                    namestring = namestring.Replace("Extn=", "");

                    email = namestring;

                }
            }
            catch
            {

            }

            return email;
        }


        void BtnSaveMTAclick(object sender, EventArgs e)
        {
            // The dialog receives the same source file list and sqldata as this form.
            SMTPConfigration smtpDialog = new SMTPConfigration();
            smtpDialog.sourceFileListData = sourceFileListData;
            smtpDialog.sqldata = sqldata;

            smtpDialog.StartPosition = FormStartPosition.CenterParent;
            smtpDialog.FormClosed += new FormClosedEventHandler(smtpDialog_FormClosed);
            // ShowDialog blocks until the dialog closes, so Dispose runs only after the user is
            // done with it.
            smtpDialog.ShowDialog();
            smtpDialog.Dispose();
        }

        void smtpDialog_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// BtnSaveMTAclick ignores its arguments, so passing null for both is enough to open the
        /// same dialog.
        /// </summary>
        void SmtpSettingsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BtnSaveMTAclick(null, null);
        }
        #endregion

        void BeginTreeUpdate()
        {
            // BeginUpdate must be paired with EndUpdate through EndTreeUpdate, otherwise the
            // tree stops repainting.
            folderTree.BeginUpdate();
        }
        /// <summary>
        /// Ends the batch that BeginTreeUpdate started, after which the tree repaints with all the
        /// changes.
        /// </summary>
        void EndTreeUpdate()
        {
            folderTree.EndUpdate();
        }
        /// <summary>
        /// Puts the form back into its idle state after a conversion, shows the completion message,
        /// and opens the destination.
        /// </summary>
        void viewresult()
        {
            startButton.Enabled = true;
            folderTree.Enabled = true;
            destinationGroup.Enabled = true;
            // foldersGroup is enabled here whichever option is selected, unlike the option list
            // handler, which enables it only for the folder option.
            foldersGroup.Enabled = true;
            optionsGroup.Enabled = true;
            // Clears the progress bar, the folder status text and the spinner left over from the
            // run.
            progressBar.Value = 0;
            folderStatusLabel.Text = "";
            spinnerPanel.Visible = false;
            loadingSpinner.Active = false;

            settingsPanel.Enabled = true;
            startButton.Text = "Convert";
            statusLabel.Text = "Convert process completed";

            // MessageBox.Show blocks until the user dismisses it, so the destination opens only
            // after that.
            MessageBox.Show("Export Process completed successfully", pd.pd_title);
            // Process.Start opens destinationDir through the shell. It throws if that value is null or
            // empty, or if the target cannot be opened.
            Process.Start(destinationDir);
        }
    }
}
