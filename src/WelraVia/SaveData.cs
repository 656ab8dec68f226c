/*
 * Declares the state of a Windows Forms window: its controls, export options, progress counters
 * and log writer, handles to source and target PST storages, a Notes session and database, and a
 * worker thread with its start delegate. Beyond these declarations, the only behaviour is
 * disposing the form's component container.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Threading;
using Domino;
using System.Drawing;
using Aspose.Email.Storage.Pst;
using Paravit;
using Aspose.Email;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Management;

namespace WelraVia
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Component container for the form; Dispose releases it only when it has been created, so
        /// it may stay null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBox pathBox;
        private GroupBox exportGroup;
        private GroupBox sourceGroup;
        private LinkLabel browseLink;
        private Button startButton;
        private Button cancelButton;
        private Button browseButton;
        private ProgressBar progressBar;
        private Label statusLabel;
        private FolderBrowserDialog folderDialog;
        private LinkLabel selectAllLink;
        private string contactFormat;
        private string inputPath;
        private TreeView folderTree;
        private StatusStrip statusBar;
        private Panel optionsPanel;
        private ImageList iconList;
        private Mime currentMime;
        private RadioButton allOption;
        private RadioButton mailOption;
        private RadioButton tasksOption;
        private RadioButton contactsOption;
        private RadioButton notesOption;
        private RadioButton option6;
        private LinkLabel clearDatesLink;
        private RadioButton option7;
        private RadioButton option8;
        private CheckBox keepFolderStructure;
        private Label dateLabel;
        private GroupBox dateGroup;
        private Label folderLabel;
        private ComboBox formatCombo;
        private GroupBox rangeGroup;
        private DateTimePicker fromPicker;
        private Label fromLabel;
        private Label toLabel;
        private DateTimePicker toPicker;
        private CheckBox useDateFilter;
        private GroupBox filterGroup;
        private RadioButton option9;
        private Panel previewPanel;
        private MRG.Controls.UI.LoadingCircle loadingSpinner;
        private Label messageLabel;
        private FastObjectListView optionListView;
        private OLVColumn subjectColumn;
        private OLVColumn dateColumn;
        private GroupBox listGroup;
        private LinkLabel selectNoneLink;
        private Thread worker;
        private CheckBox includeHeadersBox;
        private ThreadStart workerStart;
        private PersonalStorage sourceStorage;
        private PersonalStorage targetStorage;
        private FolderInfo selectedFolder;

        /// <summary>
        /// Progress strings start empty and counters start at zero, so a display reads blanks and
        /// zeros before any work runs.
        /// </summary>
        string destinationDir = "";
        int processedCount = 0;
        string currentItem = "";
        int totalCount = 0;
        int skippedCount = 0;
        string errorText;
        string logFileName = "";
        StreamWriter logWriter;
        bool isCancelled = false;
        System.Drawing.Point dragStart;
        System.Drawing.Point lastMouse;
        /// <summary>
        /// These collections are created with the form, so Add and Count work without a null check;
        /// the lists further down that have no initializer stay null.
        /// </summary>
        List<TreeNode> treeNodes = new List<TreeNode>();
        List<ExportDataOption> exportOptions = new List<ExportDataOption>();
        NotesDXLExporter dxlExporter = new NotesDXLExporter();
        bool isExporting = false;
        /// <summary>
        /// isPaused starts true while isExporting and isLoaded start false.
        /// </summary>
        bool isPaused = true;
        bool isLoaded = false;
        List<sourceFileList> sourceFiles = new List<sourceFileList>();
        TreeView destTree;
        string databasePath;
        string dataFolder;
        string profileName;
        List<FolderList> exportFolders = new List<FolderList>();
        Product productInfo = null;
        string mailboxName;
        Domino.NotesSession notesSession;
        Domino.NotesDatabase notesDatabase;
        /// <summary>
        /// Explicitly null until assigned, so any reader must check for null first.
        /// </summary>
        List<SmtpContact> smtpConnections = null;
        SQLData sqlData = null;
        /// <summary>
        /// Bool fields default to false when they have no initializer.
        /// </summary>
        bool bodyByDxl, isDragging, useDottedAddresses;
        /// <summary>
        /// None of these strings has an initializer, so each starts as null, unlike destinationDir
        /// and the other strings above that start empty; string operations on them need a null
        /// check.
        /// </summary>
        string QmKWjL6flS, destinationStoreName, sourceOstPath, tempDirectory, exportFormat, selectedPstFolder, pstFileName, currentPstPath, exportOption;
        TreeView assignedTreeView;
        List<NSSMTPCN> cnSmtpList;
        /// <summary>
        /// Only pstSplitNumber is initialized here, to 1; abortFlag starts at 0, the int default.
        /// </summary>
        int abortFlag, pstSplitNumber = 1;
        /// <summary>
        /// Starts at 0, the long default.
        /// </summary>
        long pstSplitBytes;
        string chooseFolderMessage = "Please choose a destination folder.", folderStatusPrefix = "Exporting folder: ";
        /// <summary>
        /// disposing is true when called through Dispose() and false from the finalizer, so the
        /// managed components are released only in the first case; base.Dispose runs in both cases
        /// to free the form's own handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
