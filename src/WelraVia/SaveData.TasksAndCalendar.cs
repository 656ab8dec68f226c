/*
 * Exports the entries of a Domino view into Outlook formats through Aspose.Email. SaveTasks builds
 * MapiTask objects and SaveCalendar builds MapiCalendar objects, and each either adds the item to
 * selectedFolder for PST output or saves it as a separate file under outfilepath. Both read the
 * fields database, SoftwareAs, exportFormat, tempPath, selectedFolder and abortFlag. Both also
 * drive progressBar and statusLabel, marshalling to the UI thread when called from another thread.
 * Each walks entries by position from 1 and stops at 30 unless SoftwareAs is "Outlook for Mac".
 * Each extracts $FILE attachments to a per-entry temp folder and swallows failures per entry,
 * while failures before the loop reach the caller.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Data.SQLite;
using System.ComponentModel;
using System.Windows.Forms;
using MarkupConverter;

namespace WelraVia
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Exports the entries of the named view as tasks, either into the open Outlook data file
        /// or as one .msg file per entry. A bad entry is skipped; an error with the view or
        /// database is passed on to the caller.
        /// </summary>
        private void SaveTasks(string viewName, string outfilepath)
        {
            // The whole body is wrapped only to rethrow, so errors from GetView, AllEntries or
            // setting the progress maximum reach the caller, while errors inside the loop are
            // caught per entry further down.
            try
            {
                // With no open database the method returns without exporting anything or touching
                // the progress bar.
                if (database != null)
                {
                    Domino.NotesView view = database.GetView(viewName);
                    int newcount = 0;
                    int count = view.EntryCount;
                    count.ToString();
                    // AllEntries gives the collection whose Count sets the loop bound and whose
                    // GetNthEntry fetches each entry by position.
                    Domino.NotesViewEntryCollection collection = view.AllEntries;
                    collection.Count.ToString();
                    string StartDate = "";
                    string DueDate = "";
                    string Subject = "";
                    string AttachmentNames = "";
                    string StartDateTime = "";
                    string NoteText = "";
                    // Unless SoftwareAs is exactly "Outlook for Mac", at most 30 entries are
                    // exported, so a view of 45 entries gives newcount 30 and one of 12 gives 12.
                    // The same newcount becomes the progress maximum, so the bar fills when the
                    // loop ends.
                    if (SoftwareAs != "Outlook for Mac")
                    {
                        if (collection.Count > 30)
                            newcount = 30;
                        else
                            newcount = collection.Count;
                    }
                    else
                    {
                        newcount = collection.Count;
                    }
                    // Maximum is set through Invoke when this runs off the UI thread, because
                    // WinForms controls may only be touched on the thread that created them.
                    if (progressBar.InvokeRequired)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = newcount; }));
                    }
                    else
                    {
                        progressBar.Maximum = newcount;
                    }

                    // j starts at 1 because GetNthEntry counts positions from 1. j also serves as
                    // the progress value, the suffix of the temp attachment folder and the number
                    // in each output file name.
                    for (int j = 1; j <= newcount; j++)
                    {
                        // As in the mail export, a stop takes effect before the next entry.
                        if (abortFlag == 1)
                        {
                            break;
                        }
                        try
                        {
                            // Reset per entry so attachment names, subject, dates and text from
                            // the previous note do not carry over to a note that lacks those items.
                            AttachmentNames = "";
                            NoteText = "";
                            Subject = "";
                            StartDate = "";
                            DueDate = "";
                            // An exception from fetching the entry or reading its items jumps to
                            // the catch at the end of this iteration, so neither the export nor
                            // the progress update happens for that entry.
                            Domino.NotesViewEntry viewEntry = collection.GetNthEntry(j);
                            Domino.NotesDocument notesDocument = viewEntry.Document;
                            object items = notesDocument.Items;
                            Array itemArray = (Array)items;
                            // Every item of the note is tested against each name in turn; if a
                            // note holds the same item name twice, the later item wins for
                            // Subject, StartDate, DueDate and NoteText.
                            for (int i = 0; i < itemArray.Length; i++)
                            {
                                Domino.NotesItem notesItem = (Domino.NotesItem)itemArray.GetValue(i);
                                // Names are compared with ==, which is case-sensitive, so only
                                // items with exactly these spellings are picked up.
                                if (notesItem.Name == "$NoteColor")
                                {
                                    string Color = notesItem.Text;
                                }
                                if (notesItem.Name == "Categories")
                                {
                                    string Category1 = notesItem.Text;
                                }
                                if (notesItem.Name == "Subject")
                                {
                                    Subject = notesItem.Text;
                                }
                                // The start date text is kept in StartDate, which is what the parse
                                // below reads.
                                if (notesItem.Name == "StartDateTime")
                                {
                                    StartDateTime = notesItem.Text;
                                    StartDate = StartDateTime;
                                }
                                // When the due date text is not a date the due date is simply left
                                // unset.
                                if (notesItem.Name == "DueDateTime")
                                {
                                    DueDate = notesItem.Text;
                                }
                                if (notesItem.Name == "DBFileName")
                                {
                                    string DBFileName = notesItem.Text;
                                }
                                if (notesItem.Name == "OriginalFolder")
                                {
                                    string OriginalFolder = notesItem.Text;
                                }
                                if (notesItem.Name == "Body")
                                {
                                    // The item's Text is taken, and it becomes the task body as it
                                    // stands.
                                    NoteText = notesItem.Text;
                                }
                            }
                            // exportFormat picks the target. "PST" adds into the open data file,
                            // and "MBOX" or "MSG" writes .msg files. Any other value exports
                            // nothing for the entry, though progress still advances.
                            if (exportFormat == "PST")
                            {

                                Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();
                                if (task != null)
                                {
                                    try
                                    {
                                        task.Subject = Subject;
                                        task.Body = NoteText;
                                        // Each date is parsed in its own try with DateTime.Parse
                                        // under the current culture, so a start date that fails to
                                        // parse does not stop the due date or the attachments from
                                        // being set.
                                        try
                                        {
                                            if (StartDate != "")
                                            {
                                                task.StartDate = DateTime.Parse(StartDate);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            if (DueDate != "")
                                            {
                                                task.DueDate = DateTime.Parse(DueDate);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // Only $FILE items are treated as attachments, and only
                                        // the first value of each is used as the name to look up
                                        // and extract.
                                        if (notesDocument.HasEmbedded)
                                        {
                                            object[] docItems = (object[])notesDocument.Items;
                                            foreach (Domino.NotesItem docItem in docItems)
                                            {
                                                if (docItem.Name.Equals("$FILE"))
                                                {
                                                    object[] fileValues = (object[])docItem.Values;
                                                    AttachmentNames = AttachmentNames + fileValues[0].ToString() + "\n";
                                                    string fileName = fileValues[0].ToString();
                                                    // Files for entry j go into a folder named tempPath
                                                    // followed by j, for example tempPath + "3" for the
                                                    // third entry. Path.GetFileName drops any directory
                                                    // part of the stored name.
                                                    string attachmentFolder = tempPath + j.ToString();
                                                    Directory.CreateDirectory(attachmentFolder);
                                                    string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(fileName);
                                                    Domino.NotesEmbeddedObject embedded = notesDocument.GetAttachment(fileValues[0].ToString());
                                                    // An extraction failure is not caught locally, so it
                                                    // falls to the catch around the whole task and the
                                                    // task is not added at all. A failure to read or add
                                                    // the extracted file loses only that one attachment.
                                                    embedded.ExtractFile(attachmentFile);
                                                    try
                                                    {
                                                        task.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }
                                          
                                        }
                                        // Adds the task to the folder held by selectedFolder; when
                                        // this throws, the entry is skipped but progress still
                                        // advances.
                                        selectedFolder.AddMapiMessageItem(task);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else if (exportFormat == "MBOX" || exportFormat == "MSG")
                            {
                                string name = Subject;
                                if (name == "")
                                {
                                    name = Subject;
                                }
                                // The subject is stripped of characters before it becomes part of
                                // a file name; an empty subject gives a name such as "(3).msg".
                                name = RemoveSpecialCharacters(name);
                                // For outfilepath "D:\out", an already stripped name "Budget" and
                                // j = 3, this gives "D:\out\Budget(3).msg"; the position suffix
                                // keeps entries with the same subject from overwriting one
                                // another.
                                string paths = outfilepath + "\\" + name + "(" + j.ToString() + ").msg";
                                // Paths over 250 characters are shortened by cutting the name to
                                // at most 50 characters; shorter names are left whole.
                                if (paths.Length > 250)
                                {
                                    // Only the name part is cut, so when outfilepath itself is
                                    // long the shortened path can still be over 250 characters.
                                    paths = outfilepath + "\\" + name.Substring(0, Math.Min(50, name.Length)) + "(" + j.ToString() + ").msg";
                                }
                                Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();

                                if (task != null)
                                {
                                    try
                                    {
                                        task.Subject = Subject;
                                        task.Body = NoteText;
                                        try
                                        {
                                            if (StartDate != "")
                                            {
                                                task.StartDate = DateTime.Parse(StartDate);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            if (DueDate != "")
                                            {
                                                task.DueDate = DateTime.Parse(DueDate);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        if (notesDocument.HasEmbedded)
                                        {
                                            object[] docItems = (object[])notesDocument.Items;
                                            foreach (Domino.NotesItem docItem in docItems)
                                            {
                                                if (docItem.Name.Equals("$FILE"))
                                                {
                                                    object[] fileValues = (object[])docItem.Values;
                                                    AttachmentNames = AttachmentNames + fileValues[0].ToString() + "\n";
                                                    string fileName = fileValues[0].ToString();
                                                    string attachmentFolder = tempPath + j.ToString();
                                                    Directory.CreateDirectory(attachmentFolder);
                                                    string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(fileName);
                                                    Domino.NotesEmbeddedObject embedded = notesDocument.GetAttachment(fileValues[0].ToString());
                                                    embedded.ExtractFile(attachmentFile);
                                                    try
                                                    {
                                                        task.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }
                                           
                                        }
                                        // The task is written as a .msg file at paths. Any failure
                                        // here or in the steps above is swallowed, so the next
                                        // entry still runs and progress still advances.
                                        task.Save(paths, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            // Progress and status change only for entries that got this far. The
                            // label shows the count and then the subject on a new line, for
                            // example "Data Migrated : 3" followed by "Budget".
                            if (progressBar.InvokeRequired)
                            {
                                progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = j; statusLabel.Text = "Data Migrated : " + j.ToString() + "\n" + "" + Subject; }));
                            }
                            else
                            {
                                progressBar.Value = j;
                                statusLabel.Text = "Data Migrated : " + j.ToString() + "\n" + "" + Subject;
                            }

                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // throw; rethrows the same exception object, so callers see the original type and
                // stack trace.
                throw;
            }
        }

        /// <summary>
        /// Exports the entries of the named view as appointments, either into the open Outlook data
        /// file or as one .ics (EML) or .msg file per entry. Like the
        /// task export, errors are swallowed per entry and passed on per call.
        /// </summary>
        private void SaveCalendar(string viewName, string outfilepath)
        {
            // As in the task export, this try exists only to rethrow failures that happen outside
            // the per-entry handling.
            try
            {
                if (database != null)
                {
                    // Failures in GetView, EntryCount or AllEntries are not caught per entry and
                    // end the whole calendar export.
                    Domino.NotesView view = database.GetView(viewName);
                    int newcount = 0;
                    int count = view.EntryCount;
                    count.ToString();
                    Domino.NotesViewEntryCollection collection = view.AllEntries;
                    collection.Count.ToString();
                    string StartTime = "";
                    string EndTime = "";
                    string Subject = "";
                    string Location = "";
                    string NoteBody = "";
                    string AttachmentNames = "";
                    // Same 30-entry cap as the task export; only "Outlook for Mac" exports
                    // every entry.
                    if (SoftwareAs != "Outlook for Mac")
                    {
                        if (collection.Count > 30)
                            newcount = 30;
                        else
                            newcount = collection.Count;
                    }
                    else
                    {
                        newcount = collection.Count;
                    }
                    if (progressBar.InvokeRequired)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = newcount; }));
                    }
                    else
                    {
                        progressBar.Maximum = newcount;
                    }

                    // Same 1-based walk as the task export; j numbers the progress, the temp
                    // folder and the output file names.
                    for (int j = 1; j <= newcount; j++)
                    {
                        // As in the mail export, a stop takes effect before the next entry.
                        if (abortFlag == 1)
                        {
                            break;
                        }
                        try
                        {
                            // AttachmentNames only collects attachment names and is reset here for each
                            // entry; the appointment body itself comes from NoteBody.
                            AttachmentNames = "";
                            // Unlike the task export, fields are fetched by name with GetItemValue
                            // rather than by scanning every item. Each field is reassigned on
                            // every entry, so values from one note cannot carry over to the next.
                            Domino.NotesViewEntry viewEntry = collection.GetNthEntry(j);
                            Domino.NotesDocument notesDocument = viewEntry.Document;
                            NoteBody = createString(notesDocument.GetItemValue("Body"));
                            createString(notesDocument.GetItemValue("DocName"));
                            Location = createString(notesDocument.GetItemValue("Location"));
                            // The subject comes from the $Subject item, not from an item named
                            // Subject.
                            Subject = createString(notesDocument.GetItemValue("$Subject"));
                            StartTime = createString(notesDocument.GetItemValue("DocStartTime"));
                            EndTime = createString(notesDocument.GetItemValue("DocEndTime"));
                            createString(notesDocument.GetItemValue("CalendarType"));
                            createString(notesDocument.GetItemValue("TaskComplete"));
                            // For "PST" the appointment goes into selectedFolder, while "MBOX",
                            // "MSG" and "EML" write one file per entry. Any other format skips the
                            // entry's export, but progress still advances.
                            if (exportFormat == "PST")
                            {
                                Aspose.Email.Mapi.MapiCalendar appointment = new Aspose.Email.Mapi.MapiCalendar();
                                try
                                {
                                    appointment.Subject = Subject;
                                    appointment.Location = Location;
                                    appointment.Body = NoteBody;
                                    // Start and end are parsed separately with DateTime.Parse
                                    // under the current culture. Text that fails to parse leaves
                                    // that date unset, and the rest of the appointment is still
                                    // built.
                                    try
                                    {
                                        if (StartTime != "")
                                        {
                                            appointment.StartDate = DateTime.Parse(StartTime);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (EndTime != "")
                                        {
                                            appointment.EndDate = DateTime.Parse(EndTime);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    // Attachments work as in the task export: the first value of
                                    // each $FILE item is extracted into tempPath plus j. An
                                    // extraction failure drops the whole appointment, while an add
                                    // failure drops only that file.
                                    if (notesDocument.HasEmbedded)
                                    {
                                        object[] docItems = (object[])notesDocument.Items;
                                        foreach (Domino.NotesItem docItem in docItems)
                                        {
                                            if (docItem.Name.Equals("$FILE"))
                                            {
                                                object[] fileValues = (object[])docItem.Values;
                                                AttachmentNames = AttachmentNames + fileValues[0].ToString() + "\n";
                                                string fileName = fileValues[0].ToString();
                                                string attachmentFolder = tempPath + j.ToString();
                                                Directory.CreateDirectory(attachmentFolder);
                                                string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(fileName);
                                                Domino.NotesEmbeddedObject embedded = notesDocument.GetAttachment(fileValues[0].ToString());
                                                embedded.ExtractFile(attachmentFile);
                                                try
                                                {
                                                    appointment.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                      
                                    }
                                    // A failure when adding to selectedFolder is swallowed, so
                                    // this entry is lost but the loop goes on.
                                    selectedFolder.AddMapiMessageItem(appointment);
                                }
                                catch
                                {
                                }
                            }
                            else if (exportFormat == "MBOX" || exportFormat == "MSG" || exportFormat == "EML")
                            {
                                string name = Subject;
                                if (name == "")
                                {
                                    name = Subject;
                                }
                                name = RemoveSpecialCharacters(name);
                                // The extension follows the format: "EML" gives for example
                                // "D:\out\Meeting(5).ics", while "MSG" and "MBOX" give
                                // "D:\out\Meeting(5).msg".
                                string paths = outfilepath + "\\" + name + "(" + j.ToString() + (exportFormat == "EML" ? ").ics" : ").msg");
                                // The same 250-character shortening applies here.
                                if (paths.Length > 250)
                                {
                                    paths = outfilepath + "\\" + name.Substring(0, Math.Min(50, name.Length)) + "(" + j.ToString() + (exportFormat == "EML" ? ").ics" : ").msg");
                                }
                                Aspose.Email.Mapi.MapiCalendar appointment = new Aspose.Email.Mapi.MapiCalendar();

                                // Any failure in building or saving is caught here, so an entry
                                // that cannot be written leaves no file yet still counts on the
                                // progress bar.
                                try
                                {
                                    appointment.Subject = Subject;
                                    appointment.Location = Location;
                                    appointment.Body = NoteBody;
                                    try
                                    {
                                        if (StartTime != "")
                                        {
                                            appointment.StartDate = DateTime.Parse(StartTime);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (EndTime != "")
                                        {
                                            appointment.EndDate = DateTime.Parse(EndTime);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    if (notesDocument.HasEmbedded)
                                    {
                                        object[] docItems = (object[])notesDocument.Items;
                                        foreach (Domino.NotesItem docItem in docItems)
                                        {
                                            if (docItem.Name.Equals("$FILE"))
                                            {
                                                object[] fileValues = (object[])docItem.Values;
                                                AttachmentNames = AttachmentNames + fileValues[0].ToString() + "\n";
                                                string fileName = fileValues[0].ToString();
                                                string attachmentFolder = tempPath + j.ToString();
                                                Directory.CreateDirectory(attachmentFolder);
                                                string attachmentFile = attachmentFolder + "\\" + Path.GetFileName(fileName);
                                                Domino.NotesEmbeddedObject embedded = notesDocument.GetAttachment(fileValues[0].ToString());
                                                embedded.ExtractFile(attachmentFile);
                                                try
                                                {
                                                    appointment.Attachments.Add(attachmentFile, File.ReadAllBytes(attachmentFile));
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                    // EML output is written as iCalendar; MSG and MBOX output as MSG.
                                    if (exportFormat == "EML")
                                    {
                                        appointment.Save(paths, Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                                    }
                                    else
                                    {
                                        appointment.Save(paths, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                    }
                                }
                                catch
                                {

                                }
                            }
                            // The calendar status shows only the count, for example "Data Migrated
                            // : 5", without the subject.
                            if (progressBar.InvokeRequired)
                            {
                                progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = j; statusLabel.Text = "Data Migrated : " + j.ToString(); }));
                            }
                            else
                            {
                                progressBar.Value = j;
                                statusLabel.Text = "Data Migrated : " + j.ToString();
                            }

                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception er)
            {
                // Rethrows the same exception unchanged, so the caller sees its original type and
                // stack trace.
                throw;
            }
        }
    }
}
