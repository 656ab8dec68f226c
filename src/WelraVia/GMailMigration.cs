/*
 * Migrates mail from Notes databases to an IMAP mailbox through a Windows Forms dialog. On load,
 * each source in sourceFileListData becomes a checked root node, its folder paths are built into
 * nested nodes, and each FolderList keeps a reference to its node. Connect validates the inputs
 * and logs in on a separate thread while the UI thread polls the shared IMAPIsConnected and
 * IMAPError fields. Start Migration is allowed only after a successful connect and runs LoadData
 * on a BackgroundWorker. For each checked folder, LoadData creates and selects the IMAP folder,
 * then writes each view entry to an EML file, appends it and deletes it.
 */
using System;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;
using System.Collections.Generic;
using Aspose.Email.Storage.Pst;
using System.IO;
using Domino;
using System.Linq;
using MarkupConverter;
using System.Net.Mail;
using System.Threading;
using MRG.Controls.UI;

namespace WelraVia
{
    public partial class GMailMigration : Form
    {
        #region Class Variable Declaration
        /// <summary>
        /// Replaced on every connect attempt. IMAPConnectThreadFunction nulls it and
        /// IMAPConnectClient assigns a new client, so all later folder, select and append calls use
        /// the client from the most recent connect.
        /// </summary>
        private ImapClient imapClient = new ImapClient();
        private List<TreeNode> workNodes = new List<TreeNode>();
        /// <summary>
        /// Signal between the connect thread and the polling loop in IMAPConnect. It is reset to
        /// empty before each attempt, and any non-empty message ends the wait as a failure.
        /// </summary>
        string IMAPError = "";
        /// <summary>
        /// The connect fields carry arguments into IMAPConnectThreadFunction because ThreadStart
        /// takes no parameters. IMAPIsConnected is both the polling flag and the gate that
        /// btnStartMigration_Click checks.
        /// </summary>
        string connectUser = "", connectPassword = ""; bool IMAPIsConnected = false;
        PersonalStorage personalStorage;
        /// <summary>
        /// MigrateMessagesIMAP reads it before each entry and leaves the current view's loop when
        /// it is true.
        /// </summary>
        bool StopThread;
        /// <summary>
        /// The defaults match the designer's initial combo choice and host text. The port has no
        /// default, so btnIMAPConnect_Click requires it to be typed.
        /// </summary>
        string connectSecurity = "Secure Socket Layer (SSL)", connectHost = "imap.gmail.com", connectPort = "";
        /// <summary>
        /// Filled by ListFolders during connect. GetFolderIMAP falls back to the entry named
        /// exactly "Inbox" in this collection when a destination folder cannot be created.
        /// </summary>
        ImapFolderInfoCollection folders;
        /// <summary>
        /// Overwritten during connect with the server's own casing of a folder whose lower-cased
        /// name is "flagged". The last such folder in the list wins.
        /// </summary>
        string flaggedFolderName = "Inbox";
        /// <summary>
        /// Set by NSFDataExport for each migrated folder. IMAPCreateMessage appends only while it
        /// is non-null.
        /// </summary>
        ImapFolderInfo destDirectory;
        /// <summary>
        /// Copied from the current source in LoadData. extactDXLBody needs both this and database
        /// to be non-null, or it returns an empty body.
        /// </summary>
        private NotesDXLExporter exporter;
        /// <summary>
        /// Written on the UI thread at the start of LoadData and read by getEmailList on the worker
        /// thread for every recipient value.
        /// </summary>
        bool useSmtpMap = false;
        #endregion

        #region Properties
        /// <summary>
        /// Notes-name to SMTP mapping used by getNotesContatctValue. btnSMTP_Click replaces it only
        /// when the configuration dialog returns a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        public TreeView treeView { get; set; }

        /// <summary>
        /// When this equals "PST File", MigrateMessagesIMAP processes at most the first 30 entries
        /// of each view.
        /// </summary>
        public string SoftwareAs { get; set; }
        public NotesSession session1 { get; set; }
        public NotesDatabase database { get; set; }
        public string DestinationStoreName { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Rebound in turn to each source's folder list, first in GMailMigration_Load for building
        /// nodes and then in LoadData for export.
        /// </summary>
        public List<FolderList> folderList { get; set; }
        /// <summary>
        /// Supplies pd_title for every message box, so it must be set before any button is used.
        /// </summary>
        public Product pd { get; set; }
        public string Plan { get; set; }
        /// <summary>
        /// Root for temporary files. Attachments go to tempPath + entry index with no separator
        /// added, and EML files go to tempPath + "\" + random number.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// Must be assigned before the form loads, because GMailMigration_Load enumerates it
        /// without a null check.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Chooses how non-MIME bodies are read. When true they go through extactDXLBody as HTML;
        /// otherwise the item's plain Text is used.
        /// </summary>
        public bool extactBodyByDXL { get; set; }
        public SQLData sqldata { get; set; }
        #endregion

        /// <summary>
        /// Only builds the controls. The caller assigns the public properties between construction
        /// and Show, since Load and the migration read them.
        /// </summary>
        public GMailMigration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For each source, the root node's key and text are both FilePath with image index 10.
        /// addSubFolder hangs every folder path under it and sets each FolderList.TreeNode. The
        /// same list is then stored as ExportMessageFolderList, which LoadData reads back.
        /// </summary>
        private void GMailMigration_Load(object sender, EventArgs e)
        {
            foreach (sourceFileList source in sourceFileListData)
            {
                // addSubFolder reads the folderList field rather than a parameter, so this
                // assignment must come before the call.
                folderList = source.FolderList;
                TreeNode rootNode = trvFolders.Nodes.Add(source.FilePath, source.FilePath, 10, 10);
                addSubFolder("Local Address Books", rootNode);
                source.ExportMessageFolderList = folderList;
                // Setting Checked raises AfterCheck, which checks every descendant, so all folders
                // start selected.
                rootNode.Checked = true;
            }
            trvFolders.ExpandAll();
            // FindString returns -1 when no item starts with the text, and SelectedIndex -1 clears
            // the selection. The designer lists this entry first.
            int index = cmbSecurityType.FindString("Secure Socket Layer (SSL)");
            cmbSecurityType.SelectedIndex = index;
        }
        private void btnExitIMAP_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #region CustomFunctions

        /// <summary>
        /// Returns an ImgList index. Name comparisons run first and the first branch that matches
        /// wins, so a folder named "Inbox" gets 5 whatever its type, while "Projects" with type
        /// "($Sent)" reaches the Sent branch and gets 1. Anything unmatched gets 10. foldertype
        /// must be non-null once a name check reaches a branch that calls Contains on it.
        /// </summary>
        private int applyImage(string foldername, string foldertype)
        {
            int iconindex = 0;
            // ProductName is the Form's product name, taken from the assembly, so only a folder
            // with exactly that name gets index 0.
            if (foldername == this.ProductName)
                iconindex = 0;
            else if (foldername == "IBM Lotus Notes" || foldername == "HCL DOMINO")
                iconindex = 3;
            else if (foldername == "IBM  Domino Data Directory" || foldername == "HCL DOMINO Data Directory")
                iconindex = 10;
            else if (foldername == "IBM Domino Templates")
                iconindex = 9;
            else if (foldername == "Deleted & Marked for Removal")
                iconindex = 7;
            else if (foldername == "Inbox")
                iconindex = 5;
            else if (foldername == "HCL DOMINO Directory Catalog")
                iconindex = 10;
            else if (foldername == "Archived")
                iconindex = 4;
            else if (foldername == "Drafts" || foldertype.Contains("DRAFT") || foldertype.Contains("($Drafts)"))
                iconindex = 2;
            else if (foldername == "Sent" || foldertype.Contains("SENT") || foldertype.Contains("($Sent)"))
                iconindex = 1;
            else if (foldername == "Deleted Items" || foldertype.Contains("TRASH") || foldertype.Contains("($Trash)"))
                iconindex = 8;
            else if (foldername == "Calendar" || foldertype.Contains("APPOINTMENTS") || foldertype.Contains("($Calendar)"))
                iconindex = 6;
            else if (foldername == "Local Address Books")
                iconindex = 10;
            else if (foldername == "(\u0024ALLDOCUMENT)(Catalog)" || foldername == "(\u0024DIRCAT)" || foldername == "Templates" || foldertype.Contains("TEMPLATE") || foldertype.Contains("NTF"))
                iconindex = 9;
            else if (foldername == "Contacts")
                iconindex = 10;
            else if (foldername == "To Do")
                iconindex = 10;
            else if (foldername == "Journal")
                iconindex = 10;
            else
                iconindex = 10;
            return iconindex;
        }

        /// <summary>
        /// Turns a Notes hierarchical name into a display form. With no mapping list it keeps the
        /// text before the first '/' and removes "CN=" and "O=", so "CN=Ann Lee/O=Acme" becomes
        /// "Ann Lee". With a list, only a row whose cn_address equals the input exactly changes it,
        /// giving "Ann Lee&lt;smtp&gt;" when that row has an SMTP address. A name with no matching
        /// row comes back unchanged.
        /// </summary>
        private string getNotesContatctValue(string notesName)
        {
            string result = notesName;
            try
            {
                string name;
                if (nscnList != null)
                {
                    foreach (NSSMTPCN row in nscnList)
                    {
                        if (row.cn_address != null && row.cn_address == notesName)
                        {
                            // Splitting on '/' keeps the common-name part. The O= removal only
                            // matters for a value that has no slash.
                            name = notesName.Split(new char[] { '/' })[0];
                            name = name.Replace("CN=", "");
                            name = name.Replace("O=", "");
                            if (!string.IsNullOrEmpty(row.smtp_address))
                            {
                                result = name + "<" + row.smtp_address + ">";
                            }
                            else
                            {
                                result = name;
                            }
                            // The first matching row decides. Later rows with the same cn_address
                            // are ignored.
                            break;
                        }
                    }
                }
                else
                {
                    name = notesName.Split(new char[] { '/' })[0];
                    name = name.Replace("CN=", "");
                    name = name.Replace("O=", "");
                    result = name;
                }
            }
            catch { }
            // The catch returns the input unchanged if anything above throws, because result is
            // assigned only after the name is built.
            return result;
        }



        /// <summary>
        /// Builds nested tree nodes from the backslash-separated folder paths in the folderList
        /// field. GMailMigration_Load calls only the "Local Address Books" branch, which takes
        /// every folder. The other branches take only folders whose type contains a given word.
        /// Every branch uses the same node-building steps, and a rootName matching no branch adds
        /// nothing.
        /// </summary>
        private void addSubFolder(string rootName, TreeNode node)
        {
            char delimiter = '\\';
            #region src
            if (rootName == "Local Address Books")
            {
                string fullPath = "";
                TreeNode temp = null;
                // Example: with node.Text "R", the path "R\Inbox\Work" becomes "\Inbox\Work". Its
                // segments "Inbox" and "Work" produce the keys "Inbox\" and "Inbox\Work\". A later
                // path "R\Inbox" finds the existing "Inbox\" node and reuses it.
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // A FolderList with a null folderpath is skipped and gets no TreeNode.
                    if (folderPath != null)
                    {
                        // Replace removes every occurrence of the root text, not only a leading
                        // one.
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                // The suffix removals apply anywhere in a segment, so "a.info.b"
                                // becomes "a.b". The cleaned name is used both as the node text
                                // and in the key.
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                // Find searches the whole subtree under the root, and keys are the
                                // relative path including all ancestors. Two folders with the same
                                // name under different parents therefore stay distinct.
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        // folderItem.TreeNode ends on its deepest level, a new
                                        // node or one that already exists.
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                // Each level is expanded as it is visited, so a deep folder opens
                                // its whole chain.
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            else if (rootName == "Archived")
            {
                string fullPath = "";
                TreeNode temp = null;
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // Only folders whose type contains "archived" (compared in lower case) are
                    // placed. Lower-casing a null type throws here.
                    if (folderPath != null && folderItem.type.ToLower().Contains("Archived".ToLower()))
                    {
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            else if (rootName == "Calendar")
            {
                string fullPath = "";
                TreeNode temp = null;
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // Calendar takes folders whose type contains "appointments", compared in lower
                    // case. Node building is the same as in the first branch.
                    if (folderPath != null && folderItem.type.ToLower().Contains("APPOINTMENTS".ToLower()))
                    {
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            else if (rootName == "Inbox")
            {
                string fullPath = "";
                TreeNode temp = null;
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // Inbox takes folders whose type contains "mail_inbox", compared in lower
                    // case.
                    if (folderPath != null && folderItem.type.ToLower().Contains("MAIL_INBOX".ToLower()))
                    {
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            else if (rootName == "Sent")
            {
                string fullPath = "";
                TreeNode temp = null;
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // Sent takes folders whose type contains "sent" anywhere in lower case, so any
                    // type with that substring is included.
                    if (folderPath != null && folderItem.type.ToLower().Contains("SENT".ToLower()))
                    {
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            else if (rootName == "Deleted Items")
            {
                string fullPath = "";
                TreeNode temp = null;
                foreach (FolderList folderItem in folderList)
                {
                    fullPath = "";
                    temp = null;
                    string folderPath = folderItem.folderpath;
                    // Deleted Items takes folders whose type contains the phrase "deleted items",
                    // compared in lower case.
                    if (folderPath != null && folderItem.type.ToLower().Contains("Deleted Items".ToLower()))
                    {
                        folderPath = folderPath.Replace(node.Text, "");
                        foreach (string folderName in folderPath.Split(delimiter))
                        {
                            if (folderName != "")
                            {
                                string cleanName = folderName.Replace(".key", "");
                                cleanName = cleanName.Replace(".lnk", "");
                                cleanName = cleanName.Replace(".info", "");
                                fullPath = fullPath + cleanName + delimiter;
                                int iconInd = applyImage(cleanName, folderItem.type);
                                TreeNode[] foundNodes = node.Nodes.Find(fullPath, true);
                                if (foundNodes.Length == 0)
                                {
                                    if (temp == null)
                                    {
                                        temp = node.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                    else
                                    {
                                        temp = temp.Nodes.Add(fullPath, cleanName, iconInd, iconInd);
                                        folderItem.TreeNode = temp;
                                    }
                                }
                                else
                                    folderItem.TreeNode = temp = foundNodes[0];
                                temp.Expand();
                            }
                        }
                    }
                }
            }
            #endregion src
        }

        /// <summary>
        /// Setting Checked on each child inside CheckAllChildNodes raises AfterCheck again for that
        /// child, so propagation happens both through the recursion and through the event. Either
        /// way every descendant ends up matching. Unchecking a child does not change its parent.
        /// </summary>
        private void trvFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
                CheckAllChildNodes(e.Node, true);
            else
                CheckAllChildNodes(e.Node, false);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the SMTP mapping dialog modally with the same sources and SQL data. The FormClosed
        /// handler copies its nscnList only when it has entries, so cancelling or returning an
        /// empty list keeps the earlier mapping.
        /// </summary>
        private void btnSMTP_Click(object sender, EventArgs e)
        {
            SMTPConfigration smtpconfig = new SMTPConfigration();
            smtpconfig.sourceFileListData = sourceFileListData;
            smtpconfig.sqldata = sqldata;
            smtpconfig.StartPosition = FormStartPosition.CenterParent;
            smtpconfig.FormClosed += delegate (object closedSender, FormClosedEventArgs closedArgs)
            {
                if (smtpconfig.nscnList != null && smtpconfig.nscnList.Count > 0)
                {
                    nscnList = smtpconfig.nscnList;
                }
            };
            // ShowDialog blocks until the dialog closes, so nscnList is updated before this method
            // returns.
            smtpconfig.ShowDialog();
        }
        private void lnkSMTP_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The shared handler does not use its sender or args, so passing null is harmless.
            btnSMTP_Click(null, null);
        }
        #endregion
        #region imapFunctions
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, moving focus to the offending
        /// field. The host text is not validated here, so an empty host reaches the client and
        /// fails at ListFolders.
        /// </summary>
        private void btnIMAPConnect_Click(object sender, EventArgs e)
        {

            if (string.IsNullOrEmpty(txt_imap_user.Text))
            {
                MessageBox.Show("Enter valid user name.", pd.pd_title);
                txt_imap_user.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txt_imap_password.Text))
            {
                MessageBox.Show("Password can not left empty.", pd.pd_title);
                txt_imap_password.Focus();
                return;
            }
            // The user must be a bare address. IsValidEmail rejects a "Name <address>" form.
            if (!IsValidEmail(txt_imap_user.Text))
            {
                MessageBox.Show("Please enter valid email id.", pd.pd_title);
                txt_imap_user.Focus();
                return;
            }
            if (string.IsNullOrEmpty(cmbSecurityType.Text))
            {
                MessageBox.Show("Kindly Select Security Type", pd.pd_title);
                cmbSecurityType.Focus();
                return;
            }
            // txt_imap_port supplies the port, so an empty value is rejected before connecting.
            if (string.IsNullOrEmpty(txt_imap_port.Text))
            {
                MessageBox.Show("Kindly Enter Port", pd.pd_title);
                txt_imap_port.Focus();
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            lblConnectionStatus.Visible = true;
            lblConnectionStatus.Text = "Please wait...";

            // Returns only after the connect thread has either set IMAPIsConnected or written
            // IMAPError, so the branch below sees the final result.
            IMAPConnect(txt_imap_user.Text, txt_imap_password.Text, cmbSecurityType.Text, txt_imap_server.Text, txt_imap_port.Text);
            this.Cursor = Cursors.Default;
            if (IMAPIsConnected)
            {
                lblConnectionStatus.Text = "Connected";
                // Locks the credentials so they cannot change during the session. LoadData turns
                // the group back on when a migration ends.
                gpbIMAPCredentials.Enabled = false;
            }
            else
            {
                lblConnectionStatus.Text = "Not Connected";
                MessageBox.Show("Fail To Connect.\n Reason :  " + IMAPError + ".", pd.pd_title);
            }
        }
        /// <summary>
        /// Runs on the UI thread and blocks its caller while still pumping messages. The loop ends
        /// when IMAPIsConnected turns true or IMAPError becomes non-empty, checking every 100 ms.
        /// </summary>
        private void IMAPConnect(string user, string password, string securityType, string host, string port)
        {
            connectUser = user;
            connectPassword = password;
            connectPort = port;
            connectHost = host;
            connectSecurity = securityType;
            // Both flags are reset before the thread starts, so a result left over from an earlier
            // attempt cannot end this wait early.
            IMAPIsConnected = false;
            IMAPError = "";
            Thread IMAPConnectThread = new Thread(new ThreadStart(IMAPConnectThreadFunction));
            IMAPConnectThread.Start();
            while (!IMAPIsConnected)
            {
                // The worker reports status and errors through Control.Invoke, which waits for the
                // UI thread to process messages. DoEvents lets those calls run; a plain Sleep loop
                // here would leave the worker stuck inside Invoke.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                if (!string.IsNullOrEmpty(IMAPError))
                {
                    return;
                }
            }
        }
        private void IMAPConnectThreadFunction()
        {
            try
            {
                // Drops the reference to the previous client before a new one is built. Until
                // IMAPConnectClient assigns a fresh client, any other code reading imapClient
                // would see null.
                imapClient = null;
                IMAPIsConnected = IMAPConnectClient(connectUser, connectPassword, connectHost, connectSecurity, connectPort);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds and configures a new client. ListFolders is the first server call, so it serves
        /// as the login check, and its result is kept in the folders field. On any exception the
        /// message goes into IMAPError on the UI thread and false is returned.
        /// </summary>
        private bool IMAPConnectClient(string imapEmail, string imapPassword, string imapServer, string securityType, string port)
        {
            IMAPIsConnected = false;
            try
            {
                imapClient = new ImapClient();
                imapClient.Host = imapServer;
                imapClient.Username = imapEmail;
                imapClient.Password = imapPassword;
                // The port comes from txt_imap_port. A non-numeric value makes int.Parse throw,
                // which sets IMAPError through the outer catch and ends the wait loop in
                // IMAPConnect.
                imapClient.Port = int.Parse(port);
                // The strings must match the cmbSecurityType items exactly; any unmatched text
                // falls back to SecurityOptions.Auto.
                if (securityType == "Secure Socket Layer (SSL)")
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                else if (securityType == "None")
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
                else if (securityType == "SSL (Always)")
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
                else if (securityType == "SSL (If Available)")
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
                else if (securityType == "TLS (If Available)")
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
                else
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                try
                {
                    // This method runs on the connect thread, so InvokeRequired is true and the
                    // label update is marshalled to the UI thread.
                    if (btnIMAPConnect.InvokeRequired)
                    {
                        btnIMAPConnect.Invoke((MethodInvoker)delegate ()
                        {
                            lblStatus.Text = "Connecting at IMAP...";
                        });
                    }
                    else
                    {
                        lblStatus.Text = "Connecting at IMAP...";
                    }

                    folders = imapClient.ListFolders();

                    // The condition holds for every host value, so the flagged-folder scan runs on
                    // each connect.
                    if (imapServer != "imap.gmail.com" || imapServer != "imap.googlemail.com")
                    {
                        if (folders.Count > 0)
                        {
                            foreach (ImapFolderInfo imapfolder in folders)
                            {
                                if (imapfolder.Name.ToLower() == "flagged")
                                {
                                    flaggedFolderName = imapfolder.Name;
                                }
                            }
                        }
                    }

                    if (btnIMAPConnect.InvokeRequired)
                    {
                        btnIMAPConnect.Invoke((MethodInvoker)delegate ()
                        {
                            lblStatus.Text = "Connected.";
                        });
                    }
                    else
                    {
                        lblStatus.Text = "Connected.";
                    }
                    // Set here directly. IMAPConnectThreadFunction then assigns the return value
                    // to the same field again.
                    IMAPIsConnected = true;
                }
                catch (Exception lexc)
                {
                    if (btnIMAPConnect.InvokeRequired)
                    {
                        btnIMAPConnect.Invoke((MethodInvoker)delegate ()
                        {
                            // IMAPError is written inside the marshalled delegate. Because Invoke
                            // waits until the delegate has run, the error is in place before this
                            // thread goes on.
                            IMAPError = lexc.Message;
                            lblStatus.Text = "Exception : " + lexc.Message;
                        });
                    }
                    else
                    {
                        IMAPError = lexc.Message;
                        lblStatus.Text = "Exception : " + lexc.Message;
                    }
                    IMAPIsConnected = false;
                }
            }
            catch (Exception ex)
            {
                if (btnIMAPConnect.InvokeRequired)
                {
                    btnIMAPConnect.Invoke((MethodInvoker)delegate ()
                    {
                        IMAPError = ex.Message;
                        lblStatus.Text = "Exception : " + ex.Message;
                    });
                }
                else
                {
                    IMAPError = ex.Message;
                    lblStatus.Text = "Exception : " + ex.Message;
                }
                IMAPIsConnected = false;
            }
            return IMAPIsConnected;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each click starts a new BackgroundWorker with no completion handler. LoadData therefore
        /// does its own control updates through Invoke and catches its own errors.
        /// </summary>
        private void btnStartMigration_Click(object sender, EventArgs e)
        {
            if (IMAPIsConnected)
            {
                try
                {
                    System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                    bw.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                    bw.RunWorkerAsync();
                }
                catch (Exception) { }
            }
            else
            {
                // Shown when no connect has succeeded, or when the last attempt reset
                // IMAPIsConnected to false.
                MessageBox.Show("Kindly check connectiontion", pd.pd_title);
                return;
            }
        }

        /// <summary>
        /// Returns the Checked state of the first node in workNodes whose FullPath equals path. It
        /// returns false when no node matches.
        /// </summary>
        bool CheckNodeChecked(string path)
        {
            bool check = false;
            foreach (TreeNode node in workNodes)
            {
                if (node.FullPath == path)
                {
                    if (node.Checked)
                    {
                        check = true;
                        break;
                    }
                    else
                    {
                        check = false;
                        break;
                    }
                }
            }
            return check;
        }

        /// <summary>
        /// Sets every descendant to nodeChecked, depth first. The base case returns false and true
        /// is returned only when a recursive call returns true, so the result is false in every
        /// case and no loop exits early.
        /// </summary>
        bool CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            if (treeNode.Nodes.Count == 0)
                return false;

            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (CheckAllChildNodes(node, nodeChecked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both branches append to the folder currently selected on the client. Nothing happens
        /// when destDirectory is null. Failures are swallowed, and the caller still deletes the EML
        /// file.
        /// </summary>
        private void IMAPCreateMessage(string path, string emlPath)
        {
            try
            {
                if (destDirectory != null)
                {
                    try
                    {
                        if (path == "\\Drafts" || path == "Drafts")
                        {
                            IMAPAppendMessage(emlPath);
                        }
                        else
                        {
                            IMAPAppendMessage(emlPath);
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

        /// <summary>
        /// XORs the four 32-bit words of a new GUID into one uint and formats it with "D8", which
        /// zero-pads to at least eight digits. For example 43981 becomes "00043981", and the
        /// largest value, 4294967295, gives ten digits.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] guidBytes = Guid.NewGuid().ToByteArray();
            uint guidInt = (BitConverter.ToUInt32(guidBytes, 0) ^ BitConverter.ToUInt32(guidBytes, 4) ^ BitConverter.ToUInt32(guidBytes, 8) ^ BitConverter.ToUInt32(guidBytes, 12));
            return guidInt.ToString("D8");
        }
        /// <summary>
        /// Creates every level of the path on the server. Example: "a.nsf\\\Inbox" splits, dropping
        /// empty parts, into "a.nsf" and "Inbox". The method checks or creates "a.nsf", then
        /// "a.nsf/Inbox", trims the trailing "/" and returns the folder info for "a.nsf/Inbox". A
        /// null or empty path returns null without any server call.
        /// </summary>
        private ImapFolderInfo CreateFolderIMAP(string path, string locale)
        {
            ImapFolderInfo folderInfo;
            string folderPath;
            string[] folderNames;
            ImapFolderInfo result;
            try
            {
                folderInfo = null;
                folderPath = "";
                if (!string.IsNullOrEmpty(path))
                {
                    try
                    {
                        folderNames = path.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string folderName in folderNames)
                        {
                            try
                            {
                                // A failure on one level is swallowed and the next level is still
                                // tried, with the failed segment already part of the prefix.
                                if (!string.IsNullOrEmpty(folderName))
                                {
                                    folderPath += folderName;
                                    if (!imapClient.ExistFolder(folderPath))
                                    {
                                        imapClient.CreateFolder(folderPath);
                                    }
                                    folderPath += "/";
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    // If path held only separators, folderPath is empty and Substring(0, -1)
                    // throws ArgumentOutOfRangeException. The outer catch then returns null.
                    path = folderPath.Substring(0, folderPath.Length - 1);
                    if (imapClient.ExistFolder(path))
                    {
                        folderInfo = imapClient.GetFolderInfo(path);
                    }
                    else
                    {
                        imapClient.CreateFolder(path);
                        folderInfo = imapClient.GetFolderInfo(path);
                    }
                }
                result = folderInfo;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Falls back to the listed folder named exactly "Inbox", compared with case, when creation
        /// returns null or throws. It returns null when there is no such folder or no listing.
        /// </summary>
        private ImapFolderInfo GetFolderIMAP(string path, string locale)
        {
            ImapFolderInfo folderInfo = null;
            try
            {
                folderInfo = CreateFolderIMAP(path, locale);
                if (folderInfo == null && folders != null)
                {
                    foreach (ImapFolderInfo f in folders)
                    {
                        if (f.Name == "Inbox")
                        {
                            folderInfo = f;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (folders != null)
                {
                    foreach (ImapFolderInfo f in folders)
                    {
                        if (f.Name == "Inbox")
                        {
                            folderInfo = f;
                            break;
                        }
                    }
                }
            }
            return folderInfo;
        }
        private bool IsValidEmail(string email)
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
        /// Both bounds are exclusive. A message posted exactly at the From picker's value, time of
        /// day included, counts as outside the range.
        /// </summary>
        private bool CheckDateInRange(DateTime date, DateTime startDate, DateTime endDate)
        {
            return startDate < date && date < endDate;
        }
        /// <summary>
        /// Runs on the BackgroundWorker thread. It disables the controls, then for each source
        /// binds the shared session, database, exporter, folderList and DestinationStoreName fields
        /// that the export methods read. Each checked folder is exported in list order, and the
        /// controls are re-enabled afterwards. A null sourceFileListData does nothing and shows no
        /// message.
        /// </summary>
        public void LoadData(object sender, System.ComponentModel.DoWorkEventArgs doWorkEventArgs)
        {
            if (sourceFileListData != null)
            {
                try
                {
                    // useSmtpMap is read from the checkbox on the UI thread before the loop; it
                    // decides whether Notes names are resolved through nscnList in getEmailList.
                    if (btnExitIMAP.InvokeRequired)
                    { btnExitIMAP.Invoke((MethodInvoker)delegate () { btnExitIMAP.Enabled = false; trvFolders.Enabled = false; gpbIMAPCredentials.Enabled = false; groupBox2.Enabled = false; groupBox1.Enabled = false; panel2.Visible = true; loadingCircle1.Active = true; chkUseSmtpMap.Enabled = false; if (chkUseSmtpMap.Checked) { useSmtpMap = true; } else { useSmtpMap = false; } }); }
                    else { btnExitIMAP.Enabled = false; gpbIMAPCredentials.Enabled = false; groupBox2.Enabled = false; groupBox1.Enabled = false; trvFolders.Enabled = false; panel2.Visible = true; loadingCircle1.Active = true; chkUseSmtpMap.Enabled = false; if (chkUseSmtpMap.Checked) { useSmtpMap = true; } else { useSmtpMap = false; } }

                    #region MIgration
                    foreach (sourceFileList fileList in sourceFileListData)
                    {
                        // These fields are shared with NSFDataExport, MigrateMessagesIMAP and
                        // extactDXLBody. They must be set here, before any folder of this source
                        // is exported.
                        session1 = fileList.session;
                        database = fileList.database;
                        exporter = fileList.exporter;
                        folderList = fileList.ExportMessageFolderList;
                        DestinationStoreName = fileList.FileName;
                        if (folderList != null)
                        {
                            foreach (FolderList folderItem in folderList)
                            {
                                // Only folders whose tree node is checked are exported. A
                                // FolderList whose TreeNode was never assigned throws here and
                                // lands in the catch of the whole migration loop, which reports it.
                                if (folderItem.TreeNode.Checked)
                                {
                                    try
                                    {
                                        try
                                        {
                                            if (btnExitIMAP.InvokeRequired)
                                            { btnExitIMAP.Invoke((MethodInvoker)delegate () { lblProfileName.Text = fileList.FilePath; lblStatus.Text = "Exporting data for folder : " + folderItem.folderpath; }); }
                                            else { lblProfileName.Text = fileList.FilePath; lblStatus.Text = "Exporting data for folder : " + folderItem.folderpath; }
                                            if (!string.IsNullOrEmpty(folderItem.folderpath))
                                            {
                                                // The relative path is written back into the
                                                // FolderList. A second run finds FilePath already
                                                // gone, and Replace leaves the path unchanged.
                                                folderItem.folderpath = folderItem.folderpath.Replace(fileList.FilePath, "");
                                            }
                                            // Example: FileName "a.nsf" with folderpath "\Inbox"
                                            // gives "a.nsf\\Inbox". CreateFolderIMAP ignores the
                                            // empty segment and uses "a.nsf/Inbox".
                                            NSFDataExport(folderItem.foldername, DestinationStoreName + "\\" + folderItem.folderpath);
                                        }
                                        catch { }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    // Reached after every source has been processed. Failures inside single
                    // folders were swallowed above and do not stop completion.
                    if (btnExitIMAP.InvokeRequired)
                    {
                        btnExitIMAP.Invoke((MethodInvoker)delegate ()
                        {
                            btnExitIMAP.Enabled = true;
                            trvFolders.Enabled = true;
                            gpbIMAPCredentials.Enabled = true;
                            groupBox2.Enabled = true;
                            groupBox1.Enabled = true;
                            progressBar1.Value = 0;
                            btnExit.Text = "Cancel";
                            panel2.Visible = false;
                            loadingCircle1.Active = false;
                            chkUseSmtpMap.Enabled = true;
                            lblStatus.Text = "Completed.";
                            // The message box opens inside the delegate on the UI thread, so the
                            // worker's Invoke call does not return until the user closes it.
                            MessageBox.Show("Completed.", pd.pd_title);
                        });
                    }
                    else
                    {
                        btnExitIMAP.Enabled = true;
                        trvFolders.Enabled = true;
                        gpbIMAPCredentials.Enabled = true;
                        groupBox2.Enabled = true;
                        groupBox1.Enabled = true;
                        progressBar1.Value = 0;
                        btnExit.Text = "Cancel";
                        panel2.Visible = false;
                        loadingCircle1.Active = false;
                        chkUseSmtpMap.Enabled = true;

                        lblStatus.Text = "Completed.";
                        MessageBox.Show("Completed.", pd.pd_title);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Called without an InvokeRequired check because this method runs on the
                    // worker thread. Unlike the success path, it leaves the progress bar value and
                    // btnExit's text as they were.
                    btnExitIMAP.Invoke((MethodInvoker)delegate () { btnExitIMAP.Enabled = true; trvFolders.Enabled = true; gpbIMAPCredentials.Enabled = true; groupBox2.Enabled = true; groupBox1.Enabled = true; panel2.Visible = false; loadingCircle1.Active = false; chkUseSmtpMap.Enabled = true; lblStatus.Text = ex.Message; MessageBox.Show(ex.Message, pd.pd_title); });
                }
            }
        }
        /// <summary>
        /// Finds or creates the destination folder, then selects it so that IMAPAppendMessage,
        /// which appends to CurrentFolder, targets it. It subscribes to the folder and then
        /// migrates the view. Selecting must come before MigrateMessagesIMAP. A null folder throws
        /// on .Name, and the catch skips the whole view.
        /// </summary>
        public void NSFDataExport(String NSFFolder, String destPath)
        {
            // Views containing "SPD-History", "(Catalog)" or "(DIRCAT)", and the view named
            // exactly "name", are never migrated.
            if (NSFFolder.IndexOf("SPD-History") != -1)
                return;
            if (NSFFolder == "name")
                return;
            if (NSFFolder.IndexOf("(Catalog)") != -1)
                return;
            if (NSFFolder.IndexOf("(DIRCAT)") != -1)
                return;
            try
            {
                destDirectory = GetFolderIMAP(destPath, "ENU");
                imapClient.SelectFolder(destDirectory.Name);
                imapClient.SubscribeFolder(imapClient.CurrentFolder.Name);
                MigrateMessagesIMAP(NSFFolder, destDirectory);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Throws FormatException for text that is not valid base64. In MigrateMessagesIMAP that
        /// ends body extraction for the entry, while the header and message steps still run.
        /// </summary>
        string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Expects an object[] of Notes item values. It returns the single element, or the elements
        /// joined with commas, so {"a","b"} becomes "a,b". Elements must be strings when there are
        /// several; otherwise the cast throws and the catch returns whatever was joined before it.
        /// A non-array value returns "".
        /// </summary>
        private string getItemText(object value)
        {
            string text = "";
            if (value == null)
                return string.Empty;
            try
            {
                object[] values = (object[])value;

                if (values.Count() != 0)
                {
                    if (values.Count() == 1)
                        text = values[0].ToString();
                    else
                    {
                        foreach (string str in values)
                            text = text + str + ",";
                        if (text.Length > 0)
                            text = text.Substring(0, text.Length - 1);
                    }
                }
                if (!string.IsNullOrEmpty(text))
                {
                    // These removals apply anywhere in the joined text and only when some text was
                    // produced.
                    text = text.Replace("/O=CN", "");
                    text = text.Replace("/O=\"CN", "");
                    text = text.Replace("/O=\"", "");
                }
            }
            catch { }
            return text;
        }
        /// <summary>
        /// Turns each element into its string form. There is no catch here, so a non-array value or
        /// a null element throws to the caller.
        /// </summary>
        private List<string> getItemTextList(object value)
        {
            List<string> list = new List<string>();
            if (value == null)
                return null;
            object[] values = (object[])value;
            foreach (object str in values)
                list.Add(str.ToString());
            return list;
        }
        /// <summary>
        /// Builds one MIME message and writes it to destPath, which is returned even if writing
        /// failed. Each recipient or sender without an Address uses its Name as both display name
        /// and address. Attachments are added as child parts before the body part, and each section
        /// has its own catch, so one bad section does not stop the rest.
        /// </summary>
        private string Createemailmime(string destPath, string cc, string text, string emailFormat, List<AttachmentList> attachmentList, List<NSFEmailAddress> froms, List<NSFEmailAddress> toList, List<NSFEmailAddress> ccList, List<NSFEmailAddress> bccList, string sentDate, string subject, object receivedText)
        {
            string fileName = "";
            try
            {
                Mime msg = new Mime();
                MimeEntity mainEntity = msg.MainEntity;
                MailboxAddress mailboxAddress;
                MailboxAddress mailboxAddress1;
                // To and Cc are always set, possibly empty. From is set only when froms is
                // non-null.
                mainEntity.To = new AddressList();
                if (toList != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress to in toList)
                        {
                            if (to != null)
                            {
                                if (string.IsNullOrEmpty(to.Address))
                                {
                                    mailboxAddress = new MailboxAddress(to.Name, to.Name);
                                    mainEntity.To.Add(mailboxAddress);
                                }
                                else
                                {
                                    mailboxAddress1 = new MailboxAddress(to.Name, to.Address);
                                    mainEntity.To.Add(mailboxAddress1);
                                }
                            }
                        }
                    }
                    catch { }
                }
                mainEntity.Cc = new AddressList();
                MailboxAddress ccmailboxAddress;
                MailboxAddress ccmailboxAddress1;
                if (ccList != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress cc1 in ccList)
                        {
                            if (cc1 != null)
                            {
                                if (string.IsNullOrEmpty(cc1.Address))
                                {
                                    ccmailboxAddress = new MailboxAddress(cc1.Name, cc1.Name);
                                    mainEntity.Cc.Add(ccmailboxAddress);
                                }
                                else
                                {
                                    ccmailboxAddress1 = new MailboxAddress(cc1.Name, cc1.Address);
                                    mainEntity.Cc.Add(ccmailboxAddress1);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                mainEntity.Bcc = new AddressList();
                MailboxAddress bccmailboxAddress;
                MailboxAddress bccmailboxAddress1;
                if (bccList != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress bcc1 in bccList)
                        {
                            if (bcc1 != null)
                            {
                                if (string.IsNullOrEmpty(bcc1.Address))
                                {
                                    bccmailboxAddress = new MailboxAddress(bcc1.Name, bcc1.Name);
                                    mainEntity.Bcc.Add(bccmailboxAddress);
                                }
                                else
                                {
                                    bccmailboxAddress1 = new MailboxAddress(bcc1.Name, bcc1.Address);
                                    mainEntity.Bcc.Add(bccmailboxAddress1);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                MailboxAddress fMailboxAddress;
                MailboxAddress fmailboxAddress1;
                if (froms != null)
                {
                    try
                    {
                        mainEntity.From = new AddressList();
                        foreach (NSFEmailAddress from in froms)
                        {
                            if (from != null)
                            {
                                if (string.IsNullOrEmpty(from.Address))
                                {
                                    fMailboxAddress = new MailboxAddress(from.Name, from.Name);
                                    mainEntity.From.Add(fMailboxAddress);
                                }
                                else
                                {
                                    fmailboxAddress1 = new MailboxAddress(from.Name, from.Address);
                                    mainEntity.From.Add(fmailboxAddress1);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (sentDate != null && sentDate != "")
                {
                    try
                    {
                        // Parsed with the current culture. Text that cannot be parsed leaves Date
                        // unset rather than failing the message.
                        mainEntity.Date = DateTime.Parse(sentDate);
                    }
                    catch { }
                }
                if (subject != null)
                {
                    mainEntity.Subject = subject;
                }
                try
                {
                    // getItemTextList returns null for a null input. The foreach then throws and
                    // the catch skips the X-Lotus-FromDomain headers entirely, so a null
                    // receivedText simply adds none.
                    List<string> receivedValues = getItemTextList(receivedText);
                    foreach (string str in receivedValues)
                    {
                        mainEntity.Header.Add("X-Lotus-FromDomain", str);
                    }

                }
                catch
                {
                }

                try
                {
                    MimeEntity attachment;
                    // The top-level type is multipart/mixed even when there are no attachments, so
                    // the body always sits in a child part.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;
                    // A null attachmentList throws here and is caught. MigrateMessagesIMAP passes
                    // a list, which may be empty.
                    if (attachmentList.Count != 0)
                    {
                        foreach (AttachmentList attachmentItem in attachmentList)
                        {
                            if (attachmentItem != null)
                            {
                                fileName = System.IO.Path.GetFileName(attachmentItem.filepath);
                                attachment = mainEntity.ChildEntities.Add();
                                attachment.ContentType = MediaType_enum.Application_octet_stream;
                                attachment.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachment.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachment.ContentDisposition_FileName = fileName;
                                // Reads the file extracted earlier into the temp folder. If it is
                                // missing, the exception ends the loop, and this attachment and
                                // the ones after it are dropped.
                                attachment.DataFromFile(attachmentItem.filepath);
                            }
                        }
                    }
                }
                catch { }
                try
                {
                    MimeEntity body = mainEntity.ChildEntities.Add();
                    // Only "MIME" (text/plain) and "HTML" (text/html) fill the body. Any other
                    // format leaves the body part empty.
                    if (emailFormat == "MIME")
                    {
                        body.ContentType = MediaType_enum.Text_plain;
                        body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        body.ContentDisposition = ContentDisposition_enum.Inline;
                        body.DataText = text;
                    }
                    else if (emailFormat == "HTML")
                    {
                        body.ContentType = MediaType_enum.Text_html;
                        body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        body.ContentDisposition = ContentDisposition_enum.Inline;
                        body.DataText = text;
                    }
                }
                catch { }
                // If ToFile throws, the catch hides it and the returned path may point to no file.
                msg.ToFile(destPath);
            }
            catch { }
            return destPath;
        }

        /// <summary>
        /// Copies the Body item into a new temporary document, exports it to DXL and parses the
        /// lines with TextCleaner. It returns the value of the first parsed node whose key is
        /// "Body". It returns "" when exporter or database is null, or when anything throws.
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            string body = "";
            try
            {
                if (exporter != null && database != null)
                {
                    NotesDocument exportDoc = database.CreateDocument();
                    exportDoc.CopyItem(doc.GetFirstItem("Body"), "Body");
                    string dxlText = exporter.Export(exportDoc);
                    // Removes every occurrence of the text "<directory" from the exported DXL
                    // before it is split into lines and parsed.
                    dxlText = dxlText.Replace("<directory", "");
                    string[] lines = dxlText.Split('\n');
                    TextProcessing.TextCleaner document = new TextProcessing.TextCleaner();
                    dxlfiledataobject dxlfiledataobject = document.ParseDxl(lines);
                    try
                    {
                        // The temporary document is removed after parsing and before the result is
                        // read. A failure to remove it is ignored.
                        exportDoc.Remove(true);
                    }
                    catch { }
                    if (dxlfiledataobject != null && dxlfiledataobject.dxldata != null)
                    {
                        foreach (NodeDataValue nodeDataValue in dxlfiledataobject.dxldata)
                        {
                            if (nodeDataValue.Key == "Body")
                            {
                                body = nodeDataValue.Value;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
            return body;
        }

        /// <summary>
        /// Converts a Notes name list into addresses. A null item returns null. A non-array item,
        /// or a null element, ends processing and returns the recipients collected so far.
        /// DisplayString keeps the original value, while Address and Name come from the cleaned
        /// text.
        /// </summary>
        private List<NSFEmailAddress> getEmailList(object item)
        {

            List<NSFEmailAddress> recipients = new List<NSFEmailAddress>();
            string to = "";
            if (item == null)
            {
                return null;
            }

            try
            {
                object[] values = (object[])item;

                if (values.Count() > 0)
                {
                    foreach (object str in values)
                    {
                        to = str.ToString();

                        if (!string.IsNullOrEmpty(to))
                        {
                            NSFEmailAddress emailaddress = new NSFEmailAddress();
                            emailaddress.DisplayString = to;
                            try
                            {
                                if (useSmtpMap)
                                {
                                    // With a mapping row, "CN=Ann Lee/O=Acme" becomes "Ann
                                    // Lee<ann@x>". That contains no "cn=", so MailAddress parses
                                    // it into display name "Ann Lee" and address "ann@x".
                                    to = getNotesContatctValue(to);
                                }
                                // Example without mapping: "CN=Ann/O=Acme@Dom" becomes
                                // "Ann/O=Acme-Dom". The '-' causes a cut at the first '/', giving
                                // "Ann". MailAddress then throws because there is no '@', and the
                                // catch sets Name to "Ann".
                                if (to.ToLower().Contains("cn="))
                                {
                                    to = to.Replace("CN=", "");
                                    to = to.Replace("O=\"CN", "");
                                    to = to.Replace("@", "-");
                                    to = to.Replace(".NSF!!", "-");
                                    if (to.Contains("-"))
                                    {
                                        to = to.Split(new char[] { '/' })[0];
                                    }
                                }
                                MailAddress address = new MailAddress(to);
                                emailaddress.Address = address.Address;
                                emailaddress.Name = address.DisplayName;
                                if (string.IsNullOrEmpty(address.DisplayName))
                                {
                                    emailaddress.Name = address.Address;
                                }
                            }
                            catch
                            {
                                // The same cleanup runs again on the possibly already cleaned
                                // value. Address stays empty, so Createemailmime later uses Name
                                // as the address as well.
                                if (!string.IsNullOrEmpty(to))
                                {
                                    to = to.Replace("CN=", "");
                                    to = to.Replace("O=\"CN", "");
                                    to = to.Replace("@", "-");
                                    to = to.Replace(".NSF!!", "-");
                                }
                                if (to.Contains("-"))
                                {
                                    to = to.Split(new char[] { '/' })[0];
                                }
                                // Name and DisplayString are overwritten only when nothing was
                                // parsed. This holds in the catch, since any exception comes
                                // before Address is assigned.
                                if (string.IsNullOrEmpty(emailaddress.Address) && string.IsNullOrEmpty(emailaddress.Name))
                                {
                                    emailaddress.Name = to;
                                    emailaddress.DisplayString = to;
                                }
                            }
                            recipients.Add(emailaddress);
                        }
                    }
                }
            }
            catch { }
            return recipients;
        }
        /// <summary>
        /// Exports one Notes view into the currently selected IMAP folder. For each entry it
        /// collects the HTML and plain body, reads the headers and attachments from a second fetch
        /// of the same entry, applies the date filter, then builds, appends and deletes an EML
        /// file. A failure on one entry is swallowed and the next index is tried.
        /// </summary>
        private void MigrateMessagesIMAP(String NSFFolder, ImapFolderInfo folderInfo)
        {
            string EmailFormat = "HTML";
            int mCount = 0;
            try
            {
                if (database != null)
                {
                    NotesView notesview;
                    List<AttachmentList> attachmentLists;
                    string data, plainBody, text, plainText;
                    NotesViewEntry doc;
                    NotesDocument mail;
                    NotesItem bodyItem;
                    string htmlBody;
                    NotesMIMEEntity bodyEntity, child, nextEntity;
                    NotesViewEntry headerEntry;
                    List<NSFEmailAddress> from, toList, ccList, bccList;
                    string emailsubject, sentdate, emlPath;
                    object receivedText;
                    NotesDocument headerDoc;
                    object[] items;
                    string AttachmentFileName, AttachmentDir, AttachmentPath;
                    AttachmentList oAttachment;
                    // GetView looks the view up by name. A null view makes AllEntries throw, and
                    // the outer catch skips the whole view.
                    notesview = database.GetView(NSFFolder);
                    attachmentLists = new List<AttachmentList>();
                    var collection = notesview.AllEntries;
                    // The maximum is at least 100 and at least the entry count, so
                    // progressBar1.Value = i stays in range even under the 30-entry PST limit.
                    if (trvFolders.InvokeRequired)
                    { trvFolders.Invoke((MethodInvoker)delegate () { if (collection.Count > 100) { progressBar1.Maximum = collection.Count; } else { progressBar1.Maximum = 100; } }); }
                    else { if (collection.Count > 100) { progressBar1.Maximum = collection.Count; } else { progressBar1.Maximum = 100; } }

                    // Example: a view with 250 entries migrates only entries 1 to 30 when
                    // SoftwareAs is "PST File".
                    if (SoftwareAs == "PST File")
                    {
                        if (collection.Count > 30)
                            mCount = 30;
                        else
                            mCount = collection.Count;
                    }
                    else
                    {
                        mCount = collection.Count;
                    }
                    // GetNthEntry is 1-based, hence the loop runs from 1 to mCount inclusive.
                    for (int i = 1; i <= mCount; i++)
                    {
                        if (StopThread)
                        {
                            break;
                        }
                        data = "";
                        plainBody = "";
                        text = "";
                        plainText = "";
                        try
                        {
                            doc = collection.GetNthEntry(i);
                            if (doc != null)
                            {
                                mail = doc.Document;
                                bodyItem = mail.GetFirstItem("Body");
                                htmlBody = "";
                                if (bodyItem != null)
                                {
                                    bodyEntity = bodyItem.GetMIMEEntity();
                                    if (bodyEntity != null)
                                    {
                                        // Only the top-level type is compared here, in lower case.
                                        // Subtypes such as html or plain are checked separately on
                                        // each part.
                                        if (bodyEntity.ContentType.ToLower() == "multipart")
                                        {
                                            for (child = bodyEntity.GetFirstChildEntity(); child != null; child = nextEntity)
                                            {
                                                // Base64 parts are decoded as UTF-8 before use. HTML
                                                // parts accumulate into htmlBody and plain parts
                                                // into plainBody.
                                                if (child.Encoding.ToString() == "base64")
                                                {
                                                    if (child.ContentSubType.ToLower() == "html")
                                                    {
                                                        text = child.ContentAsText;
                                                        text = DecodeFrom64(text);
                                                        text = text.Replace("&EMSP;", " ");
                                                        // Removes a space followed by a line break in HTML
                                                        // parts. Single-part base64 HTML below instead
                                                        // removes every "\r\n".
                                                        text = text.Replace(" " + Environment.NewLine, "");
                                                        htmlBody += text;
                                                    }
                                                    else if (child.ContentSubType.ToLower() == "plain")
                                                    {
                                                        text = child.ContentAsText;
                                                        plainBody += DecodeFrom64(text);
                                                    }
                                                }
                                                else if (child.ContentSubType.ToLower() == "html")
                                                {
                                                    text = child.ContentAsText;
                                                    text = text.Replace("&EMSP;", " ");
                                                    text = text.Replace(" " + Environment.NewLine, "");
                                                    htmlBody += text;
                                                }
                                                else if (child.ContentSubType.ToLower() == "plain")
                                                {
                                                    // Parts whose subtype is neither html nor plain,
                                                    // such as attachment parts, contribute no text.
                                                    plainBody += child.ContentAsText;
                                                }
                                                // The walk is depth first: first child, then next
                                                // sibling, then the parent's next sibling. It climbs
                                                // at most one level, and the loop ends when that
                                                // step yields null.
                                                nextEntity = child.GetFirstChildEntity();
                                                if (nextEntity == null)
                                                {
                                                    nextEntity = child.GetNextSibling();
                                                    if (nextEntity == null)
                                                    {
                                                        nextEntity = child.GetParentEntity();
                                                        if (nextEntity != null)
                                                        {
                                                            nextEntity = nextEntity.GetNextSibling();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (bodyEntity.Encoding.ToString() == "base64")
                                            {
                                                try
                                                {
                                                    if (bodyEntity.ContentSubType.ToLower() == "html")
                                                    {
                                                        text = bodyEntity.ContentAsText;
                                                        text = DecodeFrom64(text);
                                                        text = text.Replace("&EMSP;", " ");
                                                        text = text.Replace("\r\n", "");
                                                        htmlBody += text;
                                                    }
                                                    else if (bodyEntity.ContentSubType.ToLower() == "plain")
                                                    {
                                                        text = bodyEntity.ContentAsText;
                                                        plainBody += DecodeFrom64(text);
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
                                                    if (bodyEntity.ContentSubType.ToLower() == "html")
                                                    {
                                                        // Non-base64 single-part HTML replaces htmlBody,
                                                        // while the other cases append to it.
                                                        htmlBody = bodyEntity.ContentAsText;
                                                    }
                                                    else if (bodyEntity.ContentSubType.ToLower() == "plain")
                                                    {
                                                        plainBody += bodyEntity.ContentAsText;
                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                            if (htmlBody == null)
                                            {
                                                htmlBody = bodyItem.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // For a Body item without a MIME entity, the DXL path
                                            // fills htmlBody and the other path fills plainBody.
                                            // This choice decides whether the message is sent as
                                            // HTML or plain text.
                                            if (extactBodyByDXL)
                                            {
                                                htmlBody = extactDXLBody(mail);
                                            }
                                            else plainBody = bodyItem.Text;
                                        }
                                        catch { }
                                    }
                                    data = htmlBody;
                                    // plainText carries the plain-text part. It becomes the
                                    // body only when no HTML text was found (see the EmailFormat =
                                    // "MIME" branch below).
                                    plainText = plainBody;
                                }
                            }
                            // Reaching this point only after the body work above lets a body
                            // failure leave data empty while the headers below are still read.
                            doc = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Fetched again, so that header reading does not depend on the body step
                        // above having succeeded.
                        headerEntry = collection.GetNthEntry(i);
                        string displayName = "";
                        from = null;
                        toList = null;
                        ccList = null;
                        bccList = null;
                        emailsubject = "";
                        sentdate = "";
                        receivedText = null;
                        if (headerEntry != null)
                        {
                            try
                            {
                                headerDoc = headerEntry.Document;
                                // Used only for the status label, whereas emailsubject goes into
                                // the message.
                                displayName = getItemText(headerDoc.GetItemValue("Subject"));
                                toList = getEmailList(headerDoc.GetItemValue("SendTo"));
                                ccList = getEmailList(headerDoc.GetItemValue("CopyTo"));
                                bccList = getEmailList(headerDoc.GetItemValue("BlindCopyTo"));
                                from = getEmailList(headerDoc.GetItemValue("From"));
                                emailsubject = getItemText(headerDoc.GetItemValue("Subject"));
                                receivedText = headerDoc.GetReceivedItemText();
                                // Falls back to the "Subj" item when the Subject item yields no
                                // text.
                                if (emailsubject == "" || emailsubject == null)
                                {
                                    emailsubject = getItemText(headerDoc.GetItemValue("Subj"));
                                }
                                sentdate = getItemText(headerDoc.GetItemValue("PostedDate"));
                                DateTime postedDate;
                                // With the filter on, an entry whose PostedDate text cannot be
                                // parsed is skipped as well. continue also skips this entry's EML
                                // and progress update.
                                if (chkDateFilter.Checked && !(DateTime.TryParse(sentdate, out postedDate) && CheckDateInRange(postedDate, dtFromDate.Value, dtToDate.Value)))
                                {
                                    continue;
                                }
                                // A fresh list is made for each entry, so attachments never carry
                                // over from the previous message.
                                attachmentLists = new List<AttachmentList>();
                                if (headerDoc.HasEmbedded)
                                {
                                    object[] docItems = (object[])headerDoc.Items;
                                    foreach (NotesItem notesitem in docItems)
                                    {
                                        // Only items named "$FILE" are attachments. The first
                                        // value is the attachment name used both for extraction
                                        // and for the local file name.
                                        if (notesitem.Name.Equals("$FILE"))
                                        {
                                            items = (object[])notesitem.Values;
                                            AttachmentFileName = items[0].ToString();
                                            // The directory is tempPath plus the entry index with
                                            // no separator added. For tempPath "T\" and entry 7 it
                                            // is "T\7".
                                            AttachmentDir = tempPath + i.ToString();
                                            Directory.CreateDirectory(AttachmentDir);
                                            string attachmentLocalName = Path.GetFileName(items[0].ToString());
                                            // GetFileName drops any directory part of the stored
                                            // name, and empty, "." and ".." names are skipped. The
                                            // extracted file therefore lands directly inside
                                            // AttachmentDir.
                                            if (string.IsNullOrEmpty(attachmentLocalName) || attachmentLocalName == "." || attachmentLocalName == "..")
                                            {
                                                continue;
                                            }
                                            AttachmentPath = AttachmentDir + "\\" + attachmentLocalName;
                                            oAttachment = new AttachmentList();
                                            // fileName keeps the stored name. Createemailmime uses
                                            // only filepath, taking its last part as the
                                            // attachment's file name.
                                            oAttachment.fileName = AttachmentFileName;
                                            oAttachment.filepath = AttachmentPath;
                                            attachmentLists.Add(oAttachment);
                                            // The entry is added before extraction. If ExtractFile
                                            // throws, the catch ends attachment collection for
                                            // this message, and the file that failed is still
                                            // listed.
                                            headerDoc.GetAttachment(items[0].ToString()).ExtractFile(AttachmentPath);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Taking this branch makes the message HTML, so the cleaned data becomes a
                        // text/html part in Createemailmime.
                        headerEntry = null;
                        // HTML bodies are stripped of CDATA markers, zero-width and em-space
                        // entities, square brackets and simple div/font/i/br/p tags, and &nbsp;
                        // becomes a line break. Any literal '[' or ']' in the message text is
                        // removed as well.
                        if (!string.IsNullOrEmpty(data))
                        {
                            EmailFormat = "HTML";
                            data = data.Replace("<![CDATA[", "");
                            data = data.Replace("&ZWSP;", "");
                            data = data.Replace("&EMSP;", "");
                            data = data.Replace("[", "");
                            data = data.Replace("]", "");
                            data = data.Replace("&nbsp;", @"</br>");
                            data = data.Replace("<div>", "");
                            data = data.Replace("</div>", "");
                            data = data.Replace("<font>", "");
                            data = data.Replace("</font>", "");
                            data = data.Replace("</i>", "");
                            data = data.Replace("<i>", "");
                            data = data.Replace("<br>", "");
                            data = data.Replace("<p>", "");
                            data = data.Replace("</p>", "");
                        }
                        else
                        {
                            // With no HTML text, the plain body is sent as a text/plain part, with
                            // the quoted-printable encoding set in Createemailmime.
                            EmailFormat = "MIME";
                            data = plainText;
                        }
                        try
                        {

                            emlPath = tempPath + "\\" + GetFormNumber() + ".eml";
                            // The EML file gets a random 8+ digit name under tempPath.
                            // IMAPCreateMessage appends it to the currently selected IMAP folder,
                            // and the file is then deleted here as well as inside
                            // IMAPAppendMessage, so it only lives for one message.
                            Createemailmime(emlPath, "", data, EmailFormat, attachmentLists,
                                          from, toList, ccList, bccList, sentdate, emailsubject, receivedText);
                            IMAPCreateMessage("ENU", emlPath);
                            // File.Delete does not throw for a missing file, so deleting after
                            // IMAPAppendMessage has already removed it is harmless.
                            File.Delete(emlPath);
                        }
                        catch
                        { }
                        // Entries skipped by the date filter never reach here, so the bar can jump
                        // over their indexes.
                        if (trvFolders.InvokeRequired)
                        {
                            trvFolders.Invoke((MethodInvoker)delegate ()
                            {
                                lblStatus.Text = "Mmigrating Item : " + displayName;
                                progressBar1.Value = i;
                            });
                        }
                        else
                        {
                            lblStatus.Text = "Mmigrating Item : " + displayName;
                            progressBar1.Value = i;
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #region Draft

        /// <summary>
        /// Appends the EML file to the client's current folder, the one NSFDataExport selected. The
        /// file is deleted only after a successful append, and any failure is swallowed.
        /// </summary>
        private void IMAPAppendMessage(string emlPath)
        {
            try
            {
                try
                {
                    imapClient.AppendMessage(imapClient.CurrentFolder.Name, emlPath);
                    File.Delete(emlPath);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region GmailIMAP

        #endregion
    }
}
