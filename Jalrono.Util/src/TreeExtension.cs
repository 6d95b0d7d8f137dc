using System.Collections.Generic;
using System.Windows.Forms;

namespace Jalrono.Util
{
	public static class TreeExtension
	{
		/// <summary>
		/// Recursively finds all nodes and sub-nodes of this tree
		/// </summary>
		public static List<TreeNode> GetAllNodes(this TreeView treeView)
		{
			var nodes = new List<TreeNode>();

			foreach (TreeNode node in treeView.Nodes)
			{
				GetAllNodesRecursive(node, nodes);
			}

			return nodes;
		}

		/// <summary>
		/// Recursively finds all nodes and sub-nodes of this treenode
		/// </summary>
		public static List<TreeNode> GetAllNodes(this TreeNode treeNode)
		{
			var nodes = new List<TreeNode>();
			// The starting node itself comes first in the result.
			GetAllNodesRecursive(treeNode, nodes);
			return nodes;

		}

		/// <summary>
		/// Recursively adds nodes to the passed-in list
		/// </summary>
		public static void GetAllNodesRecursive(this TreeNode treeNode, List<TreeNode> nodes)
		{
			// Pre-order: each node comes before its children, and siblings keep display order.
			// Recursion depth equals tree depth.
			nodes.Add(treeNode);

			foreach (TreeNode node in treeNode.Nodes)
			{
				GetAllNodesRecursive(node, nodes);
			}

		}
	}
}
