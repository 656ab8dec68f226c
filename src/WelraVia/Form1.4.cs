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
        /// record is added both to headerArrayLst and to the list view. A failure on one entry
        /// shows a message box and the loop moves on to the next entry. A failure outside the loop,
        /// such as a missing view, ends the whole import with a single message box.
        /// </summary>
        private void ImportMailSubject(string szViewName)
        {
            
            try
            {
                // The list is replaced only when it already holds records. An empty list is reused
                // as it is.
                if (headerArrayLst.Count > 0)
                {
                    headerArrayLst = new List<clsMessageHeader>();
                }
                if (_nsfNotesDB != null)
                {
                    // GetView is called only when a database is open. Without one the method does
                    // nothing.
                    NotesView mview = _nsfNotesDB.GetView(szViewName);
                    NotesViewEntryCollection objViewEntryCollection = (NotesViewEntryCollection)mview.AllEntries;
                    // When called off the UI thread, only the tree view is touched, and only
                    // through Invoke. The progress bar maximum and the stop button are set only
                    // when already on the UI thread and the view has more than 100 entries.
                    if (this.treeView1.InvokeRequired)
                    {
                        this.treeView1.Invoke((MethodInvoker)delegate { this.treeView1.Enabled = false; });
                    }
                    else if (objViewEntryCollection.Count > 100)
                    {
                        this.progressBar1.Maximum = objViewEntryCollection.Count;
                        this.btnStop.Visible = true;
                    }
                    // GetNthEntry is 1-based, so j runs from 1 to Count inclusive. The same j is
                    // used as the record number and as the progress value.
                    for (int j = 1; j <= objViewEntryCollection.Count; j++)
                    {
                        // The stop flag is checked once before each entry. Records added before
                        // the stop stay in the list and the view.
                        if (this.bStop)
                        {
                            break;
                        }
                        string szBody = "";
                        string szplain = "";
                       
                        try
                        {
                            NotesViewEntry objViewEntry = objViewEntryCollection.GetNthEntry(j);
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

                            // A null entry still yields a record, with every field left as an
                            // empty string.
                            if (objViewEntry != null)
                            {
                                // Any failure while reading items is swallowed here. Fields read
                                // before the failure keep their values, and the rest stay empty,
                                // so a partly filled record is still added.
                                try
                                {
                                    NotesDocument pDoc = objViewEntry.Document;

                                    // Every item, including Body, passes through extactbody, so
                                    // each field is whatever string that method makes of the
                                    // item's value.
                                    szBody = extactbody(pDoc.GetItemValue("Body"));
                                    shortname = extactbody(pDoc.GetItemValue("ShortName"));
                                    szCompanyname = extactbody(pDoc.GetItemValue("CompanyName"));
                                    szJoblTitle = extactbody(pDoc.GetItemValue("JobTitle"));
                                    szDepartment= extactbody(pDoc.GetItemValue("Department"));
                                    szlocation= extactbody(pDoc.GetItemValue("Location"));
                                    szComment = extactbody(pDoc.GetItemValue("Comment"));
                                    szassistent = extactbody(pDoc.GetItemValue("Assistant"));
                                    szManager = extactbody(pDoc.GetItemValue("Manager"));
                                    szSpouse = extactbody(pDoc.GetItemValue("Spouse"));
                                    szChild = extactbody(pDoc.GetItemValue("Children"));
                                    szofficephone = extactbody(pDoc.GetItemValue("OfficePhoneNumber"));
                                    szofficefax = extactbody(pDoc.GetItemValue("OfficeFAXPhoneNumber"));
                                    szcellphone = extactbody(pDoc.GetItemValue("CellPhoneNumber"));
                                    phonenumber_6 = extactbody(pDoc.GetItemValue("PhoneNumber_6"));
                                    phonenumber = extactbody(pDoc.GetItemValue("PhoneNumber"));
                                    homefax = extactbody(pDoc.GetItemValue("HomeFAXPhoneNumber"));
                                    website = extactbody(pDoc.GetItemValue("WebSite"));
                                    officezip = extactbody(pDoc.GetItemValue("Officezip"));
                                    officecountry = extactbody(pDoc.GetItemValue("OfficeCountry"));
                                    zip = extactbody(pDoc.GetItemValue("zip"));
                                    country = extactbody(pDoc.GetItemValue("country"));
                                    birthday = extactbody(pDoc.GetItemValue("Birthday"));
                                    form = extactbody(pDoc.GetItemValue("Form"));
                                    homeadress = extactbody(pDoc.GetItemValue("HomeAddress"));
                                    fullname = extactbody(pDoc.GetItemValue("FullName"));
                                    Areacodefromloc = extactbody(pDoc.GetItemValue("AreaCodeFromLoc"));
                                    MiscPhone1 = extactbody(pDoc.GetItemValue("MiscPhone1"));
                                    MiscPhone2 = extactbody(pDoc.GetItemValue("MiscPhone2"));
                                    MiscPhone3 = extactbody(pDoc.GetItemValue("MiscPhone3"));
                                    PersPager = extactbody(pDoc.GetItemValue("PersPager"));
                                    Anniversary = extactbody(pDoc.GetItemValue("Anniversary"));
                                    AltFullNameSort = extactbody(pDoc.GetItemValue("AltFullNameSort"));
                                    MailDomain = extactbody(pDoc.GetItemValue("MailDomain"));
                                    MailSystem = extactbody(pDoc.GetItemValue("MailSystem"));
                                    NameDisplayPref = extactbody(pDoc.GetItemValue("NameDisplayPref"));
                                    Title = extactbody(pDoc.GetItemValue("Title"));
                                    Suffix = extactbody(pDoc.GetItemValue("Suffix"));
                                    Categories = extactbody(pDoc.GetItemValue("Categories"));
                                    officestreetaddress = extactbody(pDoc.GetItemValue("OfficeStreetAddress"));
                                    officecity = extactbody(pDoc.GetItemValue("OfficeCity"));
                                    officestate = extactbody(pDoc.GetItemValue("OfficeState"));
                                    streetaddress = extactbody(pDoc.GetItemValue("StreetAddress"));
                                    city = extactbody(pDoc.GetItemValue("City"));
                                    state = extactbody(pDoc.GetItemValue("State"));
                                    firstname = extactbody(pDoc.GetItemValue("FirstName"));
                                    middleinitial = extactbody(pDoc.GetItemValue("MiddleInitial"));
                                    lastname = extactbody(pDoc.GetItemValue("LastName"));
                                    mailadress = extactbody(pDoc.GetItemValue("MailAddress"));
                                    altfullname = extactbody(pDoc.GetItemValue("AltFullName"));
                                    altfullnamelanguage = extactbody(pDoc.GetItemValue("AltFullNameLanguage"));
                                    InternetAddress = extactbody(pDoc.GetItemValue("InternetAddress"));
                                    BusinessAddress = extactbody(pDoc.GetItemValue("BusinessAddress"));
                                    msgdate = extactbody(pDoc.GetItemValue("PostedDate"));

                                    plainbody = "";
                                    // Only documents with embedded objects are scanned. The first
                                    // value of each $FILE item is appended with a trailing
                                    // separator, so two attachments give "a.pdf;b.doc;".
                                    if (pDoc.HasEmbedded)
                                    {
                                        object[] objItems1 = (object[])pDoc.Items;
                                        foreach (NotesItem objItem1 in objItems1)
                                        {
                                            // The comparison is case-sensitive and ordinal, so the
                                            // item name has to be exactly "$FILE".
                                            if (objItem1.Name.Equals("$FILE"))
                                            {
                                                object[] str11 = (object[])objItem1.Values;
                                                plainbody = plainbody + str11[0].ToString() + ";";
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The entry reference is dropped here because the record below is
                            // built only from the strings already read.
                            objViewEntry = null;
                            // mObjet is a field, not a local, so each iteration overwrites the
                            // previous reference. The earlier record stays alive through
                            // headerArrayLst and the list view.
                            mObjet = new clsMessageHeader();

                            mObjet.no = j;
                            // The display sender falls back to the first name when FullName is
                            // empty. If both are empty, szFrom is empty.
                            if (fullname == "")
                            {
                                mObjet.szFrom = firstname;
                            }
                            else
                            {
                                mObjet.szFrom = fullname;
                            }
                            // The subject column carries the company name, so contacts sort and
                            // display by company in the subject column.
                            mObjet.szSubject = szCompanyname;
                            mObjet.ShortName = shortname;
                            mObjet.CompanyName = szCompanyname;
                            mObjet.JobTitle = szJoblTitle;
                            mObjet.Department = szDepartment;
                            mObjet.Location = szlocation;
                            mObjet.Comment = szComment;
                            mObjet.Assistant = szassistent;
                            mObjet.Manager = szManager;
                            mObjet.Spouse = szSpouse;
                            mObjet.Children = szChild;
                            mObjet.OfficePhoneNumber = szofficephone;
                            mObjet.OfficeFAXPhoneNumber = szofficefax;
                            mObjet.CellPhoneNumber = szcellphone;
                            mObjet.PhoneNumber_6 = phonenumber_6;
                            mObjet.PhoneNumber = phonenumber;
                            mObjet.HomeFAXPhoneNumber = homefax;
                            mObjet.WebSite = website;
                            mObjet.OfficeZIP = officezip;
                            mObjet.OfficeCountry = officecountry;
                            mObjet.Zip = zip;
                            mObjet.country = country;
                            mObjet.Birthday = birthday;
                            mObjet.Form = form;
                            mObjet.HomeAddress = homeadress;
                            mObjet.FullName = fullname;
                            mObjet.AreaCodeFromLoc = Areacodefromloc;
                            mObjet.MiscPhone1 = MiscPhone1;
                            mObjet.MiscPhone2 = MiscPhone2;
                            mObjet.MiscPhone3 = MiscPhone3;
                            mObjet.PersPager = PersPager;
                            mObjet.Anniversary = Anniversary;
                            mObjet.AltFullNameSort = AltFullNameSort;
                            mObjet.MailDomain = MailDomain;
                            mObjet.MailSystem = MailSystem;
                            mObjet.NameDisplayPref = NameDisplayPref;
                            mObjet.Title = Title;
                            mObjet.Suffix = Suffix;
                            mObjet.Categories = Categories;
                            mObjet.OfficeStreetAddress = officestreetaddress;
                            mObjet.OfficeCity = officecity;
                            mObjet.OfficeState = officestate;
                            mObjet.StreetAddress = streetaddress;
                            mObjet.City = city;
                            mObjet.State = state;
                            mObjet.FirstName = firstname;
                            mObjet.MiddleInitial = middleinitial;
                            mObjet.LastName = lastname;
                            mObjet.MailAddress = mailadress;
                            mObjet.AltFullName = altfullname;
                            mObjet.AltFullNameLanguage = altfullnamelanguage;
                            mObjet.InternetAddress = InternetAddress;
                            mObjet.BusinessAddress = BusinessAddress;
                            mObjet.htmlbody = szBody;
                            mObjet.plainbody = szplain;
                            mObjet.szDate = msgdate;
                            // Every record is marked as a contact with an all-zero attachment
                            // status, whatever the document actually holds.
                            mObjet.szTYPE = "IPF.Contact";
                            mObjet.szATTSTAT = "0x00000000";

                            // The record goes into headerArrayLst before it is shown, so the list
                            // never lacks an item that is visible in the view.
                            headerArrayLst.Add(mObjet);
                            if (this.ObjectListview1.InvokeRequired)
                            {
                                // Invoke is synchronous, so the delegate reads mObjet and j before
                                // the next iteration replaces them.
                                this.ObjectListview1.Invoke((MethodInvoker)delegate
                                {
                                    ObjectListview1.AddObject(mObjet);
                                    progressBar1.Value = j;
                                });
                            }
                            else
                            {
                                ObjectListview1.AddObject(mObjet);
                                progressBar1.Value = j;
                            }
                        }
                        catch (Exception ex)
                        {
                            // This catch covers a single entry only, so one bad document costs one
                            // message box and no more.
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
        /// no exporter or no open database, when no Body node is found, or on any failure.
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            string bodydxl = "";
            try
            {
                if(exporter!=null && _nsfNotesDB!=null)
                {
                    // Body is copied into a fresh document so that the export holds only that
                    // item, not the rest of doc.
                    NotesDocument copydoc = _nsfNotesDB.CreateDocument();
                    // GetFirstItem takes only the first item named Body. Any further Body items on
                    // doc are not copied.
                    copydoc.CopyItem(doc.GetFirstItem("Body"), "Body");
                    string stDXL = exporter.Export(copydoc);
                    // The marker is stripped before splitting so it does not appear in any line
                    // handed to the parser.
                    stDXL = stDXL.Replace("<xdxl>", "");
                    // The text is split on '\n' only, so lines that end in "\r\n" keep their '\r'.
                    string[] sArryDXLData = stDXL.Split('\n');
                    ForwardDNsInCC.Class1 cls1 = new ForwardDNsInCC.Class1();
                    dxlfiledataobject dxllinedata= cls1.fnProcessXML(sArryDXLData);
                    try
                    {
                        // The temporary document is removed once the markup is in hand. A failure
                        // to remove it is ignored so that the parsed result is still returned.
                        copydoc.Remove(true);
                    }
                    catch { }
                    if (dxllinedata != null && dxllinedata.dxldata != null)
                    {
                        foreach (NodeDataValue sinngledxlline in dxllinedata.dxldata)
                        {
                            // The first node keyed "Body" wins, and any later ones are ignored.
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
