/*
 * Exports the documents of one named Notes view as contacts, in one of four output forms chosen by
 * the form's contactFormat field. Each entry is read by its position in the view, and 54 named
 * items are copied into local strings. Those strings are then written as a quoted text row, added
 * as a contact to a folder, or saved as one contact file per entry. The method relies on form
 * fields that must be set before it runs: database, contactFormat, SoftwareAs, destPath's folder,
 * selectedFolder, tempPath and abortFlag. The progress maximum is fixed before the loop, the
 * status label and bar advance after every entry, and the text writer is closed only after the
 * loop.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using Aspose.Email.Mapi;
using Domino;

namespace WelraVia
{
    /// <summary>
    /// Save Form
    /// </summary>
    public partial class SaveData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Exports every entry of the named view in the format selected by contactFormat. ".vcf"
        /// appends one quoted line per entry to destPath + ".txt". ".pff" adds a contact to
        /// selectedFolder. ".vcf2.1" and ".vcf3.0" save one contact file per entry under the folder
        /// destPath. Any other contactFormat value only advances the progress display. When database is
        /// null nothing is written and the progress bar is left untouched.
        /// </summary>
        private void ExportViewEntries(string ViewName, string destPath)
        {
            // An exception at this level, including one from opening the view or the text file,
            // is passed on to the caller, which reports it when the export ends.
            try
            {
                // line is a scratch buffer used only by the ".vcf" form. It first holds the header
                // and is then overwritten with each entry's row, so no text from one entry reaches
                // the next.
                string line = "";
                // The text file goes to the working directory unless destPath already carries a
                // path. For example, destPath "C:\Out\names" gives "C:\Out\names.txt".
                string textFile = destPath + ".txt";
                // Stays 0 for an empty view, so the loop below never runs.
                int nMatches = 0;

                // When this test fails the method falls straight through to its end and returns
                // normally. No text file is created, the status label keeps its old text, and no
                // exception reaches the caller.
                if (database != null)
                {
                    // The view is looked up by name. If it cannot be obtained, the next line
                    // throws and the outer catch passes the error on.
                    NotesView View = database.GetView(ViewName);
                    // The collection is fetched once. Its Count sets the loop bound, and every
                    // GetNthEntry call below reads from this same object, so the bound and the
                    // positions refer to the same collection.
                    NotesViewEntryCollection EntryColl = View.AllEntries;

                    // The text file is opened once for the whole view, and the header line is
                    // written before any entry. With an empty view the file holds only this
                    // header.
                    if (contactFormat == ".vcf")
                    {
                        // logWriter is a field of the form, so it is shared by every call that
                        // writes this format. It is closed only after the loop.
                        logWriter = new StreamWriter(textFile);
                        // The header is a single fixed line. It is followed by CR LF and then by
                        // one row per exported entry. The file therefore holds the header and at
                        // most nMatches rows, and fewer when entries fail or a stop occurs.
                        line = @"BEGIN:VCARD";
                        line += Environment.NewLine;
                        // Write is used rather than WriteLine, so every line ending in this file
                        // comes from the Environment.NewLine appended to line.
                        logWriter.Write(line);
                    }

                    // Only when SoftwareAs equals "Premium" is the count capped at 30. A view with
                    // 120 entries then exports entries 1 to 30, and a view with 12 exports all 12.
                    // Every other value exports the full count.
                    if (SoftwareAs == "Premium")
                    {
                        // nMatches is worked out once, before the loop, and is never recomputed.
                        // The loop bound does not follow any later change in the number of
                        // entries.
                        if (EntryColl.Count > 30)
                        {
                            // A view of exactly 30 entries takes the else branch and gets the same
                            // value, so the cap only changes the outcome for views of 31 or more
                            // entries.
                            nMatches = 30;
                        }
                        else
                        {
                            // A view of 30 entries or fewer keeps its real count. An empty view
                            // gives 0 here, and the loop is skipped.
                            nMatches = EntryColl.Count;
                        }
                    }
                    else
                    {
                        // Any SoftwareAs value other than the exact string "Premium" reaches this
                        // branch. String == compares ordinally and is case-sensitive, so "premium"
                        // is not capped.
                        nMatches = EntryColl.Count;
                    }

                    // The export may run off the UI thread, so the maximum is set through Invoke
                    // when required. It must be set before the loop so that each progressBar.Value
                    // below stays within 0..nMatches.
                    if (progressBar.InvokeRequired)
                    {
                        // Invoke waits until the UI thread has run the delegate, so Maximum is in
                        // place before the loop's first Value assignment. The delegate captures
                        // nMatches, which does not change after this point.
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = nMatches; }));
                    }
                    else
                    {
                        // The direct path is taken when the method already runs on the thread that
                        // created progressBar. With nMatches 0 the maximum becomes 0, and because
                        // the loop does not run, Value is never assigned.
                        progressBar.Maximum = nMatches;
                    }

                    // Notes view entry positions start at 1, so the loop runs from 1 to nMatches
                    // inclusive. eCnt also numbers the output file names and the temporary
                    // attachment folders.
                    for (int eCnt = 1; eCnt <= nMatches; eCnt++)
                    {
                        // As in the mail export, a stop takes effect before the next entry.
                        if (abortFlag == 1)
                        {
                            // Leaving here skips the status update for the current position, so
                            // the label and the bar stay on the last entry visited. For the ".vcf"
                            // form, the code after the loop still runs and closes the writer.
                            break;
                        }
                        // body is declared once per pass and outside the inner try. Every entry
                        // therefore starts with an empty body, and a body that fails to read stays
                        // empty instead of keeping the previous entry's text.
                        string body = "";

                        // A failure anywhere in one entry drops the rest of that entry and moves
                        // on to the next. It can come from reading the document or from
                        // saving. A failed entry writes no line, adds no contact and saves no
                        // file, but it is still counted in the status text.
                        try
                        {
                            // Looked up by position on every pass, so the entry order is the
                            // view's current order.
                            NotesViewEntry Entry = EntryColl.GetNthEntry(eCnt);

                            // All these locals are created anew on each pass with an empty value.
                            // An item the document lacks, or one not reached before an exception,
                            // leaves its column empty rather than carrying text over from the
                            // entry before.
                            string fullname = "";
                            string companyname = "";
                            string jobtitle = "";
                            string depname = "";
                            string homeaddress = "";
                            string messageText = "";
                            string child1 = "";
                            string child2 = "";
                            string spousename = "";
                            string children = "";
                            string workphone = "";
                            string fax = "";
                            string car = "";
                            string workphone2 = "";
                            string homephone = "";
                            string homefax = "";
                            string homepage = "";
                            string workzip = "";
                            string workcountry = "";
                            string homezip = "";
                            string homecountry = "";
                            string birthday = "";
                            string email1 = "";
                            string email2 = "";
                            string first = "";
                            // child1 to child5 are read only for the ".vcf" text row. The three
                            // contact forms build the children list from children alone.
                            string child3 = "";
                            string phone1 = "";
                            string child4 = "";
                            string child5 = "";
                            string pager = "";
                            string anniversary = "";
                            // othername, spouse, emailAdrs, WebUID and extra1 to extra4 appear
                            // only as columns of the ".vcf" text row. None of them is set on a
                            // contact in the other forms.
                            string othername = "";
                            string spouse = "";
                            string emailAdrs = "";
                            string WebUID = "";
                            string initial = "";
                            string last = "";
                            string extra1 = "";
                            string workStreet = "";
                            string workCity = "";
                            string workState = "";
                            string homeStreet = "";
                            string homeCity = "";
                            string homeState = "";
                            // givenName is also the file-name fallback in the two per-file forms
                            // when first is empty.
                            string givenName = "";
                            string middleInitial = "";
                            string surname = "";
                            string homeAddress2 = "";
                            string extra2 = "";
                            string extra3 = "";
                            string otherAdrs = "";
                            string workAdrs = "";
                            string extra4 = "";
                            string attachmentNames = "";

                            // Doc is used again after the field reads, by the HasEmbedded test and
                            // by the attachment loops of all three contact forms. Those loops
                            // therefore see the same document the fields came from.
                            NotesDocument Doc = Entry.Document;

                            if (Entry != null)
                            {
                                try
                                {
                                    // Every field starts as an empty string. An exception partway
                                    // through this block leaves all later fields empty but still
                                    // lets the entry be written with what was read so far.
                                    body = createString(Doc.GetItemValue("Body"));
                                    // ZFullName fills fullname, which is the first text column. In
                                    // the contact forms it becomes the contact's nickname, and no
                                    // other contact property receives it.
                                    fullname = createString(Doc.GetItemValue("ZFullName"));
                                    companyname = createString(Doc.GetItemValue("ZCompanyName"));
                                    jobtitle = createString(Doc.GetItemValue("ZJobTitle"));
                                    depname = createString(Doc.GetItemValue("ZDepartmentName"));
                                    // HomeAddress, without the Z prefix, fills homeaddress (column
                                    // 5). The similarly named ZHomeAddress is read further down
                                    // into homeAddress2 (column 48). A change to either item name
                                    // has to go to the matching local.
                                    homeaddress = createString(Doc.GetItemValue("HomeAddress"));
                                    // ZMessageText fills messageText, the sixth text column. In
                                    // the contact forms it ends up as the body only when the Body
                                    // item read above is empty.
                                    messageText = createString(Doc.GetItemValue("ZMessageText"));
                                    child1 = createString(Doc.GetItemValue("Zchild1"));
                                    child2 = createString(Doc.GetItemValue("Zchild2"));
                                    // ZSpouseName is read here into spousename and read again
                                    // below into spouse. The two locals therefore always hold the
                                    // same text, and the text row repeats it in columns 9 and 33.
                                    spousename = createString(Doc.GetItemValue("ZSpouseName"));
                                    // ZChildren is a single text value that the contact forms
                                    // split on commas. The separate child1 to child5 items are not
                                    // merged into it.
                                    children = createString(Doc.GetItemValue("ZChildren"));
                                    workphone = createString(Doc.GetItemValue("ZWorkPhone"));
                                    // ZFaxNumber goes to the business fax entry under
                                    // ElectronicAddresses in the contact forms, not to a
                                    // Telephones property.
                                    fax = createString(Doc.GetItemValue("ZFaxNumber"));
                                    car = createString(Doc.GetItemValue("ZCarPhone"));
                                    workphone2 = createString(Doc.GetItemValue("ZWorkPhone2"));
                                    homephone = createString(Doc.GetItemValue("ZHomePhone"));
                                    // HomeFAXPhoneNumber is one of the few items read without the
                                    // Z prefix. It feeds the home fax entry under
                                    // ElectronicAddresses.
                                    homefax = createString(Doc.GetItemValue("HomeFAXPhoneNumber"));
                                    homepage = createString(Doc.GetItemValue("ZHomePage"));
                                    // ZWorkZIP and ZWorkCountry are read here, while ZWorkStreet,
                                    // ZWorkCity and ZWorkState come later. In the contact forms,
                                    // all five land on the same work address.
                                    workzip = createString(Doc.GetItemValue("ZWorkZIP"));
                                    workcountry = createString(Doc.GetItemValue("ZWorkCountry"));
                                    // ZHomeZIP and ZHomeCountry pair with ZHomeStreet, ZHomeCity
                                    // and ZHomeState read later. All five set parts of the same
                                    // home address in the contact forms.
                                    homezip = createString(Doc.GetItemValue("ZHomeZIP"));
                                    homecountry = createString(Doc.GetItemValue("ZHomeCountry"));
                                    // ZBirthday is kept as text here. Only the contact forms try
                                    // to turn it into a date, and the text row writes it exactly
                                    // as read.
                                    birthday = createString(Doc.GetItemValue("ZBirthday"));
                                    // The two numbered e-mail items differ in case, ZEmailAddress1
                                    // and ZEMailAddress2. Their names are passed exactly as
                                    // written.
                                    email1 = createString(Doc.GetItemValue("ZEmailAddress1"));
                                    email2 = createString(Doc.GetItemValue("ZEMailAddress2"));
                                    // Zfirstname fills first. In the contact forms it is the given
                                    // name unless FirstName is set, and in the two per-file forms
                                    // it is the first choice for the file name.
                                    first = createString(Doc.GetItemValue("Zfirstname"));
                                    child3 = createString(Doc.GetItemValue("Zchild3"));
                                    // ZPhone fills phone1, which the contact forms store only as
                                    // the TTY/TDD number.
                                    phone1 = createString(Doc.GetItemValue("ZPhone"));
                                    child4 = createString(Doc.GetItemValue("Zchild4"));
                                    child5 = createString(Doc.GetItemValue("Zchild5"));
                                    pager = createString(Doc.GetItemValue("ZPager"));
                                    anniversary = createString(Doc.GetItemValue("ZAnniversary"));
                                    othername = createString(Doc.GetItemValue("ZOtherName"));
                                    spouse = createString(Doc.GetItemValue("ZSpouseName"));
                                    // ZEmailAddress, without a digit, fills emailAdrs, column 34,
                                    // which is separate from the two numbered addresses. It is not
                                    // copied into Email1 or Email2.
                                    emailAdrs = createString(Doc.GetItemValue("ZEmailAddress"));
                                    // ZWebUID fills WebUID, column 35. It is written only to the
                                    // text row.
                                    WebUID = createString(Doc.GetItemValue("ZWebUID"));
                                    // ZMiddleName fills the local named initial, which the contact
                                    // forms store as Initials unless MiddleInitial is set.
                                    initial = createString(Doc.GetItemValue("ZMiddleName"));
                                    last = createString(Doc.GetItemValue("ZLastName"));
                                    extra1 = createString(Doc.GetItemValue("ZExtra1"));
                                    workStreet = createString(Doc.GetItemValue("ZWorkStreet"));
                                    workCity = createString(Doc.GetItemValue("ZWorkCity"));
                                    workState = createString(Doc.GetItemValue("ZWorkState"));
                                    homeStreet = createString(Doc.GetItemValue("ZHomeStreet"));
                                    homeCity = createString(Doc.GetItemValue("ZHomeCity"));
                                    homeState = createString(Doc.GetItemValue("ZHomeState"));
                                    // FirstName, MiddleInitial and LastName are read here without
                                    // the Z prefix into givenName, middleInitial and surname,
                                    // columns 45 to 47 of the text row.
                                    givenName = createString(Doc.GetItemValue("FirstName"));
                                    middleInitial = createString(Doc.GetItemValue("MiddleInitial"));
                                    surname = createString(Doc.GetItemValue("LastName"));
                                    // ZHomeAddress fills homeAddress2, column 48, which is
                                    // distinct from the HomeAddress item in column 5.
                                    homeAddress2 = createString(Doc.GetItemValue("ZHomeAddress"));
                                    extra2 = createString(Doc.GetItemValue("ZExtra2"));
                                    extra3 = createString(Doc.GetItemValue("ZExtra3"));
                                    // ZOtherAddress and ZWorkAddress hold whole-address text for
                                    // the other and work addresses. The work street, city, state,
                                    // zip and country come from their own items above.
                                    otherAdrs = createString(Doc.GetItemValue("ZOtherAddress"));
                                    workAdrs = createString(Doc.GetItemValue("ZWorkAddress"));
                                    // This is the last read in the block, so an exception in any
                                    // earlier read also leaves extra4 empty.
                                    extra4 = createString(Doc.GetItemValue("ZExtra4"));
                                    // The attachment loops below append each attachment name to
                                    // attachmentNames, followed by ";".
                                    attachmentNames = "";
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                            // These four branches keep their own copies of the field mapping. A
                            // field added or renamed in one branch has to be changed in the others
                            // as well.
                            if (contactFormat == ".vcf")
                            {
                                // The columns follow the declaration order of the fields above, 53
                                // quoted values separated by commas. Moving or inserting a column
                                // shifts every later column for whatever reads the file. An entry
                                // whose fields are all empty gives 53 pairs of empty quotes.
                                line = "\"" + fullname + "\",\"" + companyname + "\",\"" +
                                jobtitle + "\",\"" + depname + "\",\"" + homeaddress + "\",\"" +
                                messageText + "\",\"" + child1 + "\",\"" + child2 + "\",\"" + spousename + "\",\"" + children + "\",\"" +
                                workphone + "\",\"" + fax + "\",\"" + car + "\",\"" + workphone2 + "\",\"" +
                                homephone + "\",\"" + homefax + "\",\"" + homepage + "\",\"" + workzip + "\",\"" +
                                workcountry + "\",\"" + homezip + "\",\"" + homecountry + "\",\"" + birthday + "\",\"" + email1 + "\",\"" +
                                email2 + "\",\"" + first + "\",\"" + child3 + "\",\"" + phone1 + "\",\"" +
                                child4 + "\",\"" + child5 + "\",\"" + pager + "\",\"" + anniversary + "\",\"" +
                                othername + "\",\"" + spouse + "\",\"" + emailAdrs + "\",\"" +
                                WebUID + "\",\"" + initial + "\",\"" + last + "\",\"" + extra1 + "\",\"" + workStreet + "\",\"" + workCity + "\",\"" +
                                workState + "\",\"" + homeStreet + "\",\"" + homeCity + "\",\"" + homeState + "\",\"" + givenName + "\",\"" +
                                middleInitial + "\",\"" + surname + "\",\"" + homeAddress2 + "\",\"" + extra2 + "\",\"" + extra3 + "\",\"" + otherAdrs + "\",\"" +
                                workAdrs + "\",\"" + extra4 + "\"";
                                // Environment.NewLine is CR LF on Windows, so each entry ends in
                                // CR LF.
                                line += Environment.NewLine;

                                // Write goes through the StreamWriter's buffer, so rows reach the
                                // file when the buffer fills or when the writer is closed after
                                // the loop.
                                logWriter.Write(line);
                            }
                            else if (contactFormat == ".pff")
                            {
                                // Each property is set only when its text is non-empty, so empty
                                // fields keep whatever the new contact starts with. Later
                                // assignments to the same property win. homeAddress2 replaces
                                // homeaddress, givenName replaces first, middleInitial replaces
                                // initial, surname replaces last, and body replaces messageText as
                                // the body.
                                MapiContact contact = new MapiContact();

                                if (fullname != "")
                                {
                                    // fullname is stored only as the nickname. The given name,
                                    // initials and surname are filled from separate items further
                                    // down.
                                    contact.NameInfo.Nickname = fullname;
                                }

                                if (companyname != "")
                                {
                                    contact.ProfessionalInfo.CompanyName = companyname;
                                }

                                if (jobtitle != "")
                                {
                                    contact.ProfessionalInfo.Title = jobtitle;
                                }

                                if (depname != "")
                                {
                                    contact.ProfessionalInfo.DepartmentName = depname;
                                }

                                if (homeaddress != "")
                                {
                                    // homeaddress sets the whole home address text. homeStreet,
                                    // homeCity, homeState, homezip and homecountry set its parts
                                    // separately below.
                                    contact.PhysicalAddresses.HomeAddress.Address = homeaddress;
                                }

                                if (messageText != "")
                                {
                                    contact.Body = messageText;
                                }

                                if (spousename != "")
                                {
                                    contact.PersonalInfo.SpouseName = spousename;
                                }

                                // children is the only source of the contact's children. An empty
                                // piece between two commas, as in "Ann,,Bob", stays in the array
                                // as an empty string.
                                if (children != "")
                                {
                                    // Split keeps any spaces around the commas. For example, "Ann,
                                    // Bob" gives "Ann" and " Bob".
                                    contact.PersonalInfo.Children = children.Split(',');
                                }

                                if (workphone != "")
                                {
                                    contact.Telephones.BusinessTelephoneNumber = workphone;
                                }

                                if (fax != "")
                                {
                                    // Both fax numbers go under ElectronicAddresses, business here
                                    // and home further down, not under Telephones.
                                    contact.ElectronicAddresses.BusinessFax.FaxNumber = fax;
                                }

                                if (car != "")
                                {
                                    contact.Telephones.CarTelephoneNumber = car;
                                }

                                if (workphone2 != "")
                                {
                                    contact.Telephones.Business2TelephoneNumber = workphone2;
                                }

                                if (homephone != "")
                                {
                                    contact.Telephones.HomeTelephoneNumber = homephone;
                                }

                                if (homefax != "")
                                {
                                    contact.ElectronicAddresses.HomeFax.FaxNumber = homefax;
                                }

                                if (homepage != "")
                                {
                                    contact.PersonalInfo.PersonalHomePage = homepage;
                                }

                                if (workzip != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.PostalCode = workzip;
                                }

                                if (workcountry != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Country = workcountry;
                                }

                                if (homezip != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.PostalCode = homezip;
                                }

                                if (homecountry != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Country = homecountry;
                                }

                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate))
                                {
                                    // DateTime.TryParse uses the current culture; text it cannot
                                    // read leaves the birthday unset and the contact is still
                                    // exported.
                                    contact.Events.Birthday = birthdayDate;
                                }

                                if (email1 != "")
                                {
                                    contact.ElectronicAddresses.Email1.EmailAddress = email1;
                                }

                                if (email2 != "")
                                {
                                    contact.ElectronicAddresses.Email2.EmailAddress = email2;
                                }

                                if (first != "")
                                {
                                    contact.NameInfo.GivenName = first;
                                }

                                if (phone1 != "")
                                {
                                    contact.Telephones.TtyTddPhoneNumber = phone1;
                                }

                                if (pager != "")
                                {
                                    contact.Telephones.PagerTelephoneNumber = pager;
                                }

                                // An anniversary that does not parse is skipped in the same way as
                                // the birthday. The two dates are handled independently, so one
                                // can be set without the other.
                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate))
                                {
                                    contact.Events.WeddingAnniversary = anniversaryDate;
                                }

                                if (initial != "")
                                {
                                    contact.NameInfo.Initials = initial;
                                }

                                if (last != "")
                                {
                                    contact.NameInfo.Surname = last;
                                }

                                if (workStreet != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                }

                                if (workCity != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.City = workCity;
                                }

                                if (workState != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                }

                                if (homeStreet != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                }

                                if (homeCity != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                }

                                if (homeState != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                }

                                if (givenName != "")
                                {
                                    // Runs after first, so a non-empty givenName overrides the
                                    // given name set from first.
                                    contact.NameInfo.GivenName = givenName;
                                }

                                if (middleInitial != "")
                                {
                                    contact.NameInfo.Initials = middleInitial;
                                }

                                if (surname != "")
                                {
                                    contact.NameInfo.Surname = surname;
                                }

                                if (homeAddress2 != "")
                                {
                                    // Runs after homeaddress, so a non-empty homeAddress2 becomes
                                    // the home address.
                                    contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                }

                                if (otherAdrs != "")
                                {
                                    // otherAdrs sets only the other address's full text. No
                                    // street, city or zip items are read for that address.
                                    contact.PhysicalAddresses.OtherAddress.Address = otherAdrs;
                                }

                                if (workAdrs != "")
                                {
                                    // workAdrs sets the whole work address text. The street, city,
                                    // state, zip and country were already set on the same work
                                    // address above.
                                    contact.PhysicalAddresses.WorkAddress.Address = workAdrs;
                                }

                                if (body != "")
                                {
                                    // Runs after messageText, so a non-empty body becomes the body.
                                    contact.Body = body;
                                }

                                // Only documents that report embedded objects are scanned for
                                // attachment items. Other documents are exported without
                                // attachments.
                                if (Doc.HasEmbedded)
                                {
                                    // Every item of the document is walked and tested by name, so
                                    // the work grows with the number of items, not with the number
                                    // of attachments.
                                    Array items = (Array)Doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        // Only items named StaticStrings.fileItemName are treated as
                                        // attachments. From each one, only its first value is
                                        // used, as the attachment name.
                                        if (item.Name.Equals(StaticStrings.fileItemName))
                                        {
                                            // Values is cast to Array, and only index 0 is read.
                                            // An item with no values makes GetValue(0) throw
                                            // outside the attachment try. That ends the whole
                                            // entry through the per-entry catch, so the contact is
                                            // not added.
                                            Array varValues = (Array)item.Values;
                                            attachmentNames = attachmentNames + varValues.GetValue(0) + ";";
                                            // Each entry gets its own folder, tempPath followed by
                                            // eCnt, so attachments with the same name in different
                                            // entries do not overwrite each other. For example,
                                            // eCnt 7 gives tempPath + "7". CreateDirectory does
                                            // nothing if the folder already exists.
                                            string attachmentFolder = tempPath + eCnt.ToString();
                                            // CreateDirectory sits outside the attachment try. A
                                            // folder that cannot be created therefore ends the
                                            // whole entry rather than just this attachment.
                                            System.IO.Directory.CreateDirectory(attachmentFolder);
                                            // GetFileName keeps only the last path part of the
                                            // stored name, so the extracted file always lands
                                            // directly inside the entry's folder.
                                            string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(varValues.GetValue(0).ToString());
                                            {
                                                try
                                                {
                                                    // If extracting, reading or adding the file fails,
                                                    // only this attachment is left out and the contact
                                                    // is still exported.
                                                    Doc.GetAttachment(varValues.GetValue(0).ToString()).ExtractFile(attachmentFile);
                                                    // The extracted copy is read back in full with
                                                    // File.ReadAllBytes and handed to the contact, with
                                                    // its full path string as the first argument.
                                                    contact.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                }

                                // Runs only after all fields and attachments are set. Changes to
                                // the contact after this point do not reach the folder.
                                selectedFolder.AddMapiMessageItem(contact);
                            }
                            else if (contactFormat == ".vcf2.1")
                            {
                                // The file name comes from first, or from givenName when first is
                                // empty. It is stripped by RemoveSpecialCharacters before use.
                                string subjname = first;
                                // The fallback test runs on the raw text of first, before
                                // RemoveSpecialCharacters. A first name that is non-empty before
                                // cleaning is used even if cleaning changes it.
                                if (subjname == "")
                                {
                                    subjname = givenName;
                                }
                                // Cleaning happens before the length test below, so the
                                // 250-character limit is measured on the cleaned name.
                                subjname = RemoveSpecialCharacters(subjname);
                                // The eCnt suffix keeps names distinct when several contacts share
                                // a name or have none. For example, two "Ann" entries at positions
                                // 3 and 9 give "Ann_3.msg" and "Ann_9.msg". An empty name gives
                                // "_3.msg".
                                string fileName = destPath + "\\" + subjname + "_" + eCnt.ToString() + ".msg";

                                // A path over 250 characters is rebuilt with the name cut to its
                                // first 50 characters.
                                if (fileName.Length > 250)
                                {
                                    // Worked example: destPath "C:\Out" and a 300-character name at
                                    // eCnt 7. The result is 7 characters of folder and separator,
                                    // then 50 of name, then "_7.msg", 63 characters in all. Names
                                    // of 50 characters or fewer are left whole by Math.Min.
                                    fileName = destPath + "\\" + subjname.Substring(0, Math.Min(50, subjname.Length)) + "_" + eCnt.ToString() + ".msg";
                                }

                                // This uses the same field mapping and override order as the
                                // ".pff" branch.
                                MapiContact contact = new MapiContact();

                                // The contact is built after the file name is fixed. Nothing set
                                // on it affects the name, which depends only on first, givenName
                                // and eCnt.
                                if (fullname != "")
                                {
                                    contact.NameInfo.Nickname = fullname;
                                }

                                if (companyname != "")
                                {
                                    contact.ProfessionalInfo.CompanyName = companyname;
                                }

                                if (jobtitle != "")
                                {
                                    contact.ProfessionalInfo.Title = jobtitle;
                                }

                                if (depname != "")
                                {
                                    contact.ProfessionalInfo.DepartmentName = depname;
                                }

                                if (homeaddress != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Address = homeaddress;
                                }

                                if (messageText != "")
                                {
                                    contact.Body = messageText;
                                }

                                if (spousename != "")
                                {
                                    contact.PersonalInfo.SpouseName = spousename;
                                }

                                if (children != "")
                                {
                                    contact.PersonalInfo.Children = children.Split(',');
                                }

                                if (workphone != "")
                                {
                                    contact.Telephones.BusinessTelephoneNumber = workphone;
                                }

                                if (fax != "")
                                {
                                    contact.ElectronicAddresses.BusinessFax.FaxNumber = fax;
                                }

                                if (car != "")
                                {
                                    contact.Telephones.CarTelephoneNumber = car;
                                }

                                if (workphone2 != "")
                                {
                                    contact.Telephones.Business2TelephoneNumber = workphone2;
                                }

                                if (homephone != "")
                                {
                                    contact.Telephones.HomeTelephoneNumber = homephone;
                                }

                                if (homefax != "")
                                {
                                    contact.ElectronicAddresses.HomeFax.FaxNumber = homefax;
                                }

                                if (homepage != "")
                                {
                                    contact.PersonalInfo.PersonalHomePage = homepage;
                                }

                                if (workzip != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.PostalCode = workzip;
                                }

                                if (workcountry != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Country = workcountry;
                                }

                                if (homezip != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.PostalCode = homezip;
                                }

                                if (homecountry != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Country = homecountry;
                                }

                                // birthdayDate and anniversaryDate are out variables scoped to
                                // this branch. Reusing the same names in the ".pff" and ".vcf3.0"
                                // branches therefore does not clash.
                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate))
                                {
                                    contact.Events.Birthday = birthdayDate;
                                }

                                if (email1 != "")
                                {
                                    contact.ElectronicAddresses.Email1.EmailAddress = email1;
                                }

                                if (email2 != "")
                                {
                                    contact.ElectronicAddresses.Email2.EmailAddress = email2;
                                }

                                if (first != "")
                                {
                                    contact.NameInfo.GivenName = first;
                                }

                                if (phone1 != "")
                                {
                                    contact.Telephones.TtyTddPhoneNumber = phone1;
                                }

                                if (pager != "")
                                {
                                    contact.Telephones.PagerTelephoneNumber = pager;
                                }

                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate))
                                {
                                    contact.Events.WeddingAnniversary = anniversaryDate;
                                }

                                if (initial != "")
                                {
                                    contact.NameInfo.Initials = initial;
                                }

                                if (last != "")
                                {
                                    contact.NameInfo.Surname = last;
                                }

                                if (workStreet != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                }

                                if (workCity != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.City = workCity;
                                }

                                if (workState != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                }

                                if (homeStreet != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                }

                                if (homeCity != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                }

                                if (homeState != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                }

                                if (givenName != "")
                                {
                                    contact.NameInfo.GivenName = givenName;
                                }

                                if (middleInitial != "")
                                {
                                    contact.NameInfo.Initials = middleInitial;
                                }

                                if (surname != "")
                                {
                                    contact.NameInfo.Surname = surname;
                                }

                                if (homeAddress2 != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                }

                                if (otherAdrs != "")
                                {
                                    contact.PhysicalAddresses.OtherAddress.Address = otherAdrs;
                                }

                                if (workAdrs != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Address = workAdrs;
                                }

                                if (body != "")
                                {
                                    contact.Body = body;
                                }

                                // This form uses the same per-entry temporary folders, tempPath +
                                // eCnt, as the ".pff" form. It also keeps the same rule of using
                                // only the first value of each matching item.
                                if (Doc.HasEmbedded)
                                {
                                    Array items = (Array)Doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(StaticStrings.fileItemName))
                                        {
                                            Array varValues = (Array)item.Values;
                                            attachmentNames = attachmentNames + varValues.GetValue(0) + ";";
                                            string attachmentFolder = tempPath + eCnt.ToString();
                                            System.IO.Directory.CreateDirectory(attachmentFolder);
                                            string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(varValues.GetValue(0).ToString());
                                            {
                                                try
                                                {
                                                    // A failed extraction here drops only this
                                                    // attachment. The file is still saved with the
                                                    // contact's other fields and attachments.
                                                    Doc.GetAttachment(varValues.GetValue(0).ToString()).ExtractFile(attachmentFile);
                                                    contact.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                }

                                // The file is written in MHtml form under the ".msg" name built
                                // above. The folder destPath has to exist already.
                                contact.Save(fileName, ContactSaveFormat.MHtml);
                            }
                            else if (contactFormat == ".vcf3.0")
                            {
                                // This builds the file name the same way as the ".vcf2.1" branch.
                                string subjname = first;
                                // The fallback from first to givenName and the cleaning match the
                                // ".vcf2.1" branch. Only the ".vcf" suffix differs.
                                if (subjname == "")
                                {
                                    subjname = givenName;
                                }
                                subjname = RemoveSpecialCharacters(subjname);
                                // Worked example: destPath "C:\Out", first "Ann" and eCnt 4 give
                                // "C:\Out\Ann_4.vcf".
                                string fileName = destPath + "\\" + subjname + "_" + eCnt.ToString() + ".vcf";

                                if (fileName.Length > 250)
                                {
                                    // Only the name part is cut. For destPath "C:\Out" and a
                                    // 300-character name at eCnt 12, the result is 7 characters of
                                    // folder and separator, 50 of name and "_12.vcf", 64 in all. A
                                    // path that is long because of destPath, with a name of 50
                                    // characters or fewer, is rebuilt unchanged.
                                    fileName = destPath + "\\" + subjname.Substring(0, Math.Min(50, subjname.Length)) + "_" + eCnt.ToString() + ".vcf";
                                }

                                // The contact is built only after the file name is fixed, so the
                                // name does not depend on which fields end up set.
                                MapiContact contact = new MapiContact();

                                if (fullname != "")
                                {
                                    contact.NameInfo.Nickname = fullname;
                                }

                                if (companyname != "")
                                {
                                    contact.ProfessionalInfo.CompanyName = companyname;
                                }

                                if (jobtitle != "")
                                {
                                    contact.ProfessionalInfo.Title = jobtitle;
                                }

                                if (depname != "")
                                {
                                    contact.ProfessionalInfo.DepartmentName = depname;
                                }

                                if (homeaddress != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Address = homeaddress;
                                }

                                if (messageText != "")
                                {
                                    contact.Body = messageText;
                                }

                                if (spousename != "")
                                {
                                    contact.PersonalInfo.SpouseName = spousename;
                                }

                                if (children != "")
                                {
                                    contact.PersonalInfo.Children = children.Split(',');
                                }

                                if (workphone != "")
                                {
                                    contact.Telephones.BusinessTelephoneNumber = workphone;
                                }

                                if (fax != "")
                                {
                                    contact.ElectronicAddresses.BusinessFax.FaxNumber = fax;
                                }

                                if (car != "")
                                {
                                    contact.Telephones.CarTelephoneNumber = car;
                                }

                                if (workphone2 != "")
                                {
                                    contact.Telephones.Business2TelephoneNumber = workphone2;
                                }

                                if (homephone != "")
                                {
                                    contact.Telephones.HomeTelephoneNumber = homephone;
                                }

                                if (homefax != "")
                                {
                                    contact.ElectronicAddresses.HomeFax.FaxNumber = homefax;
                                }

                                if (homepage != "")
                                {
                                    contact.PersonalInfo.PersonalHomePage = homepage;
                                }

                                if (workzip != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.PostalCode = workzip;
                                }

                                if (workcountry != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Country = workcountry;
                                }

                                if (homezip != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.PostalCode = homezip;
                                }

                                if (homecountry != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Country = homecountry;
                                }

                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate))
                                {
                                    contact.Events.Birthday = birthdayDate;
                                }

                                if (email1 != "")
                                {
                                    contact.ElectronicAddresses.Email1.EmailAddress = email1;
                                }

                                if (email2 != "")
                                {
                                    contact.ElectronicAddresses.Email2.EmailAddress = email2;
                                }

                                if (first != "")
                                {
                                    contact.NameInfo.GivenName = first;
                                }

                                if (phone1 != "")
                                {
                                    contact.Telephones.TtyTddPhoneNumber = phone1;
                                }

                                if (pager != "")
                                {
                                    contact.Telephones.PagerTelephoneNumber = pager;
                                }

                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate))
                                {
                                    contact.Events.WeddingAnniversary = anniversaryDate;
                                }

                                if (initial != "")
                                {
                                    contact.NameInfo.Initials = initial;
                                }

                                if (last != "")
                                {
                                    contact.NameInfo.Surname = last;
                                }

                                if (workStreet != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                }

                                if (workCity != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.City = workCity;
                                }

                                if (workState != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                }

                                if (homeStreet != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                }

                                if (homeCity != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                }

                                if (homeState != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                }

                                if (givenName != "")
                                {
                                    contact.NameInfo.GivenName = givenName;
                                }

                                if (middleInitial != "")
                                {
                                    contact.NameInfo.Initials = middleInitial;
                                }

                                if (surname != "")
                                {
                                    contact.NameInfo.Surname = surname;
                                }

                                if (homeAddress2 != "")
                                {
                                    contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                }

                                if (otherAdrs != "")
                                {
                                    contact.PhysicalAddresses.OtherAddress.Address = otherAdrs;
                                }

                                if (workAdrs != "")
                                {
                                    contact.PhysicalAddresses.WorkAddress.Address = workAdrs;
                                }

                                if (body != "")
                                {
                                    contact.Body = body;
                                }

                                // Attachments are gathered into the contact before Save, because
                                // the file is written only once, at the end of this branch.
                                if (Doc.HasEmbedded)
                                {
                                    Array items = (Array)Doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(StaticStrings.fileItemName))
                                        {
                                            Array varValues = (Array)item.Values;
                                            attachmentNames = attachmentNames + varValues.GetValue(0) + ";";
                                            string attachmentFolder = tempPath + eCnt.ToString();
                                            System.IO.Directory.CreateDirectory(attachmentFolder);
                                            string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(varValues.GetValue(0).ToString());
                                            {
                                                try
                                                {
                                                    // The attachment is looked up by its full stored
                                                    // name, but the copy on disk uses only its last path
                                                    // part. Two stored names within one entry that end
                                                    // in the same file name therefore land on the same
                                                    // disk path.
                                                    Doc.GetAttachment(varValues.GetValue(0).ToString()).ExtractFile(attachmentFile);
                                                    contact.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                }

                                // The file is written as a vCard under the ".vcf" name built
                                // above. The folder destPath has to exist already.
                                contact.Save(fileName, ContactSaveFormat.VCard);
                            }
                        }
                        catch (System.Exception)
                        {

                        }

                        // The update is marshalled through folderTree but sets statusLabel and
                        // progressBar. This relies on all three controls being created on the same
                        // UI thread.
                        if (folderTree.InvokeRequired)
                        {
                            // The delegate captures the loop variable eCnt. Because Invoke waits
                            // for the delegate to finish, it reads the value of the current pass
                            // before the loop moves on.
                            folderTree.Invoke(new MethodInvoker(delegate
                            {
                                // The status runs after the entry's catch, so it counts entries
                                // visited, including failed ones, not entries written. The last
                                // value shown equals nMatches.
                                statusLabel.Text = "Contacts Done - " + eCnt.ToString();
                                // After a stop or the last entry, the bar stays where it was left.
                                // This method never resets it to 0.
                                progressBar.Value = eCnt;
                            }));
                        }
                        else
                        {
                            // The same two updates run on the direct path, which is taken when the
                            // method runs on the thread that created folderTree.
                            statusLabel.Text = "Contacts Done - " + eCnt.ToString();
                            progressBar.Value = eCnt;
                        }
                    }

                    // The text file is closed only on this path. An exception before this point
                    // skips the Close.
                    if (contactFormat == ".vcf")
                    {
                        // This is reached after a normal finish or after a stop, since break only
                        // leaves the loop. The other forms never opened the writer, so they skip
                        // this.
                        logWriter.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A bare throw passes the exception on with its original stack trace. Per-entry
                // failures never reach here, because the catch inside the loop absorbs them. Only
                // failures outside that catch arrive here, such as getting the view or its
                // entries, opening the text file, or setting the progress maximum.
                throw;
            }
        }
    }
}
