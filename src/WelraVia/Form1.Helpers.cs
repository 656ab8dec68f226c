/*
 * Helpers for the main form that switch the UI between busy, idle and done states, set the window
 * title, and refresh SMTP connections after the settings form closes. Small holder classes carry
 * state into callbacks. FileNodeAdder puts the root node into the tree and shares it through
 * FileNodeScope. SubfolderAdder chains folder nodes below a root. BrowseDialogHandler starts the
 * background open once the browse dialog closes. The row adders push headers into itemList while
 * moving the progress bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Domino;
using Strings;

namespace WelraVia
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Gives PdName a value before any form exists; LoadProductInfo later replaces it with
		/// pd.pd_title.
		/// </summary>
		static Form1()
		{
			PdName = StringTable.Get(51666);
		}

		/// <summary>
		/// Calls software_activation for its result, and both branches then set PdName, SoftwareAs
		/// and the window title; if any step throws, the message is shown and the assignments made
		/// before it stay.
		/// </summary>
		private void LoadProductInfo()
		{
			bool flag = software_activation();
			if (flag)
			{
				try
				{
					PdName = pd.pd_title;
					SoftwareAs = StringTable.Get(2280);
					Text = PdName + StringTable.Get(51622);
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
					SoftwareAs = StringTable.Get(2280);
					Text = PdName + StringTable.Get(51622);
				}
				catch (Exception ex2)
				{
					MessageBox.Show(ex2.Message, pd.pd_title);
				}
			}
		}

		private void SetFolderImages()
		{
			MessageTree.ImageList = folderImages;
		}

		private static void OnEvaluationClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// Resets the progress bar, selects the first top-level node if the tree has one, expands
		/// every level and hides the status and loading indicators.
		/// </summary>
		private void ShowOpenDone()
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
			loadingLabel.Text = StringTable.Get(38036);
			loadingCircle.Active = false;
		}

		private void BeginTreeUpdate()
		{
			// Must be paired with EndTreeUpdate, or the tree stops repainting.
			MessageTree.BeginUpdate();
		}

		private void EndTreeUpdate()
		{
			MessageTree.EndUpdate();
		}

		/// <summary>
		/// Busy state: locks the folder tree and shows the status text and the busy indicator.
		/// ShowIdle undoes it.
		/// </summary>
		private void ShowBusy()
		{
			MessageTree.Enabled = false;
			statusLabel.Visible = true;
			loadingPanel.Visible = true;
			loadingCircle.Active = true;
			loadingLabel.Text = StringTable.Get(45592);
		}

		/// <summary>
		/// Reverses ShowBusy and also hides loadingPanelButton, which the load setups show for
		/// lists of more than 100 entries, and empties the status text.
		/// </summary>
		private void ShowIdle()
		{
			MessageTree.Enabled = true;
			statusLabel.Visible = false;
			progressBar.Value = 0;
			loadingPanel.Visible = false;
			loadingCircle.Active = false;
			loadingPanelButton.Visible = false;
			loadingLabel.Text = StringTable.Get(45592);
			statusLabel.Text = "";
			loadingPanelButton.Visible = false;
		}

		private void ClearAttachments()
		{
			AttachmentsView.Items.Clear();
		}

		private static void OnSaveDataClosed(object sender, FormClosedEventArgs e)
		{
		}

		private static void OnRightExportClosed(object sender, FormClosedEventArgs e)
		{
		}

		private static void OnOffice365Closed(object sender, FormClosedEventArgs e)
		{
		}

		private static void OnGMailMigrationClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// Reloads smtpConnections from sqlData when the settings form closes, so edits made there
		/// are seen without restarting.
		/// </summary>
		private void OnSmtpSettingsClosed(object sender, FormClosedEventArgs e)
		{
			smtpConnections = sqlData.GetSTMPCNList();
		}

		/// <summary>
		/// Shares the root node between FileNodeAdder, which sets it, and FolderStatusUpdater,
		/// which holds the same scope.
		/// </summary>
		private sealed class FileNodeScope
		{
			public TreeNode fileNode;

			public FileNodeScope()
			{
			}
		}

		private sealed class FileNodeAdder
		{
			public FileNodeScope scope;

			public int imageIndex;

			public Form1 form;

			public FileNodeAdder()
			{
			}

			/// <summary>
			/// Adds the root node with szDominoPath as both key and text. It uses one image index for
			/// the normal and selected image. The node is stored in the shared FileNodeScope so later steps
			/// can hang folders under it.
			/// </summary>
			public void AddFileNode()
			{
				form.loadingPanel.Visible = true;
				form.loadingLabel.Text = StringTable.Get(37618);
				form.loadingCircle.Active = true;
				// The Nodes.Add overload takes key, text, image index and selected image index, so
				// the path serves as both lookup key and label.
				scope.fileNode = form.MessageTree.Nodes.Add(form.szDominoPath, form.szDominoPath, imageIndex, imageIndex);
			}
		}

		private sealed class FolderStatusUpdater
		{
			public FileNodeAdder adder;

			public FileNodeScope scope;

			public FolderList folder;

			public FolderStatusUpdater()
			{
			}

			/// <summary>
			/// Builds the status text as prefix, folder name and suffix; a null foldername throws
			/// here because ToString is called on it.
			/// </summary>
			public void ShowComposing()
			{
				adder.form.statusLabel.Text = StringTable.Get(37680) + folder.foldername.ToString() + StringTable.Get(6898);
			}
		}

		/// <summary>
		/// State kept across repeated SubfolderAdder calls: currentNode starts null and always
		/// points at the deepest node added so far, and path is reused as the key of every node in
		/// the chain.
		/// </summary>
		private sealed class SubfolderScope
		{
			public TreeNode currentNode;

			public string path;

			public int imageIndex;

			public TreeNode rootNode;

			public FolderList folder;

			public SubfolderScope()
			{
			}
		}

		private sealed class SubfolderAdder
		{
			public SubfolderScope scope;

			public string nodeName;

			/// <summary>
			/// The first call adds the node under rootNode. Each later call adds under the node
			/// made by the call before, so repeated calls build a chain one level deeper each time.
			/// </summary>
			public void AddNode()
			{
				if (scope.currentNode == null)
				{
					scope.currentNode = scope.rootNode.Nodes.Add(scope.path, nodeName, scope.imageIndex, scope.imageIndex);
					scope.folder.TreeNode = scope.currentNode;
					// Example: after calls with "A", "B" and "C" under root "R", folder.TreeNode
					// is node C and both FullPath and folderpath read "R\A\B\C" with the default
					// path separator.
					scope.folder.FullPath = scope.folder.folderpath = scope.currentNode.FullPath;
				}
				else
				{
					scope.currentNode = scope.currentNode.Nodes.Add(scope.path, nodeName, scope.imageIndex, scope.imageIndex);
					scope.folder.TreeNode = scope.currentNode;
					scope.folder.FullPath = scope.folder.folderpath = scope.currentNode.FullPath;
				}
			}
		}

		private sealed class BrowseDialogHandler
		{
			public BrowseLoadDialog dialog;

			public Form1 form;

			public BrowseDialogHandler()
			{
			}

			public void OnDialogClosed(object sender, FormClosedEventArgs e)
			{
				// Does nothing if the dialog is already cleared or was cancelled; clearing it
				// afterwards makes a second close event a no-op.
				if (this.dialog != null && !this.dialog.CancelProcess)
				{
					this.form.TempPath = this.dialog.tempPath;
					this.form.extactBodyByDXL = this.dialog.extactBodyByDXL;
					this.form.sourceFiles = this.dialog.sourceFileListData;
					this.form.showPredefinedFolders = this.dialog.showpredefinefolder;
					try
					{
						// With no source files no worker starts, but the copied settings still
						// replace the form's values.
						if (this.form.sourceFiles.Count > 0)
						{
							BackgroundWorker backgroundWorker = new BackgroundWorker();
							backgroundWorker.DoWork += this.form.OpenDatabases_DoWork;
							backgroundWorker.RunWorkerAsync();
						}
						this.dialog = null;
					}
					catch
					{
					}
				}
			}
		}

		private sealed class MailLoadSetup
		{
			public NotesViewEntryCollection entries;

			public Form1 form;

			/// <summary>
			/// Only lists of more than 100 entries raise Maximum and show the button; with 250
			/// entries Maximum becomes 250, while with 80 it keeps its previous value.
			/// </summary>
			public void SetProgressMaximum()
			{
				if (this.entries.Count > 100)
				{
					this.form.progressBar.Maximum = this.entries.Count;
					this.form.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class MailRowAdder
		{
			public MailLoadSetup setup;

			public int index;

			/// <summary>
			/// Reads form.currentMessageHeader at call time, so the row added is whatever header
			/// the loader has set just before this call.
			/// </summary>
			public void AddRow()
			{
				this.setup.form.itemList.AddObject(this.setup.form.currentMessageHeader);
				this.setup.form.progressBar.Value = this.index;
			}
		}

		/// <summary>
		/// Same threshold rule as MailLoadSetup, used for team document views.
		/// </summary>
		private sealed class TeamDocLoadSetup
		{
			public NotesViewEntryCollection entries;

			public Form1 form;

			public void SetProgressMaximum()
			{
				if (this.entries.Count > 100)
				{
					this.form.progressBar.Maximum = this.entries.Count;
					this.form.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class TeamDocRowAdder
		{
			public TeamDocLoadSetup setup;

			public int index;

			public void AddRow()
			{
				this.setup.form.itemList.AddObject(this.setup.form.currentMessageHeader);
				this.setup.form.progressBar.Value = this.index;
			}
		}

		/// <summary>
		/// Same threshold rule again, used for contact views.
		/// </summary>
		private sealed class ContactLoadSetup
		{
			public NotesViewEntryCollection entries;

			public Form1 form;

			public void SetProgressMaximum()
			{
				if (this.entries.Count > 100)
				{
					this.form.progressBar.Maximum = this.entries.Count;
					this.form.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class ContactRowAdder
		{
			public ContactLoadSetup setup;

			public int index;

			public void AddRow()
			{
				this.setup.form.itemList.AddObject(this.setup.form.currentMessageHeader);
				this.setup.form.progressBar.Value = this.index;
			}
		}

		private sealed class MessageLoadSetup
		{
			public NotesViewEntryCollection entries;

			public Form1 form;

			public void SetProgressMaximum()
			{
				if (this.entries.Count > 100)
				{
					this.form.progressBar.Maximum = this.entries.Count;
					this.form.loadingPanelButton.Visible = true;
				}
			}
		}

		/// <summary>
		/// Holds the loop index in a shared object so that AddRow reads the current value when it
		/// runs.
		/// </summary>
		private sealed class MessageCounter
		{
			public int index;
		}

		/// <summary>
		/// Unlike the other row adders, this one keeps its own header and subject instead of
		/// reading currentMessageHeader, and also puts the subject into the status text.
		/// </summary>
		private sealed class MessageRowAdder
		{
			public MessageCounter counter;

			public MessageLoadSetup setup;

			public string subject;

			public clsMessageHeader header;

			public void AddRow()
			{
				this.setup.form.itemList.AddObject(this.header);
				this.setup.form.statusLabel.Text = StringTable.Get(45710) + this.subject;
				this.setup.form.progressBar.Value = this.counter.index;
			}
		}

		private sealed class AttachmentTileAdder
		{
			public AttachmentList attachment;

			public Form1 form;

			public void AddTile()
			{
				// AddFileIcon returns the image index for the file's icon, which becomes the
				// tile's image next to the file name.
				this.form.AttachmentsView.Items.Add(this.attachment.fileName, this.form.iconListManager.AddFileIcon(this.attachment.filepath));
			}
		}
	}
}
