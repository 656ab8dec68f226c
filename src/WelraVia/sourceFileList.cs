using System.Collections.Generic;
using System.Windows.Forms;
using Domino;

namespace WelraVia
{
	/// <summary>
	/// One source database chosen by the user: its file, the Notes session, database and DXL
	/// exporter it was opened with, its root node in the folder tree, the folders found in it, and
	/// the folders picked for export.
	/// </summary>
	public class sourceFileList
	{
		/// <summary>File name of the database, used as the name of the export target.</summary>
		public string FileName = "";

		/// <summary>Full path of the database file.</summary>
		public string FilePath = "";

		public NotesSession session;

		public NotesDatabase database;

		public NotesDXLExporter exporter;

		public TreeNode RootNode;

		public List<FolderList> FolderList = new List<FolderList>();

		public List<FolderList> ExportMessageFolderList = new List<FolderList>();
	}
}
