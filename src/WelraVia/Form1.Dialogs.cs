/*
 * Handlers for the main form's menu and toolbar that open the product's web pages, start modal
 * export, migration and SMTP settings dialogs, and confirm closing. Each dialog handler first
 * returns early if the form has nothing loaded, then copies the form's shared state into public
 * fields of a new dialog. That state includes the temp path, source path, product data, source
 * file list, data object and SMTP connections. It hooks a FormClosed handler and then blocks on
 * ShowDialog. Both migration handlers raise bl_On_stop before opening, the same flag the stop
 * button sets.
 */
using System;
using System.Data.SQLite;
using Aspose.Email.PST;
using System.Windows.Forms;
using Aspose.Email.Exchange;
using System.Net.Mail;
using Aspose.Email.Mapi;
using Paravit;
namespace WelraVia
{
    public partial class Form1 : Form
    {
        #region "Functions"


        #region "Help Meunu Buttons Event"
        private void contactSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Process.Start here passes the URL to the shell, so the system's default handler for
            // that address opens it.
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        private void OnHelpPageClicked(object sender, EventArgs e)
        {
           
            System.Diagnostics.Process.Start(pd.pd_helpurl);
        }
        #endregion

        void OnExportSelectedClicked(object sender, EventArgs e)
        {
            // An empty item list leaves nothing to export, so no dialog is built.
            if (itemList.Items.Count == 0)
            {
                return;
            }
            // Runs before the dialog's fields are set, so the dialog receives objMapiMessage as
            // this call leaves it.
            FillListedMessages();
            RightExportItems exportDialog = new RightExportItems();
            exportDialog.Owner = this;
            exportDialog.tempPath = TempPath;
            exportDialog.folderClass = currentFolderClass;
            exportDialog.SoftwareAs = SoftwareAs;
            exportDialog.SourceOSTPath = szDominoPath;
            // The dialog receives a reference to this form's own list view, not a copy, so it
            // reads the same items and selection the user sees.
            exportDialog.objectListView1 = itemList;
            exportDialog.tempMessageList = objMapiMessage;
            exportDialog.pd = pd;
            exportDialog.SelectedFolder = currentFolderPath;
            exportDialog.DestinationStoreName = currentSourceFileName;
            exportDialog.StartPosition = FormStartPosition.CenterScreen;
            // Subscribed before ShowDialog, so OnRightExportClosed runs once the modal dialog
            // closes and before ShowDialog returns here.
            exportDialog.FormClosed += new FormClosedEventHandler(OnRightExportClosed);
            exportDialog.ShowDialog();
        }


        #region Shown Office365
        /// <summary>
        /// Counts checked leaf nodes, those with no children, recursing into every parent; a
        /// parent's own checkbox is never counted. For example, a checked root with children A
        /// checked and B unchecked gives 1, and a null collection gives 0.
        /// </summary>
        int CountCheckedLeaves(TreeNodeCollection nodes)
        {
            int count = 0;
            if (nodes != null)
            {
                foreach (TreeNode tn in nodes)
                {
                    if (tn.Nodes.Count == 0)
                    {
                        if (tn.Checked)
                        {
                            count++;
                        }

                    }
                    else if (tn.Nodes.Count > 0)
                    {
                        // Descends whether or not this parent is checked, so checked leaves under
                        // an unchecked parent still count.
                        count += CountCheckedLeaves(tn.Nodes);
                    }
                }
            }
            return count;
        }
        private void OnOffice365Clicked(object sender, EventArgs e)
        {
            // An empty folder tree means no source is loaded, so the dialog is not opened.
            if (MessageTree.Nodes.Count == 0)
            {
                return;
            }
            // Sets the same flag as OnStopLoadingClicked before the dialog takes over.
            bl_On_stop = true;
            Office365 frmOffice365 = new Office365();
            frmOffice365.Owner = this;
            frmOffice365.tempPath = TempPath;
            frmOffice365.SoftwareAs = SoftwareAs;
            frmOffice365.SourceOSTPath = szDominoPath;
            frmOffice365.extactBodyByDXL = extactBodyByDXL;
            frmOffice365.sourceFileListData = sourceFiles;
            frmOffice365.pd = pd;
            frmOffice365.pd = pd;
            // Hands the dialog the plan held by lc, alongside the source data below.
            frmOffice365.Plan = lc.Plan;
            frmOffice365.sqldata = sqlData;
            frmOffice365.nscnList = smtpConnections;
            frmOffice365.DestinationStoreName = currentSourceFileName;
            frmOffice365.StartPosition = FormStartPosition.CenterParent;
            frmOffice365.FormClosed += new FormClosedEventHandler(OnOffice365Closed);
            frmOffice365.ShowDialog();
        }

        void OnStopLoadingClicked(object sender, EventArgs e)
        {
            bl_On_stop = true;
        }
        #endregion

        #region Shown Form Closing
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Answering No cancels the close and keeps the form open; Yes lets closing continue.
            if (System.Windows.Forms.MessageBox.Show(WelraVia.Properties.Resources.PressYesToClose, pd.pd_title, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }



        #endregion

        #region Shown Yahoo
        private void yahooMailMigrationToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "Shown To Buy Button"
        private void buyNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When pd_buyurl is null, Process.Start is not called and the click does nothing.
            if (pd.pd_buyurl != null)
            {
                System.Diagnostics.Process.Start(pd.pd_buyurl);
            }
        }


        #endregion

        #region "Show Importing To Gmail"

        private void importingToGmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same early return as the Office 365 handler: nothing happens without a loaded folder
            // tree.
            if (MessageTree.Nodes.Count == 0)
            {
                return;
            }
            bl_On_stop = true;
            GMailMigration frmGMigration = new GMailMigration();
            frmGMigration.Owner = this;
            frmGMigration.tempPath = TempPath;
            frmGMigration.SoftwareAs = SoftwareAs;
            frmGMigration.SourceOSTPath = szDominoPath;
            frmGMigration.extactBodyByDXL = extactBodyByDXL;
            frmGMigration.sourceFileListData = sourceFiles;
            frmGMigration.pd = pd;
            frmGMigration.Plan = lc.Plan;
            frmGMigration.sqldata = sqlData;
            frmGMigration.nscnList = smtpConnections;
            frmGMigration.DestinationStoreName = currentSourceFileName;
            frmGMigration.StartPosition = FormStartPosition.CenterParent;
            frmGMigration.FormClosed += new FormClosedEventHandler(OnGMailMigrationClosed);
            frmGMigration.ShowDialog();
        }
        #endregion

        #region "Show Settings Dialog"
        /// <summary>
        /// Unlike the migration dialogs, this one gets no Owner and leaves bl_On_stop unchanged.
        /// </summary>
        private void smtpServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageTree.Nodes.Count == 0)
            {
                return;
            }
            // This dialog only receives the source file list and sqlData, not the paths or product
            // data the migration dialogs get.
            SMTPConfigration frmSMTP = new SMTPConfigration();
            frmSMTP.sourceFileListData = sourceFiles;
            frmSMTP.sqldata = sqlData;
            frmSMTP.StartPosition = FormStartPosition.CenterParent;
            // OnSmtpSettingsClosed runs after the modal dialog closes, before ShowDialog returns.
            frmSMTP.FormClosed += new FormClosedEventHandler(OnSmtpSettingsClosed);
            frmSMTP.ShowDialog();
        }

        #endregion


        #endregion

        /// <summary>
        /// components is disposed only on explicit disposal, not from a finalizer; base.Dispose
        /// runs in every case.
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
