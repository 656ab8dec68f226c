using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WelraVia
{
    public partial class Form1 : Form
    {
        string TempPath;
        string SoftwareAs;
        string currentViewName;
        bool showPredefinedFolders;
        string currentFolderClass;
        string currentFolderPath;
        string currentSourceFileName;
        bool IsSaving;
        FormClosedEventHandler SaveFormClosedHandler;

        /// <summary>
        /// Asks for the databases to open; the dialog's choices are taken over when it closes.
        /// </summary>
        private void OnOpenClicked(object sender, EventArgs e)
        {
            BrowseDialogHandler handler = new BrowseDialogHandler();
            handler.form = this;
            handler.dialog = new BrowseLoadDialog();
            handler.dialog.tempPath = TempPath;
            handler.dialog.FormClosed += handler.OnDialogClosed;
            handler.dialog.ShowDialog(this);
        }

        private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                SetDescendantsChecked(e.Node, e.Node.Checked);
            }
        }

        /// <summary>
        /// Tags each button (mails, contacts, calendar, tasks, notes, journal) with the words its
        /// folders' names hold, as getFolderClass tells the kinds apart.
        /// </summary>
        private void OnOutlookBarLoad(object sender, EventArgs e)
        {
            string[] kinds = { "inbox", "contacts", "calendar", "tasks|todo", "notes", "journal" };
            for (int i = 0; i < outlookBar.Buttons.Count && i < kinds.Length; i++)
                outlookBar.Buttons[i].Tag = kinds[i];
        }

        /// <summary>
        /// Selects the first opened folder of the button's kind, which loads its items.
        /// </summary>
        private void OnOutlookBarButtonClicked(OutlookStyleControls.OutlookBarButton sender, EventArgs e)
        {
            string[] words = ((sender.Tag as string) ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (sourceFileList source in sourceFiles)
                foreach (FolderList folder in source.FolderList)
                    if (folder.TreeNode != null && words.Any(w => folder.foldername.ToLower().Contains(w)))
                    {
                        MessageTree.SelectedNode = folder.TreeNode;
                        return;
                    }
        }

        /// <summary>
        /// Closes the PST left open by an earlier load, if any.
        /// </summary>
        private void CleanPSTs()
        {
            if (outputPst != null)
            {
                outputPst.Dispose();
                outputPst = null;
            }
        }

        /// <summary>
        /// True for a hidden view, whose name is in parentheses; Notes' own folders, "($Inbox)" and
        /// the like, are shown.
        /// </summary>
        private bool IsHiddenView(string viewName)
        {
            return viewName.StartsWith("(") && !viewName.StartsWith("($");
        }

        /// <summary>
        /// Decodes the =XX escapes of a quoted-printable part as UTF-8; soft line breaks are left
        /// to the caller.
        /// </summary>
        private string DecodeQuotedPrintable(string body)
        {
            return Regex.Replace(body, "(=[0-9A-Fa-f]{2})+", m =>
            {
                byte[] bytes = new byte[m.Length / 3];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = Convert.ToByte(m.Value.Substring(i * 3 + 1, 2), 16);
                }
                return Encoding.UTF8.GetString(bytes);
            });
        }
    }
}
