/*
 * Builds the folder tree in MessageTree from Domino .nsf files, and also holds the form's startup,
 * a recursive check-box helper and license text helpers. OpenDatabases_DoWork may run off the UI
 * thread. For each existing source file it opens a Notes session and database and stores them on
 * that file's item. It then walks the database's views, passing each kept view to getFolderClass
 * and to CreateSubfolders, which uses getImageIndex to pick node icons. The fields Session, db,
 * dxlExporter, currentViewName and objFolderlistInfo are overwritten for each file, so a file's
 * results outlive the loop only through its item. EncryptText and DecryptText are inverses built
 * on the same derived key and IV.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using Domino;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Management;
using System.IO;
using MRG.Controls.UI;
using System.Reflection;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Globalization;
using Strings;

namespace WelraVia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets Checked on every descendant of treeNode, depth first. The only true return comes
        /// from a recursive call, and a leaf or a finished loop returns false, so the result is
        /// always false and no branch is cut short.
        /// </summary>
        private bool SetDescendantsChecked(TreeNode treeNode, bool checkedValue)
        {
            if (treeNode.Nodes.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (TreeNode child in treeNode.Nodes)
                {
                    child.Checked = checkedValue;
                    if (SetDescendantsChecked(child, checkedValue))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #region License
        /// <summary>
        /// Expects base64 whose first 4 decoded bytes hold the uncompressed length as an Int32 in
        /// the machine's byte order, followed by a gzip stream. Input shorter than 4 bytes after
        /// decoding makes BitConverter.ToInt32 throw. The text is read back as UTF-8.
        /// </summary>
        private static string DecryptBase64Gzip(string encryptedText)
        {
            byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
            using (MemoryStream compressedStream = new MemoryStream())
            {
                int unCompressedLength = BitConverter.ToInt32(encryptedBytes, 0);
                compressedStream.Write(encryptedBytes, 4, encryptedBytes.Length - 4);

                // The output buffer is sized from the prefix alone. For example, a prefix of 05 00
                // 00 00 on a little-endian machine gives a 5-byte buffer, and UTF-8 decoding
                // covers all 5 bytes whether or not the gzip data filled them.
                var buffer = new byte[unCompressedLength];

                // Writing left the position at the end, so it must be rewound or GZipStream would
                // read nothing.
                compressedStream.Position = 0;

                using (var gzipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                {
                    gzipStream.Read(buffer, 0, buffer.Length);
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }

        private static string EncryptText(string input)
        {
            var constant = "PASSPHRASE_PLACEHOLDER";
            // The text is encoded as UTF-16 (Encoding.Unicode), so DecryptText must decode with
            // the same encoding.
            byte[] inputByteArray = Encoding.Unicode.GetBytes(input);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(constant, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER")); // Generate the key from a shared secret and salt
                // Key and IV come from one PBKDF2 byte stream: the first 32 bytes form an AES-256
                // key and the next 16 form the IV. DecryptText must call GetBytes in the same
                // order with the same passphrase and salt, or it will get different values.
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // Closing the CryptoStream flushes the final padded block into ms. Reading
                        // ms before this would lose the last block. MemoryStream.ToArray still
                        // works after the stream is closed.
                        cs.Close();
                    }
                    input = Convert.ToBase64String(ms.ToArray());
                }
            }
            return input;
        }

        //Decrypt
        private static string DecryptText(string input)
        {
            var constant = "PASSPHRASE_PLACEHOLDER";
            // Turns spaces back into '+', so a base64 string whose plus signs became spaces on the
            // way in still decodes. Any other non-base64 text makes Convert.FromBase64String throw
            // a FormatException.
            input = input.Replace(" ", "+");
            byte[] inputByteArray = Convert.FromBase64String(input);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(constant, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // Closing finishes decryption and strips the padding. A wrong key, or
                        // corrupted or truncated data, surfaces here as a CryptographicException.
                        cs.Close();
                    }
                    input = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return input;
        }
        #endregion License

        /// <summary>
        /// Form Load handler. It prepares the icon lists, the data store and the SMTP list, then
        /// blocks on the modal evaluation dialog before Load returns.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Load runs on the UI thread, so this Invoke runs SetFolderImages at once, before the
            // rest of the setup.
            MessageTree.Invoke(new MethodInvoker(delegate ()
            {
                SetFolderImages();
            }));
            try
            {
                // Both lists use 32-bit depth and 16x16 images, and they are set before
                // IconListManager receives them. Any failure in this block is swallowed, which
                // leaves the attachment view without its image lists.
                imageListSmall.ColorDepth = ColorDepth.Depth32Bit;
                imageListLarge.ColorDepth = ColorDepth.Depth32Bit;
                imageListSmall.ImageSize = new Size(16, 16);
                imageListLarge.ImageSize = new Size(16, 16);
                iconListManager = new IconListManager(imageListSmall, imageListLarge);
                AttachmentsView.SmallImageList = imageListSmall;
                AttachmentsView.LargeImageList = imageListLarge;
            }
            catch { }

            // Create the export folder
            TempPath = System.IO.Path.GetTempPath();
            // Initialize our listview and associated objects
            SetupImageGetters();
            LoadProductInfo();

            sqlData = new SQLData();
            // Init must run before GetSTMPCNList reads the SMTP connection list from sqlData.
            sqlData.Init();

            smtpConnections = sqlData.GetSTMPCNList();
            EvaluationsDlg evaluationNotice = new EvaluationsDlg();
            evaluationNotice.Owner = this;
            evaluationNotice.pd = pd;
            evaluationNotice.StartPosition = FormStartPosition.CenterParent;
            evaluationNotice.FormClosed += OnEvaluationClosed;
            // ShowDialog is modal and owned by this form, so Load does not finish until the dialog
            // closes, and OnEvaluationClosed handles its FormClosed event.
            evaluationNotice.ShowDialog();
        }

        private void OnExitButtonClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// BackgroundWorker DoWork handler. It scans every file in sourceFiles into a node under
        /// MessageTree and fills each item's session, database, exporter, RootNode and FolderList.
        /// Every UI touch checks InvokeRequired.
        /// </summary>
        private void OpenDatabases_DoWork(object sender, DoWorkEventArgs e)
        {
            // Nuke our .pst
            CleanPSTs();

            // A file that does not exist on disk is skipped silently: it gets no tree node, and
            // its item is left unchanged.
            foreach (var item in sourceFiles)
            {
                TreeNode fileNode = null;

                szDominoPath = item.FilePath;

                if (File.Exists(szDominoPath))
                {
                    // Update our textbox
                    if (MessageTree.InvokeRequired)
                    {
                        // Invoke waits for the UI thread, so fileNode is assigned before the view
                        // loop below reads it. The node's text is the full file path.
                        MessageTree.Invoke(new MethodInvoker(delegate
                        {
                            loadingPanel.Visible = true;
                            loadingLabel.Text = "Scanning .nsf file... Please wait";
                            loadingCircle.Active = true;
                            fileNode = MessageTree.Nodes.Add(szDominoPath);
                        }));
                    }
                    else
                    {
                        loadingPanel.Visible = true;
                        loadingLabel.Text = "Scanning .nsf file... Please wait";
                        loadingCircle.Active = true;
                        fileNode = MessageTree.Nodes.Add(szDominoPath);
                    }
                    try
                    {

                        // db and objFolderlistInfo are reset for each file, so a failed open
                        // cannot reuse the previous file's database or folder list.
                        db = null;
                        objFolderlistInfo = new List<FolderList>();
                        try
                        {
                            //create notes session
                            Session = new NotesSessionClass();
                            // The session has to be initialized before any database or dxlExporter
                            // calls are made on it.
                            Session.Initialize("");

                            //stop converting mime format to rich text format
                            try
                            {
                                Session.ConvertMime = false;

                                // A failure anywhere in this inner block is swallowed.
                                // item.exporter may then stay unset while the database still opens
                                // below.
                                Session.CreateDXLExporter();

                                dxlExporter = Session.CreateDXLExporter();
                                dxlExporter.ConvertNotesbitmapsToGIF = true;
                                item.exporter = dxlExporter;
                            }
                            catch { }

                            // If this throws, the catch shows the message and db stays null. The
                            // view scan is then skipped, but the item still gets fileNode and an
                            // empty folder list further down.
                            db = Session.GetDatabase("", szDominoPath, false);

                            item.session = Session;

                            item.database = db;
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message);
                        }


                        try
                        {
                            //GetDatabase Views
                            if (db != null)
                            {
                                // If Views is not an object[], views is null and the foreach
                                // throws. The surrounding empty catch swallows that, so the file
                                // ends up with no folders.
                                var views = db.Views as object[];

                                foreach (object obj in views)
                                {
                                    // Each view is wrapped on its own, so one failing view does
                                    // not stop the scan of the others.
                                    try
                                    {
                                        NotesView view = obj as Domino.NotesView;

                                        if (view != null)
                                        {
                                            currentViewName = view.Name;
                                            FolderList cFolderList = new FolderList();


                                            string[] Aliases = view.Aliases as string[];
                                            cFolderList.foldername = view.Name;
                                            // record holds the view's entry count as reported by
                                            // Domino.
                                            cFolderList.record = view.EntryCount;

                                            if (MessageTree.InvokeRequired)
                                            {
                                                MessageTree.Invoke(new MethodInvoker(delegate
                                                {
                                                    statusLabel.Text = "Composing folder " + cFolderList.foldername.ToString() + "...";
                                                }));
                                            }
                                            else
                                            {
                                                statusLabel.Text = "Composing folder " + cFolderList.foldername.ToString() + "...";
                                            }

                                            // Views that IsHiddenView rejects are dropped from
                                            // both the tree and the folder list.
                                            if (!IsHiddenView(currentViewName))
                                            {
                                                // View names that contain a backslash are nested
                                                // paths. None of the names listed below contains a
                                                // backslash, so every nested name takes the else
                                                // branch here. Such a name is added, under Root,
                                                // only when showPredefinedFolders is set.
                                                if ((currentViewName.Contains("\\")))
                                                {
                                                    if (currentViewName == "Contacts" || currentViewName == "Inbox" || currentViewName == "Calendar" || currentViewName == "Sent" || currentViewName == "Trash"
                                                     || currentViewName == "Outbox" || currentViewName == "Notes" || currentViewName == "Deleted Items" || currentViewName == "Drafts" || currentViewName == "Journal" || currentViewName == "Tasks" || currentViewName == "I_Wma_35c_3_Al")
                                                    {
                                                        try
                                                        {
                                                            cFolderList.folderpath = currentViewName;
                                                            cFolderList.type = getFolderClass(currentViewName);
                                                            objFolderlistInfo.Add(cFolderList);

                                                            string subPath = cFolderList.folderpath;
                                                            // These three characters are also stripped in
                                                            // getFolderClass and getImageIndex. Removing them
                                                            // here keeps the node keys, texts and icon lookups
                                                            // consistent.
                                                            subPath = subPath.Replace("'", "");
                                                            subPath = subPath.Replace("/", "");
                                                            subPath = subPath.Replace("|", "");
                                                            // CreateSubfolders rewrites cFolderList.folderpath
                                                            // to the tree's full path. Because the list holds
                                                            // this same object, objFolderlistInfo sees the new
                                                            // value.
                                                            CreateSubfolders(fileNode, subPath, '\\', cFolderList);
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            if (showPredefinedFolders)
                                                            {
                                                                // The class is taken from the raw view name before
                                                                // the "Root\" prefix is added. For example,
                                                                // "Projects\Alpha" is classed from that text, and
                                                                // its tree path becomes "Root\Projects\Alpha".
                                                                cFolderList.type = getFolderClass(currentViewName);
                                                                currentViewName = "Root\\" + currentViewName;
                                                                cFolderList.folderpath = currentViewName;
                                                                objFolderlistInfo.Add(cFolderList);
                                                                string subPath = cFolderList.folderpath;
                                                                subPath = subPath.Replace("'", "");
                                                                subPath = subPath.Replace("/", "");
                                                                subPath = subPath.Replace("|", "");
                                                                CreateSubfolders(fileNode, subPath, '\\', cFolderList);
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                else
                                                {
                                                    // A top-level view name that is one of these listed
                                                    // names stays at the top of the file node, such as
                                                    // "Inbox".
                                                    if (currentViewName == "Contacts" || currentViewName == "Inbox" || currentViewName == "Calendar" || currentViewName == "Sent" || currentViewName == "Trash"
                                                     || currentViewName == "Outbox" || currentViewName == "Notes" || currentViewName == "Deleted Items" || currentViewName == "Drafts" || currentViewName == "Journal" || currentViewName == "Tasks" || currentViewName == "I_Wma_35c_3_Al")
                                                    {
                                                        try
                                                        {
                                                            cFolderList.folderpath = currentViewName;
                                                            cFolderList.type = getFolderClass(currentViewName);
                                                            objFolderlistInfo.Add(cFolderList);

                                                            string subPath = cFolderList.folderpath;
                                                            subPath = subPath.Replace("'", "");
                                                            subPath = subPath.Replace("/", "");
                                                            subPath = subPath.Replace("|", "");
                                                            CreateSubfolders(fileNode, subPath, '\\', cFolderList);
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            // Any other top-level view is always placed under
                                                            // Root, whatever showPredefinedFolders says. For
                                                            // example, "Archive" becomes the path
                                                            // "Root\Archive".
                                                            cFolderList.type = getFolderClass(currentViewName);
                                                            currentViewName = "Root\\" + currentViewName;
                                                            cFolderList.folderpath = currentViewName;
                                                            objFolderlistInfo.Add(cFolderList);
                                                            string subPath = cFolderList.folderpath;
                                                            subPath = subPath.Replace("'", "");
                                                            subPath = subPath.Replace("/", "");
                                                            subPath = subPath.Replace("|", "");
                                                            CreateSubfolders(fileNode, subPath, '\\', cFolderList);
                                                        }
                                                        catch { }
                                                    }

                                                }
                                            }
                                        }
                                    }

                                    catch (Exception)
                                    {
                                    }
                                }
                            }

                        }
                        catch { }


                        try
                        {
                            // Runs even when opening or scanning failed, so each existing file
                            // always gets its root node and a folder list, which may be empty.
                            item.RootNode = fileNode;
                            item.FolderList = objFolderlistInfo;
                        }
                        catch { }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message.ToString());
                    }
                }
            }

            // Resets the progress and loading UI, selects the first file node if there is one, and
            // expands the whole tree, all on the UI thread.
            if (MessageTree.InvokeRequired)
            {
                MessageTree.Invoke(new MethodInvoker(delegate
                {
                    progressBar.Value = 0;
                    if (MessageTree.Nodes != null && MessageTree.Nodes.Count > 0)
                    {
                        MessageTree.SelectedNode = MessageTree.Nodes[0];
                    }
                    MessageTree.ExpandAll();

                    statusLabel.Text = "";
                    statusLabel.Visible = false;
                    loadingPanel.Visible = false;
                    loadingLabel.Text = "Searching for NSF files...";
                    loadingCircle.Active = false;
                }));
            }
            else
            {
                progressBar.Value = 0;
                if (MessageTree.Nodes != null && MessageTree.Nodes.Count > 0)
                {
                    MessageTree.SelectedNode = MessageTree.Nodes[0];
                }
                MessageTree.ExpandAll();

                statusLabel.Text = "";
                statusLabel.Visible = false;
                loadingPanel.Visible = false;
                loadingLabel.Text = "Searching for NSF files...";
                loadingCircle.Active = false;
            }


            // Shown on the worker thread after every file has been processed, with the product
            // title from pd.
            MessageBox.Show("The rescue has started, wait!!!", pd.pd_title);
        }

        /// <summary>
        /// Maps a folder name to a string-table entry by case-insensitive substring tests after
        /// stripping ', / and |. The first test that matches wins, so order matters. For example,
        /// "Presentations" contains "sent" and gets entry 838, and "Journal Notes" gets 414 from
        /// "journal" before "notes" is ever tested.
        /// </summary>
        public string getFolderClass(string subPath)
        {
            subPath = subPath.Replace("'", "");
            subPath = subPath.Replace("/", "");
            subPath = subPath.Replace("|", "");

            string folderClass = StringTable.Get(838);

            if (subPath.ToLower().Contains("sent"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("inbox"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("trash"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("drafts"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("outbox"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("deleted"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("work in progress section"))
            {
                folderClass = StringTable.Get(116);
            }
            else if (subPath.ToLower().Contains("completed assignments section"))
            {
                folderClass = StringTable.Get(414);
            }
            else if (subPath.ToLower().Contains("tasks"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("journal"))
            {
                folderClass = StringTable.Get(414);
            }
            else if (subPath.ToLower().Contains("notes"))
            {
                folderClass = StringTable.Get(116);
            }
            else if (subPath.ToLower().Contains("contacts"))
            {
                folderClass = StringTable.Get(838);
            }
            else if (subPath.ToLower().Contains("calendar"))
            {
                folderClass = StringTable.Get(86);
            }
            else
            {
                // Names that match none of the tests fall back to the same entry as the first
                // default, 838.
                folderClass = StringTable.Get(838);
            }
            return folderClass;
        }

        /// <summary>
        /// Returns an icon index for a folder name or path. The match is exact and case-sensitive
        /// after stripping ', / and |. The exceptions are the Root\Trash and Root\Deleted tests,
        /// which match as substrings.
        /// </summary>
        public int getImageIndex(string subPath)
        {
            subPath = subPath.Replace("'", "");
            subPath = subPath.Replace("/", "");
            subPath = subPath.Replace("|", "");

            int i = 0;

            if (subPath == "Inbox")
            {
                i = 5;
            }
            else if (subPath == "IPF.Contact")
            {
                i = 12;
            }
            else if (subPath == "IPF.Appointment")
            {
                i = 3;
            }
            else if (subPath == "Deleted Items")
            {
                i = 8;
            }
            else if (subPath == "Tasks")
            {
                i = 2;
            }
            else if (subPath == "IPF.Stickynote")
            {
                i = 10;
            }
            else if (subPath == "IPF.Journal")
            {
                i = 6;
            }
            else if (subPath == "Drafts")
            {
                i = 4;
            }
            else if (subPath == "Outbox")
            {
                i = 3;
            }
            else if (subPath == "Calendar")
            {
                // Several names map to 0 on purpose, but 0 is also the value CreateSubfolders
                // treats as "no icon found", so those names lead to a second lookup.
                i = 0;
            }
            else if (subPath == "Root\\Calendar")
            {
                i = 3;
            }
            else if (subPath == "Root\\Contacts")
            {
                i = 3;
            }
            else if (subPath == "Root\\My Contacts")
            {
                i = 0;
            }
            else if (subPath == "Root\\Notes")
            {
                i = 0;
            }
            else if (subPath == "Root\\Tasks")
            {
                i = 0;
            }
            else if (subPath == "Root\\Sent" || subPath.Contains("Root\\Trash") || subPath.Contains("Root\\Deleted"))
            {
                // Substring tests catch deeper paths too. For example, "Root\Trash\Old" contains
                // "Root\Trash" and gets index 7.
                i = 7;
            }
            else
            {
                i = 0;
            }

            return i;
        }

        /// <summary>
        /// Adds each segment of folderPath as a nested node under rootNode, reusing segments that
        /// already exist. It points folder at the last node created.
        /// </summary>
        private void CreateSubfolders(TreeNode rootNode, string folderPath, char separator, FolderList folder)
        {
            TreeNode[] nodes;
            TreeNode currentNode = null;
            int imageIndex = 0;
            string path = string.Empty;
            // Consecutive or trailing separators give empty segments, and those become nodes with
            // empty text.
            string[] nodeList = folderPath.Split(separator);

            for (int i = 0; i < nodeList.Length; i++)
            {
                string nodeName = nodeList[i];
                // Each node's key is the cumulative path with a trailing separator, such as
                // "Root\" and then "Root\Projects\". A name that repeats under different parents
                // therefore gets a different key.
                path += nodeName + separator;
                // The search covers every descendant of rootNode by key. The first match becomes
                // the parent for any later new segment.
                nodes = rootNode.Nodes.Find(path, true);

                if (nodes.Length == 0)
                {
                    // The image is chosen from the single segment name, else from the whole
                    // path so far, such as "Root\Trash".
                    imageIndex = getImageIndex(nodeName);
                    if (imageIndex == 0)
                    {
                        // For example, for the segment "Calendar" on the path "Root\Calendar",
                        // getImageIndex("Calendar") returns 0. The whole path is then looked up
                        // and gives 3.
                        imageIndex = getImageIndex(path.TrimEnd(separator));
                    }

                    // Invoke blocks until the delegate finishes, so currentNode and folder are
                    // updated before the next segment is looked up.
                    if (MessageTree.InvokeRequired)
                    {
                        MessageTree.Invoke(new MethodInvoker(delegate
                        {
                            // A null currentNode means no segment has been found or added yet, so
                            // the new node goes directly under rootNode.
                            if (currentNode == null)
                            {
                                currentNode = rootNode.Nodes.Add(path, nodeName, imageIndex, imageIndex);
                                folder.TreeNode = currentNode;
                                // folder ends up pointing at the deepest node created, and
                                // folderpath is replaced by the tree's FullPath, which includes
                                // the file node's text. If every segment already exists, folder
                                // is left unchanged.
                                folder.FullPath = folder.folderpath = currentNode.FullPath;
                            }
                            else
                            {
                                currentNode = currentNode.Nodes.Add(path, nodeName, imageIndex, imageIndex);
                                folder.TreeNode = currentNode;
                                folder.FullPath = folder.folderpath = currentNode.FullPath;
                            }
                        }));
                    }
                    else
                    {

                        if (currentNode == null)
                        {
                            currentNode = rootNode.Nodes.Add(path, nodeName, imageIndex, imageIndex);

                            folder.TreeNode = currentNode;
                            folder.FullPath = folder.folderpath = currentNode.FullPath;
                        }
                        else
                        {

                            currentNode = currentNode.Nodes.Add(path, nodeName, imageIndex, imageIndex);
                            folder.TreeNode = currentNode;
                            folder.FullPath = folder.folderpath = currentNode.FullPath;
                        }

                    }
                }
                else
                {
                    // An existing segment is stepped into without being changed. Its key, text and
                    // image stay as they were when it was first created.
                    currentNode = nodes[0];
                }

            }
            currentNode = null;
        }
    }
}
