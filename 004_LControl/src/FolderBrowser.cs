using System;
using System.IO;
using System.Windows.Forms;

namespace LControl
{
	/// <summary>
	/// The folder tree beside the FileBrowser's list. Its root is RootPath ("" lists the drives); the drives and
	/// sub-folders come from GetAllDriveDele and GetSubDirectoryDele, read when a node is first opened.
	/// </summary>
	public class FolderBrowser : UserControl
	{
		private TreeView Tree;
		private string _RootPath = "";
		private string _RootText = "";
		private bool _ShowHiddenDir;

		public GetAllDriveDelegate GetAllDriveDele;
		public GetSubDirectoryDelegate GetSubDirectoryDele;

		public event AfterSelectEventHandler AfterSelect;

		public FolderBrowser()
		{
			Tree = new TreeView();
			Tree.Dock = DockStyle.Fill;
			Tree.HideSelection = false;
			Tree.BeforeExpand += new TreeViewCancelEventHandler(Tree_BeforeExpand);
			Tree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
			Controls.Add(Tree);
			ResetTree();
		}

		public string RootPath
		{
			get { return _RootPath; }
			set
			{
				_RootPath = value;
				ResetTree();
			}
		}

		public string RootText
		{
			get { return _RootText; }
			set
			{
				_RootText = value;
				Tree.Nodes[0].Text = value;
			}
		}

		public bool ShowHiddenDir
		{
			get { return _ShowHiddenDir; }
			set
			{
				_ShowHiddenDir = value;
				ResetTree();
			}
		}

		/// <summary>
		/// Setting it opens the tree down to the deepest node that is the path or holds it, and selects that node.
		/// </summary>
		public string SelectedPath
		{
			get
			{
				if (Tree.SelectedNode == null)
				{
					return _RootPath;
				}
				return ((TreeNodeTag)Tree.SelectedNode.Tag).FullPath;
			}
			set
			{
				LPath target = new LPath(value);
				TreeNode node = Tree.Nodes[0];
				while (new LPath(((TreeNodeTag)node.Tag).FullPath) != target)
				{
					FillNode(node);
					TreeNode next = null;
					foreach (TreeNode child in node.Nodes)
					{
						LPath path = new LPath(((TreeNodeTag)child.Tag).FullPath);
						if (path == target || path.IsParent(target))
						{
							next = child;
							break;
						}
					}
					if (next == null)
					{
						break;
					}
					node = next;
				}
				Tree.SelectedNode = node;
			}
		}

		private void ResetTree()
		{
			Tree.Nodes.Clear();
			AddNode(Tree.Nodes, _RootText, _RootPath, _RootPath == "" ? NodeKind.Computer : NodeKind.Folder);
		}

		// Each new node gets an empty child, so that it can be opened before its sub-folders are read.
		private static void AddNode(TreeNodeCollection nodes, string text, string path, NodeKind kind)
		{
			TreeNode node = new TreeNode(text);
			node.Tag = new TreeNodeTag(path, kind, false);
			node.Nodes.Add("");
			nodes.Add(node);
		}

		private void FillNode(TreeNode node)
		{
			TreeNodeTag tag = (TreeNodeTag)node.Tag;
			if (tag.Refreshed)
			{
				return;
			}
			node.Nodes.Clear();
			if (tag.Kind == NodeKind.Computer)
			{
				LDriveInfo[] drives = null;
				if (GetAllDriveDele != null)
				{
					GetAllDriveDele(out drives);
				}
				if (drives != null)
				{
					foreach (LDriveInfo di in drives)
					{
						AddNode(node.Nodes, di.Name, di.Name, NodeKind.Folder);
					}
				}
			}
			else
			{
				LDirectoryInfo[] dirs = null;
				if (GetSubDirectoryDele != null)
				{
					GetSubDirectoryDele(tag.FullPath, out dirs);
				}
				if (dirs != null)
				{
					foreach (LDirectoryInfo di in dirs)
					{
						if (_ShowHiddenDir || (di.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
						{
							AddNode(node.Nodes, di.Name, di.FullName, NodeKind.Folder);
						}
					}
				}
			}
			tag.Refreshed = true;
		}

		private void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				FillNode(e.Node);
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErr1);
			}
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, new FolderBrowserEventArgs(((TreeNodeTag)e.Node.Tag).FullPath));
			}
		}
	}
}
