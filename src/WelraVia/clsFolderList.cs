/*
 * Holds one PST folder's FolderInfo along with its tree node, full path, loaded MAPI messages,
 * their header rows and a message count, all as plain settable properties. Nothing in this class
 * ties messageCount to the list sizes, so whoever fills it keeps them in step.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace WelraVia
{
	public class clsFolderList
	{
		private FolderInfo _folderInfo;

		private TreeNode _treeNode;

		private string _fullPath;

		private List<MapiMessage> _messageList;

		private List<clsMessageHeader> _messageHeaderList;

		private int _messageCount;

		public FolderInfo folderInfo
		{
			get
			{
				return _folderInfo;
			}
			set
			{
				_folderInfo = value;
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

		public List<MapiMessage> MessageList
		{
			get
			{
				return _messageList;
			}
			set
			{
				_messageList = value;
			}
		}

		public List<clsMessageHeader> MessageHeaderList
		{
			get
			{
				return _messageHeaderList;
			}
			set
			{
				_messageHeaderList = value;
			}
		}

		public int messageCount
		{
			get
			{
				return _messageCount;
			}
			set
			{
				_messageCount = value;
			}
		}

		/// <summary>
		/// Leaves both lists and the folder info null and messageCount zero until a caller assigns
		/// them.
		/// </summary>
		public clsFolderList()
		{
		}
	}
}
