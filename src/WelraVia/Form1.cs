/*
 * Main window of a mail conversion tool, shown as a partial class whose rest lies elsewhere.
 * Construction holds the splash screen, builds the controls, then sets process-wide TLS versions
 * and a certificate callback. The message list asks GetDeletedImage and GetAttachmentImage for an
 * icon key for each clsMessageHeader row. Product details flow from StartActivationCheck through a
 * background worker, which marshals back to the UI thread. From there, software_activation fills
 * pd from XML kept in the registry under szRegistryKey. If none is stored, it downloads the XML or
 * falls back to a built-in copy, and saves it for the next launch.
 */
using Paravit;
using MRG.Controls.UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Application = System.Windows.Forms.Application;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using System.Text;
using Aspose.Email.MIME;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mail;
using System.Linq;
using Aspose.Email.Clients.Exchange;
using Microsoft.Exchange.WebServices.Data;
using DataTable = System.Data.DataTable;
using System.Security.Cryptography.X509Certificates;
namespace WelraVia
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Static, so it is shared by every Form1 instance; ActivationCheck_DoWork copies
        /// pd.pd_title into it before building the window title.
        /// </summary>
        public static string PdName;

        /// <summary>
        /// Connection and account settings start as empty strings rather than null, so string
        /// comparisons and concatenation on them do not throw before they are filled.
        /// </summary>
        string szDominoPath = "", szDominoServer = "", szMailID = "", szDomain = "", szUser = "", szPassword = "", szUserFolder = "";
        private PersonalStorage outputPst;

        string szNotesName = "", szNotesPassword = "", szOutputPstPath = "";
        /// <summary>
        /// Both objects are created with the form; software_activation writes the parsed product
        /// XML into pd's fields, and pd stays at its defaults if parsing fails.
        /// </summary>
        public Lisense lc = new Lisense();
        public Product pd = new Product();

        /// <summary>
        /// Lists of folders and messages held for the form's lifetime; the two clsMessageHeader
        /// lists are separate instances even though they share a type.
        /// </summary>
        List<FolderList> objFolderlistInfo = new List<FolderList>();
        List<MapiMessage> objMapiMessage = new List<MapiMessage>();
        List<clsMessageHeader> objfileList = new List<clsMessageHeader>();
        List<clsMessageHeader> _clsMessageHeader = new List<clsMessageHeader>();

        private FolderList currentFolder;
        Domino.NotesSession Session;
        private Domino.NotesDatabase db;
        bool blResumeSuccess;
        bool bl_MenuClickConvert;
        public bool extactBodyByDXL;
        private clsMessageHeader currentMessageHeader;
        private Domino.NotesDXLExporter dxlExporter;
        Point lastLocation;
        /// <summary>
        /// Starts at the screen origin and is replaced only by code that sets it explicitly.
        /// </summary>
        Point restoreLocation = new Point(0, 0);
        bool bl_On_stop;
        bool folderLoading, folderPending;
        /// <summary>
        /// Begins as Minimized, so the first comparison against the form's real state sees a
        /// change.
        /// </summary>
        FormWindowState lastWindowState = FormWindowState.Minimized;
        string szProductName = "";
        string szRegistryKey = "";
        private List<sourceFileList> sourceFiles = new List<sourceFileList>();
        private SQLData sqlData;
        private List<NSSMTPCN> smtpConnections;

        private System.Windows.Forms.ImageList imageListSmall = new System.Windows.Forms.ImageList();
        private System.Windows.Forms.ImageList imageListLarge = new System.Windows.Forms.ImageList();

        private IconListManager iconListManager;
        string _szImapWhereSuffix = "";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerContent;
        private System.Windows.Forms.SplitContainer splitContainerMessage;
        private OutlookStyleControls.OutlookBar outlookBar1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Panel panelList;
        private System.Windows.Forms.ImageList imageListToolbar;
        private FastObjectListView messageListView;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumnDeleted;
        private OLVColumn olvColumnAttachment;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
        private System.Windows.Forms.WebBrowser webBrowserPreview;
        private System.Windows.Forms.Panel panelAttachments;
        private System.Windows.Forms.ListView attachmentListView;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toggleSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.Button button1;
        private LoadingCircle loadingCircle1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;

        /// <summary>
        /// Runs on the UI thread while the splash screen is showing. It waits five seconds, calls
        /// InitializeComponent, then closes the splash, so the main window never appears before the splash
        /// has been dismissed.
        /// </summary>
        public Form1()
        {
            Splasher.Status = "";
            Thread.Sleep(5000);
            InitializeComponent();
            Splasher.Status = "";
            Thread.Sleep(100);
            Splasher.Close();
            // Any exception from the protocol setup or from AddCertificateCheck is swallowed, so
            // construction always finishes even if these network settings could not be applied.
            try
            {
                // This assignment replaces the process-wide protocol set rather than adding to it,
                // enabling TLS 1.0, 1.1 and 1.2 for every later WebClient or web service call in
                // the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // Runs after the protocol line, so if setting the protocols throws, the
                // certificate callback is never registered.
                AddCertificateCheck();
            }
            catch { }
        }

        #region PST to MSG
        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy errors; a name
        /// mismatch or broken chain makes the handshake fail.
        /// </summary>
        public static bool ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        public void AddCertificateCheck()
        {
            // The handler is appended with +=, so each call adds one more delegate to the
            // process-wide callback, and every registered delegate takes part in validating
            // certificates.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new
            System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        }
        #region image getter
     
        /// <summary>
        /// Sets each column's default image key first, then attaches the per-row getters, whose
        /// results override that default row by row.
        /// </summary>
        private void SetupImageGetters()
        {
            iconColumn.ImageKey = "deleted";
            markerColumn.ImageKey = "domino-attach";
            iconColumn.ImageGetter = GetDeletedImage;
            markerColumn.ImageGetter = GetAttachmentImage;
        }
        #endregion

        #region imageGetter images and items
        /// <summary>
        /// Returns the image key "deleted" only when szATTSTAT is exactly "1"; every other case
        /// returns -1, which the list treats as no image.
        /// </summary>
        private object GetDeletedImage(Object rowObject)
        {
            if (rowObject != null)
            {
                // The cast sits outside the try, so a row object that is not a clsMessageHeader
                // throws InvalidCastException to the caller instead of returning -1.
                clsMessageHeader r = (clsMessageHeader)rowObject;
                try
                {
                    if (r == null)
                        return -1;
                    else
                    {
                        if (r.szATTSTAT == "1")
                        { return "deleted"; }
                        else
                            return -1;
                    }
                }
                catch
                {
                    return -1;
                }
            }
            else
                return -1;
        }

        /// <summary>
        /// Picks an icon key from szTYPE by substring tests taken in a fixed order, with the first
        /// match winning. For example, "Word (text).doc" yields "text" because the text test runs
        /// before the word test.
        /// </summary>
        private object GetAttachmentImage(Object rowObject)
        {
            if (rowObject != null)
            {
                clsMessageHeader r = (clsMessageHeader)rowObject;

                // The extension tests are case-sensitive and only the keyword tests are
                // lowercased. So "REPORT.XLS" matches nothing and falls through to
                // "domino-attach". A null szTYPE throws NullReferenceException, since nothing here
                // catches it.
                if (r.szTYPE.Contains(".xls") || r.szTYPE.Contains(".xlsx") || r.szTYPE.ToLower().Contains("excel"))
                    return "attach-x";
                else if (r.szTYPE.Contains(".ppt") || r.szTYPE.Contains(".pptx") || r.szTYPE.ToLower().Contains("powerpoint"))
                    return "attach-p";
                else if (r.szTYPE.Contains(".rtf") || r.szTYPE.Contains(".htm") || r.szTYPE.ToLower().Contains("text"))
                    return "text";
                else if (r.szTYPE.Contains(".doc") || r.szTYPE.Contains(".docx") || r.szTYPE.ToLower().Contains("word"))
                    return "attach-w";
                else if (r.szTYPE.Contains(".zip") || r.szTYPE.Contains(".rar"))
                    return "attach-z";
                else
                    return "domino-attach";
            }
            else
                return "domino-attach";

        }
        #endregion


        #endregion


        #region TOOLSTRIP - SELECT /   DESSELECT di ListView

        /// <summary>
        /// Flips the check state of selected rows only. Selecting three rows, two checked and one
        /// unchecked, leaves one checked and two unchecked, while unselected rows keep their state.
        /// </summary>
        private void ToggleSelectedItems()
        {
            foreach (OLVListItem olvi in itemList.SelectedItems)
            {
                olvi.Checked = (olvi.Checked) ? false : true; //uncheck - check
            }
        }

        #endregion

        #region Check First Site



        /// <summary>
        /// Starts the check and returns at once; no completion handler is attached, so an exception
        /// inside DoWork is held by the worker and never reported.
        /// </summary>
        private void StartActivationCheck()
        {
            BackgroundWorker bgwoner = new BackgroundWorker();
            bgwoner.DoWork += new DoWorkEventHandler(ActivationCheck_DoWork);
            bgwoner.RunWorkerAsync();
        }

        /// <summary>
        /// DoWork runs off the UI thread, so InvokeRequired is normally true and the work is
        /// marshalled to LoadProductInfo. The else branch only runs if this handler is called directly
        /// on the UI thread.
        /// </summary>
        private void ActivationCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks this worker thread until LoadProductInfo finishes on the UI
                // thread, and it rethrows any exception from it back onto this thread.
                this.Invoke(new MethodInvoker(LoadProductInfo));
            }
            else
            {
                if (software_activation())
                {
                    try
                    {
                        szMailID = "";
                        PdName = pd.pd_title;
                        this.Text = PdName + " v." + pd.pd_version;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, pd.pd_title);
                    }

                }
                else
                {
                    try
                    {

                        PdName = pd.pd_title;
                        szMailID = "";
                        this.Text = PdName + " v." + pd.pd_version;

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, pd.pd_title);
                    }
                }

            }

        }

        /// <summary>
        /// Loads product details into pd and returns a flag. Both registry branches end by
        /// returning false, so callers always see the unactivated result.
        /// </summary>
        public bool software_activation()
        {
            string keyCode = "";

            #region Get Hardware Volume Serial Number
            // Enumerates every logical disk and reads VolumeSerialNumber. A disk without a serial,
            // or a host without WMI, throws; that is caught and the check goes on unactivated.
            try
            {
                // Enumerates every logical disk through WMI and reads VolumeSerialNumber. The
                // string is discarded, so this loop only matters for the exceptions it may raise,
                // which the empty catch absorbs.
                ManagementObjectSearcher query3 = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk");
                ManagementObjectCollection queryCollection3 = query3.Get();
                foreach (ManagementObject row in queryCollection3)
                {
                    row["VolumeSerialNumber"].ToString();
                }
            }
            catch { }
            #endregion

            string pd_text = "";

            // A null key means nothing has been saved for this product yet. That happens on first
            // run, because the first branch calls SaveProductText, which creates the key, and so
            // later runs take the else branch.
            RegistryKey hKeyCurrentUserCompany = Registry.CurrentUser.OpenSubKey(szRegistryKey);
            {
                if (hKeyCurrentUserCompany == null)
                {
                    if (pd_text == "")
                    {
                        // The download address is a fixed base with szProductName appended. Any
                        // network or HTTP failure is swallowed and leaves Rdatas null, which
                        // selects the built-in fallback below.
                        string _pk = "https://raw.githubusercontent.com/product-info/" + szProductName;
                        byte[] Rdatas = null;

                        try
                        {
                            using (WebClient wb2 = new WebClient())
                            { Rdatas = wb2.DownloadData(_pk); }
                        }
                        catch { }

                        if (Rdatas != null)
                            pd_text = System.Text.Encoding.GetEncoding("ASCII").GetString(Rdatas);
                        else
                        {
                            // The fallback is a complete XML document that carries every element
                            // the parser below reads, so parsing succeeds even when the download
                            // fails.
                            pd_text = ("<Product>");
                            pd_text = pd_text + ("<pd_title>Social Mail To Office 365</pd_title>");
                            pd_text = pd_text + ("<pd_version>1.0.3.0</pd_version> ");
                            pd_text = pd_text + ("<pd_buyurl>https://www.vendor.example/sales.html/?p=SocialMail2Office365.exe</pd_buyurl> ");
                            pd_text = pd_text + ("<pd_sales>sales@vendor.example</pd_sales> ");
                            pd_text = pd_text + ("<pd_support>support@vendor.example</pd_support> ");
                            pd_text = pd_text + ("<pd_helpurl>https://www.vendor.example/helpdesk/</pd_helpurl> ");
                            pd_text = pd_text + ("<pd_support_url>https://www.vendor.example/helpdesk/</pd_support_url> ");
                            pd_text = pd_text + ("<pd_about_url>https://www.vendor.example/products/social-mail-to-office-365.html</pd_about_url> ");
                            pd_text = pd_text + ("<pd_contact_url>https://www.vendor.example/#contact</pd_contact_url> ");
                            pd_text = pd_text + ("<pd_demo_url>https://demo.vendor.example/index.php</pd_demo_url> ");
                            pd_text = pd_text + ("</Product>");
                        }


                        // Stores whichever text was chosen, downloaded or fallback, under the
                        // value "pd_text", so the next launch reads it from the registry instead
                        // of downloading again.
                        SaveProductText(pd_text);
                    }

                    if (pd_text != "")
                    {
                        try
                        {

                            // XDocument.Elements("Product") yields only the root element, and only
                            // when it is named Product, so the loop runs at most once. A missing
                            // child element makes Element return null, and the .Value access then
                            // throws. The catch absorbs it, leaving pd with the fields set before
                            // the failure.
                            XDocument PT = XDocument.Parse(pd_text);
                            if (PT != null)
                            {
                                foreach (var PTSR in PT.Elements("Product"))
                                {
                                    pd.pd_title = PTSR.Element("pd_title").Value.ToString();
                                    pd.pd_version = PTSR.Element("pd_version").Value.ToString();
                                    pd.pd_buyurl = PTSR.Element("pd_buyurl").Value.ToString();
                                    pd.pd_sales = PTSR.Element("pd_sales").Value.ToString();
                                    pd.pd_support = PTSR.Element("pd_support").Value.ToString();
                                    pd.pd_helpurl = PTSR.Element("pd_helpurl").Value.ToString();
                                    pd.pd_support_url = PTSR.Element("pd_support_url").Value.ToString();
                                    pd.pd_about_url = PTSR.Element("pd_about_url").Value.ToString();
                                    pd.pd_contact_url = PTSR.Element("pd_contact_url").Value.ToString();
                                    pd.pd_demo_url = PTSR.Element("pd_demo_url").Value.ToString();
                                }
                            }
                        }
                        catch { }
                    }

                    return false;
                }
                else
                {
                    #region check serial number
                    // Scans all value names under the key and keeps only the one named "pd_text".
                    // If that value is absent, pd_text stays empty and the download path below
                    // runs again.
                    string[] serverAppNames3 = hKeyCurrentUserCompany.GetValueNames();
                    foreach (string serverAppName3 in serverAppNames3)
                    {
                        Object pk7 = hKeyCurrentUserCompany.GetValue(serverAppName3);
                        if (serverAppName3 == "pd_text")
                        { pd_text = pk7.ToString(); }
                    }

                    try
                    {
                        // Any failure while decoding is ignored and keyCode keeps its prior value;
                        // nothing later in this method reads keyCode.
                        keyCode = DecryptBase64Gzip(DecryptText(keyCode));
                    }
                    catch { }

                    // Same download, fallback and save sequence as the first-run branch, reached
                    // here only when the key exists but holds no "pd_text" value.
                    if (pd_text == "")
                    {
                        string _pk = "https://raw.githubusercontent.com/product-info/" + szProductName;
                        byte[] Rdatas = null;

                        try
                        {
                            using (WebClient wb2 = new WebClient())
                            { Rdatas = wb2.DownloadData(_pk); }
                        }
                        catch { }

                        // Uses the same ASCII decoding as the first branch, with the same loss of
                        // bytes above 127.
                        if (Rdatas != null)
                            pd_text = System.Text.Encoding.GetEncoding("ASCII").GetString(Rdatas);
                        else
                        {
                            pd_text = ("<Product>");
                            pd_text = pd_text + ("<pd_title>Dominotoo Office 365</pd_title>");
                            pd_text = pd_text + ("<pd_version>1.0.3.0</pd_version> ");
                            pd_text = pd_text + ("<pd_buyurl>https://www.vendor.example/sales.html/?p=Dominotoo-Office-365.html</pd_buyurl> ");
                            pd_text = pd_text + ("<pd_sales>sales@vendor.example</pd_sales> ");
                            pd_text = pd_text + ("<pd_support>support@vendor.example</pd_support> ");
                            pd_text = pd_text + ("<pd_helpurl>https://www.vendor.example/helpdesk/</pd_helpurl> ");
                            pd_text = pd_text + ("<pd_support_url>https://www.vendor.example/helpdesk/</pd_support_url> ");
                            pd_text = pd_text + ("<pd_about_url>https://www.vendor.example/products/social-mail-to-office-365.html</pd_about_url> ");
                            pd_text = pd_text + ("<pd_contact_url>https://www.vendor.example/#contact</pd_contact_url> ");
                            pd_text = pd_text + ("<pd_demo_url>https://demo.vendor.example/index.php</pd_demo_url> ");
                            pd_text = pd_text + ("</Product>");
                        }

                        // Writes the text back so the next run finds it in the registry and skips
                        // the download.
                        SaveProductText(pd_text);
                    }

                    if (pd_text != "")
                    {
                        try
                        {

                            // Parsed the same way as the first branch: at most one Product root,
                            // and a missing element stops filling pd partway through.
                            XDocument PT = XDocument.Parse(pd_text);
                            if (PT != null)
                            {
                                foreach (var PTSR in PT.Elements("Product"))
                                {
                                    pd.pd_title = PTSR.Element("pd_title").Value.ToString();
                                    pd.pd_version = PTSR.Element("pd_version").Value.ToString();
                                    pd.pd_buyurl = PTSR.Element("pd_buyurl").Value.ToString();
                                    pd.pd_sales = PTSR.Element("pd_sales").Value.ToString();
                                    pd.pd_support = PTSR.Element("pd_support").Value.ToString();
                                    pd.pd_helpurl = PTSR.Element("pd_helpurl").Value.ToString();
                                    pd.pd_support_url = PTSR.Element("pd_support_url").Value.ToString();
                                    pd.pd_about_url = PTSR.Element("pd_about_url").Value.ToString();
                                    pd.pd_contact_url = PTSR.Element("pd_contact_url").Value.ToString();
                                    pd.pd_demo_url = PTSR.Element("pd_demo_url").Value.ToString();
                                }
                            }
                        }
                        catch { }
                    }


                    return false;
                    #endregion


                }
            }




        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, and SetValue overwrites any earlier "pd_text",
        /// so calling this again replaces the stored product text.
        /// </summary>
        private void SaveProductText(string _text)
        {
            string keyString = szRegistryKey;
            //Opens or creates the registry subkey COMPANY name.

            RegistryKey hCU = Registry.CurrentUser.CreateSubKey(keyString);

            //Creates or modifies a value in the subkey with data. 

            hCU.SetValue("pd_text", _text, RegistryValueKind.String);
        }

        /// <summary>
        /// Hashes the bytes of the text in the system default code page, so the same string can
        /// hash differently on machines with different code pages. MD5 gives 16 bytes, which become
        /// 32 lowercase hex characters.
        /// </summary>
        private string ComputeMd5Hex(string pText)
        {
            MD5 md5 = MD5.Create();

            //compute hash from the bytes of text
            md5.ComputeHash(Encoding.Default.GetBytes(pText));

            //get hash result after compute it
            byte[] result = md5.Hash;

            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                //change it into 2 hexadecimal digits
                //for each byte
                strBuilder.Append(result[i].ToString("x2"));
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Writes the code as a string value named "reg_code" beside "pd_text" under the same
        /// product key, creating the key if it is missing and overwriting any earlier code.
        /// </summary>
        private void SaveRegistrationCode(string _text)
        {
            string keyString = szRegistryKey;
            //Opens or creates the registry subkey COMPANY name.

            RegistryKey hCU = Registry.CurrentUser.CreateSubKey(keyString);

            //Creates or modifies a value in the subkey with data.

            hCU.SetValue("reg_code", _text, RegistryValueKind.String);
        }


        /// <summary>
        /// Both ends are inclusive, so a date equal to start or end counts as inside. If start is
        /// later than end, no date can satisfy both tests and the result is false.
        /// </summary>
        private bool IsDateInRange(DateTime date, DateTime start, DateTime end)
        {

            return start <= date && date <= end;

        }
        #endregion
    }
}
