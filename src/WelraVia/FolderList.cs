/*
 * Holds one folder's name, path, record number, type and tree node as plain settable properties
 * with no checks. In Form1, SubfolderAdder sets TreeNode and copies that node's tree path into
 * both FullPath and folderpath, and FolderStatusUpdater reads foldername for the status text.
 */
using System.Windows.Forms;

namespace WelraVia
{
	public class FolderList
	{
		private string _foldername;

		private string _folderpath;

		private int _record;

		private string _type;

		private TreeNode _treeNode;

		private string _fullPath;

		public string foldername
		{
			get
			{
				return _foldername;
			}
			set
			{
				_foldername = value;
			}
		}

		public string folderpath
		{
			get
			{
				return _folderpath;
			}
			set
			{
				_folderpath = value;
			}
		}

		public int record
		{
			get
			{
				return _record;
			}
			set
			{
				_record = value;
			}
		}

		public string type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		public TreeNode TreeNode
		{
			get
			{
				return _treeNode;
			}
			set
			{
				_treeNode = value;
			}
		}

		public string FullPath
		{
			get
			{
				return _fullPath;
			}
			set
			{
				_fullPath = value;
			}
		}

		/// <summary>
		/// Leaves every field at its default: null strings and node, and record zero.
		/// </summary>
		public FolderList()
		{
		}
	}
}
