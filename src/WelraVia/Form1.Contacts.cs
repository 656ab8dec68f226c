/*
 * Imports contact documents from a named Notes view into the form. Each view entry is read item by
 * item into a clsMessageHeader, stored in objfileList and added to the itemList view, while the
 * progress bar and a stop flag let a long import be tracked and ended early. The import shares
 * form state with the rest of the class: db must be open, bl_On_stop is polled between entries,
 * and currentMessageHeader holds the record being built. extactDXLBody is a separate helper that
 * exports just the Body item of a document through dxlExporter and returns its markup;
 * ImportContacts reads Body through CStr instead and does not call it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Domino;
using Paravit;
using System.Reflection;


namespace WelraVia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads every entry of the named view and turns each one into a clsMessageHeader. Each
        /// record is added both to objfileList and to the list view. A failure on one entry
        /// shows a message box and the loop moves on to the next entry. A failure outside the loop,
        /// such as a missing view, ends the whole import with a single message box.
        /// </summary>
        private void ImportContacts(string szViewName)
        {
            
            try
            {
                // objfileList is replaced by a new empty list only when it already holds records,
                // so an existing empty list is kept as it is; itemList is not cleared in this
                // method, so rows already in the view stay next to the new ones.
                if (objfileList.Count > 0)
                {
                    objfileList = new List<clsMessageHeader>();
                }
                // With no open database the method returns without importing anything and without
                // showing any message.
                if (db != null)
                {
                    NotesView mview = db.GetView(szViewName);
                    // AllEntries is taken once, and its Count drives both the progress bar setup
                    // and the loop bound below.
                    NotesViewEntryCollection objViewEntryCollection = mview.AllEntries;
                    // Off the UI thread the controls are reached through Invoke. The progress bar
                    // maximum and the stop button are set when the view has more than 100 entries.
                    if (this.MessageTree.InvokeRequired)
                    {
                        this.MessageTree.Invoke((MethodInvoker)delegate { this.MessageTree.Enabled = false; if (objViewEntryCollection.Count > 100) { this.progressBar.Maximum = objViewEntryCollection.Count; this.loadingPanelButton.Visible = true; } });
                    }
                    else if (objViewEntryCollection.Count > 100)
                    {
                        this.progressBar.Maximum = objViewEntryCollection.Count;
                        this.loadingPanelButton.Visible = true;
                    }
                    // Notes view collections are 1-based, so j runs from 1 to Count inclusive; for
                    // a view of 3 entries GetNthEntry is called with 1, 2 and 3.
                    for (int j = 1; j <= objViewEntryCollection.Count; j++)
                    {
                        // The stop flag is checked only at the start of each entry, so an entry
                        // already being read finishes and is added, and records added before the
                        // stop stay in objfileList and itemList.
                        if (this.bl_On_stop)
                        {
                            break;
                        }
                        string szBody = "";
                        string szplain = "";
                       
                        try
                        {
                            NotesViewEntry objViewEntry = objViewEntryCollection.GetNthEntry(j);
                            // Every field starts as an empty string so the assignments to the
                            // record below always have a value to copy, even when the entry is
                            // null or reading fails partway.
                            string shortname = "";
                            string szCompanyname = "";
                            string szJoblTitle = "";
                            string szDepartment = "";
                            string szlocation = "";
                            string szComment = "";
                            string szassistent = "";
                            string szManager = "";
                            string szSpouse = "";
                            string szChild = "";
                            string szofficephone = "";
                            string szofficefax = "";
                            string szcellphone = "";
                            string phonenumber_6 = "";
                            string phonenumber = "";
                            string homefax = "";
                            string website = "";
                            string officezip = "";
                            string officecountry = "";
                            string zip = "";
                            string country = "";
                            string birthday = "";
                            string form = "";
                            string homeadress = "";
                            string fullname = "";
                            string Areacodefromloc = "";
                            string MiscPhone1 = "";
                            string MiscPhone2 = "";
                            string MiscPhone3 = "";
                            string PersPager = "";
                            string Anniversary = "";
                            string AltFullNameSort = "";
                            string MailDomain = "";
                            string MailSystem = "";
                            string NameDisplayPref = "";
                            string Title = "";
                            string Suffix = "";
                            string Categories = "";
                            string officestreetaddress = "";
                            string officecity = "";
                            string officestate = "";
                            string streetaddress = "";
                            string city = "";
                            string state = "";
                            string firstname = "";
                            string middleinitial = "";
                            string lastname = "";
                            string mailadress = "";
                            string altfullname = "";
                            string altfullnamelanguage = "";
                            string InternetAddress = "";
                            string BusinessAddress = "";
                            string msgdate = "";
                            string plainbody = "";

                            // A null entry skips all item reads, yet a record with empty fields
                            // and number j is still created and listed below.
                            if (objViewEntry != null)
                            {
                                // An exception while reading items is swallowed here and the
                                // record is still built and added with whatever was read.
                                try
                                {
                                    NotesDocument pDoc = objViewEntry.Document;

                                    // Every item, including Body, passes through CStr, so
                                    // each field is whatever string that method makes of the
                                    // item's value.
                                    szBody = CStr(pDoc.GetItemValue("Body"));
                                    // The items are read in a fixed sequence; the order matters
                                    // when one read throws, because every field after it then
                                    // stays empty while those before it keep their values.
                                    shortname = CStr(pDoc.GetItemValue("ShortName"));
                                    szCompanyname = CStr(pDoc.GetItemValue("CompanyName"));
                                    szJoblTitle = CStr(pDoc.GetItemValue("JobTitle"));
                                    szDepartment= CStr(pDoc.GetItemValue("Department"));
                                    szlocation= CStr(pDoc.GetItemValue("Location"));
                                    szComment = CStr(pDoc.GetItemValue("Comment"));
                                    szassistent = CStr(pDoc.GetItemValue("Assistant"));
                                    szManager = CStr(pDoc.GetItemValue("Manager"));
                                    szSpouse = CStr(pDoc.GetItemValue("Spouse"));
                                    szChild = CStr(pDoc.GetItemValue("Children"));
                                    szofficephone = CStr(pDoc.GetItemValue("OfficePhoneNumber"));
                                    szofficefax = CStr(pDoc.GetItemValue("OfficeFAXPhoneNumber"));
                                    szcellphone = CStr(pDoc.GetItemValue("CellPhoneNumber"));
                                    phonenumber_6 = CStr(pDoc.GetItemValue("PhoneNumber_6"));
                                    phonenumber = CStr(pDoc.GetItemValue("PhoneNumber"));
                                    homefax = CStr(pDoc.GetItemValue("HomeFAXPhoneNumber"));
                                    website = CStr(pDoc.GetItemValue("WebSite"));
                                    officezip = CStr(pDoc.GetItemValue("Officezip"));
                                    officecountry = CStr(pDoc.GetItemValue("OfficeCountry"));
                                    zip = CStr(pDoc.GetItemValue("zip"));
                                    country = CStr(pDoc.GetItemValue("country"));
                                    birthday = CStr(pDoc.GetItemValue("Birthday"));
                                    form = CStr(pDoc.GetItemValue("Form"));
                                    homeadress = CStr(pDoc.GetItemValue("HomeAddress"));
                                    fullname = CStr(pDoc.GetItemValue("FullName"));
                                    Areacodefromloc = CStr(pDoc.GetItemValue("AreaCodeFromLoc"));
                                    MiscPhone1 = CStr(pDoc.GetItemValue("MiscPhone1"));
                                    MiscPhone2 = CStr(pDoc.GetItemValue("MiscPhone2"));
                                    MiscPhone3 = CStr(pDoc.GetItemValue("MiscPhone3"));
                                    PersPager = CStr(pDoc.GetItemValue("PersPager"));
                                    Anniversary = CStr(pDoc.GetItemValue("Anniversary"));
                                    AltFullNameSort = CStr(pDoc.GetItemValue("AltFullNameSort"));
                                    MailDomain = CStr(pDoc.GetItemValue("MailDomain"));
                                    MailSystem = CStr(pDoc.GetItemValue("MailSystem"));
                                    NameDisplayPref = CStr(pDoc.GetItemValue("NameDisplayPref"));
                                    Title = CStr(pDoc.GetItemValue("Title"));
                                    Suffix = CStr(pDoc.GetItemValue("Suffix"));
                                    Categories = CStr(pDoc.GetItemValue("Categories"));
                                    officestreetaddress = CStr(pDoc.GetItemValue("OfficeStreetAddress"));
                                    officecity = CStr(pDoc.GetItemValue("OfficeCity"));
                                    officestate = CStr(pDoc.GetItemValue("OfficeState"));
                                    streetaddress = CStr(pDoc.GetItemValue("StreetAddress"));
                                    city = CStr(pDoc.GetItemValue("City"));
                                    state = CStr(pDoc.GetItemValue("State"));
                                    firstname = CStr(pDoc.GetItemValue("FirstName"));
                                    middleinitial = CStr(pDoc.GetItemValue("MiddleInitial"));
                                    lastname = CStr(pDoc.GetItemValue("LastName"));
                                    mailadress = CStr(pDoc.GetItemValue("MailAddress"));
                                    altfullname = CStr(pDoc.GetItemValue("AltFullName"));
                                    altfullnamelanguage = CStr(pDoc.GetItemValue("AltFullNameLanguage"));
                                    InternetAddress = CStr(pDoc.GetItemValue("InternetAddress"));
                                    BusinessAddress = CStr(pDoc.GetItemValue("BusinessAddress"));
                                    // PostedDate becomes the record's szDate.
                                    msgdate = CStr(pDoc.GetItemValue("PostedDate"));

                                    plainbody = "";
                                    // Only documents that report embedded objects are scanned.
                                    // Each item whose name equals StaticStrings.fileItemName adds
                                    // the string of its first value followed by ';', so two such
                                    // items with first values "x" and "y" give "x;y;", and a
                                    // document with none leaves plainbody empty.
                                    if (pDoc.HasEmbedded)
                                    {
                                        object[] objItems1 = (object[])pDoc.Items;
                                        foreach (NotesItem objItem1 in objItems1)
                                        {
                                            if (objItem1.Name.Equals(StaticStrings.fileItemName))
                                            {
                                                object[] fileValues = (object[])objItem1.Values;
                                                // Only index 0 of each item's Values is used;
                                                // further values of the same item are not included.
                                                plainbody = plainbody + fileValues[0].ToString() + ";";
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            objViewEntry = null;
                            // currentMessageHeader is a field, not a local, so each iteration overwrites the
                            // previous reference. The earlier record stays alive through
                            // objfileList and the list view.
                            currentMessageHeader = new clsMessageHeader();

                            // no keeps the entry's 1-based position in the view, so if an entry
                            // fails and is skipped, the numbers still match view positions rather
                            // than list positions.
                            currentMessageHeader.no = j;
                            // szFrom falls back to FirstName only when FullName is exactly empty:
                            // FullName "" with FirstName "Ann" gives "Ann", while any non-empty
                            // FullName, even one of spaces, is used as it is.
                            if (fullname == "")
                            {
                                currentMessageHeader.szFrom = firstname;
                            }
                            else
                            {
                                currentMessageHeader.szFrom = fullname;
                            }
                            // The company name fills szSubject as well as CompanyName, so the
                            // subject slot of a contact record carries the company.
                            currentMessageHeader.szSubject = szCompanyname;
                            currentMessageHeader.ShortName = shortname;
                            currentMessageHeader.CompanyName = szCompanyname;
                            currentMessageHeader.JobTitle = szJoblTitle;
                            currentMessageHeader.Department = szDepartment;
                            currentMessageHeader.Location = szlocation;
                            currentMessageHeader.Comment = szComment;
                            currentMessageHeader.Assistant = szassistent;
                            currentMessageHeader.Manager = szManager;
                            currentMessageHeader.Spouse = szSpouse;
                            currentMessageHeader.Children = szChild;
                            currentMessageHeader.OfficePhoneNumber = szofficephone;
                            currentMessageHeader.OfficeFAXPhoneNumber = szofficefax;
                            currentMessageHeader.CellPhoneNumber = szcellphone;
                            currentMessageHeader.PhoneNumber_6 = phonenumber_6;
                            currentMessageHeader.PhoneNumber = phonenumber;
                            currentMessageHeader.HomeFAXPhoneNumber = homefax;
                            currentMessageHeader.WebSite = website;
                            currentMessageHeader.OfficeZIP = officezip;
                            currentMessageHeader.OfficeCountry = officecountry;
                            currentMessageHeader.Zip = zip;
                            currentMessageHeader.country = country;
                            currentMessageHeader.Birthday = birthday;
                            currentMessageHeader.Form = form;
                            currentMessageHeader.HomeAddress = homeadress;
                            currentMessageHeader.FullName = fullname;
                            currentMessageHeader.AreaCodeFromLoc = Areacodefromloc;
                            currentMessageHeader.MiscPhone1 = MiscPhone1;
                            currentMessageHeader.MiscPhone2 = MiscPhone2;
                            currentMessageHeader.MiscPhone3 = MiscPhone3;
                            currentMessageHeader.PersPager = PersPager;
                            currentMessageHeader.Anniversary = Anniversary;
                            currentMessageHeader.AltFullNameSort = AltFullNameSort;
                            currentMessageHeader.MailDomain = MailDomain;
                            currentMessageHeader.MailSystem = MailSystem;
                            currentMessageHeader.NameDisplayPref = NameDisplayPref;
                            currentMessageHeader.Title = Title;
                            currentMessageHeader.Suffix = Suffix;
                            currentMessageHeader.Categories = Categories;
                            currentMessageHeader.OfficeStreetAddress = officestreetaddress;
                            currentMessageHeader.OfficeCity = officecity;
                            currentMessageHeader.OfficeState = officestate;
                            currentMessageHeader.StreetAddress = streetaddress;
                            currentMessageHeader.City = city;
                            currentMessageHeader.State = state;
                            currentMessageHeader.FirstName = firstname;
                            currentMessageHeader.MiddleInitial = middleinitial;
                            currentMessageHeader.LastName = lastname;
                            currentMessageHeader.MailAddress = mailadress;
                            currentMessageHeader.AltFullName = altfullname;
                            currentMessageHeader.AltFullNameLanguage = altfullnamelanguage;
                            currentMessageHeader.InternetAddress = InternetAddress;
                            currentMessageHeader.BusinessAddress = BusinessAddress;
                            // htmlbody takes the CStr of the Body item, not the exported markup of
                            // extactDXLBody, and plainbody takes the joined item values gathered
                            // above rather than body text.
                            currentMessageHeader.htmlbody = szBody;
                            currentMessageHeader.plainbody = plainbody;
                            currentMessageHeader.szDate = msgdate;
                            // Every contact record gets these same constant type and attachment
                            // status strings, whatever the document holds.
                            currentMessageHeader.szTYPE = "IPF.Contact";
                            currentMessageHeader.szATTSTAT = "0x00000000";

                            // The record goes into objfileList before it is shown, so the list
                            // never lacks an item that is visible in the view.
                            objfileList.Add(currentMessageHeader);
                            if (this.itemList.InvokeRequired)
                            {
                                // Invoke is synchronous, so the delegate reads currentMessageHeader and j before
                                // the next iteration replaces them.
                                this.itemList.Invoke((MethodInvoker)delegate
                                {
                                    itemList.AddObject(currentMessageHeader);
                                    progressBar.Value = j;
                                });
                            }
                            else
                            {
                                itemList.AddObject(currentMessageHeader);
                                progressBar.Value = j;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message.ToString());
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the Body item of doc as exported markup. Returns an empty string when there is
        /// no dxlExporter or no open database, when no Body node is found, or on any failure.
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            // bodydxl stays empty unless a Body node is found, which makes the empty string the
            // result on every failure path.
            string bodydxl = "";
            try
            {
                // Both are required: db supplies the scratch document and dxlExporter turns it
                // into markup.
                if(dxlExporter!=null && db!=null)
                {
                    // A new document is created in db and only doc's Body item is copied into it,
                    // so the export contains Body alone and doc itself is never handed to the
                    // exporter.
                    NotesDocument copydoc = db.CreateDocument();
                    copydoc.CopyItem(doc.GetFirstItem("Body"), "Body");
                    string stDXL = dxlExporter.Export(copydoc);
                    // Every occurrence of the literal "<xdxl>" is stripped before the text is
                    // split into lines.
                    stDXL = stDXL.Replace("<xdxl>", "");
                    // Splitting on '\n' alone leaves any '\r' at the end of each line in place for
                    // ParseDxl to handle.
                    string[] sArryDXLData = stDXL.Split('\n');
                    TextProcessing.TextCleaner cleaner = new TextProcessing.TextCleaner();
                    // ParseDxl turns the lines into a dxlfiledataobject whose dxldata entries pair
                    // a node key with a value; only that pairing is used below.
                    dxlfiledataobject dxllinedata= cleaner.ParseDxl(sArryDXLData);
                    try
                    {
                        // The scratch document is deleted after parsing, and its own empty catch
                        // means a failed delete does not discard the parsed data.
                        copydoc.Remove(true);
                    }
                    catch { }
                    // Nodes are searched in order and the first one with key "Body" wins; any
                    // later ones are ignored.
                    if (dxllinedata != null && dxllinedata.dxldata != null)
                    {
                        foreach (NodeDataValue sinngledxlline in dxllinedata.dxldata)
                        {
                            if (sinngledxlline.Key == "Body")
                            {
                                bodydxl = sinngledxlline.Value;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {}
            return bodydxl;
        }
    }
}
