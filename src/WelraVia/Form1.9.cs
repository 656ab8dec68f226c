using System;
using System.ComponentModel;
using System.Windows.Forms;
using Domino;
using Strings;

namespace WelraVia
{
	public partial class Form1 : Form
	{
		static Form1()
		{
			PdName = StringTable.Get(51666);
		}

		/// <summary>
		/// Sets the product name and window title. This runs the same way whatever
		/// software_activation returns, and any failure is shown in a message box rather than
		/// thrown.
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
		/// Puts the window back to idle after a load. It selects the first root folder if there is
		/// one and expands the whole tree.
		/// </summary>
		private void ShowOpenDone()
		{
			progressBar.Value = 0;
			bool flag = MessageTree.Nodes != null && MessageTree.Nodes.Count > 0;
			if (flag)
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
		/// Idle state: unlocks the tree, hides the indicators and resets the progress bar to 0.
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

		private void OnSmtpSettingsClosed(object sender, FormClosedEventArgs e)
		{
			smtpConnections = sqlData.GetSTMPCNList();
		}

		private sealed class av
		{
			public TreeNode IR6XVae8Ko;

			public av()
			{
			}
		}

		private sealed class aw
		{
			public av Xs5XSXc9CI;

			public int E25XQZWETo;

			public Form1 bCRXtai1LF;

			public aw()
			{
			}

			/// <summary>
			/// Adds the root node with szDominoPath as both key and text. It uses one image index for
			/// the normal and selected image. The node is stored in the shared av so later steps
			/// can hang folders under it.
			/// </summary>
			public void bW2X62sA5y()
			{
				bCRXtai1LF.loadingPanel.Visible = true;
				bCRXtai1LF.loadingLabel.Text = StringTable.Get(37618);
				bCRXtai1LF.loadingCircle.Active = true;
				Xs5XSXc9CI.IR6XVae8Ko = bCRXtai1LF.MessageTree.Nodes.Add(bCRXtai1LF.szDominoPath, bCRXtai1LF.szDominoPath, E25XQZWETo, E25XQZWETo);
			}
		}

		private sealed class ax
		{
			public aw DgDXGkhkaR;

			public av FBrXw1mwB7;

			public FolderList ai0XBsZKop;

			public ax()
			{
			}

			public void NUPXm83vXS()
			{
				DgDXGkhkaR.bCRXtai1LF.statusLabel.Text = StringTable.Get(37680) + ai0XBsZKop.foldername.ToString() + StringTable.Get(6898);
			}
		}

		private sealed class ay
		{
			public TreeNode OHpXTgbbhn;

			public string LjyXRLq32F;

			public int If8XUmokXT;

			public TreeNode riIXLcJKu5;

			public FolderList TUkXvYan6M;

			public ay()
			{
			}
		}

		private sealed class az
		{
			public ay vqROYfPlQu;

			public string BKIO4WD06W;

			/// <summary>
			/// The first call adds the node under riIXLcJKu5. Each later call adds under the node
			/// made by the call before, so repeated calls build a chain one level deeper each time.
			/// </summary>
			public void LZ1XzAjInV()
			{
				bool flag = vqROYfPlQu.OHpXTgbbhn == null;
				if (flag)
				{
					vqROYfPlQu.OHpXTgbbhn = vqROYfPlQu.riIXLcJKu5.Nodes.Add(vqROYfPlQu.LjyXRLq32F, BKIO4WD06W, vqROYfPlQu.If8XUmokXT, vqROYfPlQu.If8XUmokXT);
					vqROYfPlQu.TUkXvYan6M.TreeNode = vqROYfPlQu.OHpXTgbbhn;
					// folderpath and FullPath both get the node's tree path, which uses the
					// TreeView's PathSeparator.
					vqROYfPlQu.TUkXvYan6M.FullPath = vqROYfPlQu.TUkXvYan6M.folderpath = vqROYfPlQu.OHpXTgbbhn.FullPath;
				}
				else
				{
					vqROYfPlQu.OHpXTgbbhn = vqROYfPlQu.OHpXTgbbhn.Nodes.Add(vqROYfPlQu.LjyXRLq32F, BKIO4WD06W, vqROYfPlQu.If8XUmokXT, vqROYfPlQu.If8XUmokXT);
					vqROYfPlQu.TUkXvYan6M.TreeNode = vqROYfPlQu.OHpXTgbbhn;
					vqROYfPlQu.TUkXvYan6M.FullPath = vqROYfPlQu.TUkXvYan6M.folderpath = vqROYfPlQu.OHpXTgbbhn.FullPath;
				}
			}
		}

		private sealed class ba
		{
			public BrowseLoadDialog XX1OdJvlUx;

			public Form1 vCmOAbuuA2;

			public ba()
			{
			}

			public void WFWOJscBi3(object e, FormClosedEventArgs arg)
			{
				// Acts only if the dialog still exists and was not cancelled. It copies the
				// dialog's choices onto the form before starting the load.
				bool flag = this.XX1OdJvlUx != null && !this.XX1OdJvlUx.CancelProcess;
				if (flag)
				{
					this.vCmOAbuuA2.TempPath = this.XX1OdJvlUx.tempPath;
					this.vCmOAbuuA2.extactBodyByDXL = this.XX1OdJvlUx.extactBodyByDXL;
					this.vCmOAbuuA2.sourceFiles = this.XX1OdJvlUx.sourceFileListData;
					this.vCmOAbuuA2.showPredefinedFolders = this.XX1OdJvlUx.showpredefinefolder;
					try
					{
						// An empty source list starts no load. The dialog reference is dropped
						// either way, so a second close event does nothing.
						bool flag2 = this.vCmOAbuuA2.sourceFiles.Count > 0;
						if (flag2)
						{
							BackgroundWorker backgroundWorker = new BackgroundWorker();
							// The load runs on a worker thread so the window stays responsive.
							backgroundWorker.DoWork += this.vCmOAbuuA2.backgroundWorker_DoWork1;
							backgroundWorker.RunWorkerAsync();
						}
						this.XX1OdJvlUx = null;
					}
					catch
					{
					}
				}
			}
		}

		private sealed class bb
		{
			public NotesViewEntryCollection VoSO8cv3vq;

			public Form1 zIpOWmtRlW;

			public void JvwOlbIM4F()
			{
				// The progress maximum and the counter are set only when there are more than 100
				// entries. With 100 or fewer, the maximum stays as it was, so later Value updates
				// must not go past it.
				bool flag = this.VoSO8cv3vq.Count > 100;
				if (flag)
				{
					this.zIpOWmtRlW.progressBar.Maximum = this.VoSO8cv3vq.Count;
					this.zIpOWmtRlW.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class bc
		{
			public bb TXLOrLhMO1;

			public int ETnOb4ABCv;

			public void ygpOPinLA7()
			{
				// Adds the form's current header object to the list and moves the progress bar to
				// the index held by this closure.
				this.TXLOrLhMO1.zIpOWmtRlW.itemList.AddObject(this.TXLOrLhMO1.zIpOWmtRlW.currentMessageHeader);
				this.TXLOrLhMO1.zIpOWmtRlW.progressBar.Value = this.ETnOb4ABCv;
			}
		}

		private sealed class bd
		{
			public NotesViewEntryCollection Fs0ODuqMWo;

			public Form1 nggO1vQFdu;

			public void ikuOcnsgfE()
			{
				bool flag = this.Fs0ODuqMWo.Count > 100;
				if (flag)
				{
					this.nggO1vQFdu.progressBar.Maximum = this.Fs0ODuqMWo.Count;
					this.nggO1vQFdu.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class be
		{
			public bd ypQOaQjJGx;

			public int afLOkBh8mJ;

			public void LYhO5AjRE6()
			{
				this.ypQOaQjJGx.nggO1vQFdu.itemList.AddObject(this.ypQOaQjJGx.nggO1vQFdu.currentMessageHeader);
				this.ypQOaQjJGx.nggO1vQFdu.progressBar.Value = this.afLOkBh8mJ;
			}
		}

		private sealed class bf
		{
			public NotesViewEntryCollection KduOO5C4Jq;

			public Form1 J0fOF7Tldt;

			public void yTcOX3EDnU()
			{
				bool flag = this.KduOO5C4Jq.Count > 100;
				if (flag)
				{
					this.J0fOF7Tldt.progressBar.Maximum = this.KduOO5C4Jq.Count;
					this.J0fOF7Tldt.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class bg
		{
			public bf zFSOyNyaJE;

			public int Ya9OHFt6wh;

			public void cnUO3SmXL8()
			{
				this.zFSOyNyaJE.J0fOF7Tldt.itemList.AddObject(this.zFSOyNyaJE.J0fOF7Tldt.currentMessageHeader);
				this.zFSOyNyaJE.J0fOF7Tldt.progressBar.Value = this.Ya9OHFt6wh;
			}
		}

		private sealed class bh
		{
			public NotesViewEntryCollection DhBOKvfIEQ;

			public Form1 U4fOE2MNUK;

			public void QY7OjORpZg()
			{
				bool flag = this.DhBOKvfIEQ.Count > 100;
				if (flag)
				{
					this.U4fOE2MNUK.progressBar.Maximum = this.DhBOKvfIEQ.Count;
					this.U4fOE2MNUK.loadingPanelButton.Visible = true;
				}
			}
		}

		private sealed class bi
		{
			public int Jy7O2vpYdn;
		}

		private sealed class bj
		{
			public bi LMEOIeQM1E;

			public bh t6LOiphRsH;

			public string skSO9pKUP7;

			public clsMessageHeader BiHOgWdBUF;

			public void ve1Opjukg7()
			{
				this.t6LOiphRsH.U4fOE2MNUK.itemList.AddObject(this.BiHOgWdBUF);
				// Shows the status prefix followed by skSO9pKUP7.
				this.t6LOiphRsH.U4fOE2MNUK.statusLabel.Text = StringTable.Get(45710) + this.skSO9pKUP7;
				this.t6LOiphRsH.U4fOE2MNUK.progressBar.Value = this.LMEOIeQM1E.Jy7O2vpYdn;
			}
		}

		private sealed class bk
		{
			public AttachmentList p45Osj7EIS;

			public Form1 fjVOedWhwW;

			public void FMhOqryBFr()
			{
				// Lists the attachment by file name. Its icon index comes from the icon for its
				// path on disk.
				this.fjVOedWhwW.AttachmentsView.Items.Add(this.p45Osj7EIS.fileName, this.fjVOedWhwW.iconListManager.AddFileIcon(this.p45Osj7EIS.filepath));
			}
		}
	}
}
