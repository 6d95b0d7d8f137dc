/*
 * Checks that GetAllNodes lists nodes in depth-first pre-order. From a TreeView it gives every
 * root and descendant, and from a node it gives that node and its descendants but not its
 * siblings.
 */
using System.Linq;
using System.Windows.Forms;
using Jalrono.Util;
using Xunit;

public class WinFormsTests
{
    [Fact]
    public void TreeNodesAreListedInPreOrder()
    {
        var tree = new TreeView();
        TreeNode first = tree.Nodes.Add("1");
        first.Nodes.Add("1.1").Nodes.Add("1.1.1");
        first.Nodes.Add("1.2");
        tree.Nodes.Add("2");

        Assert.Equal(new[] { "1", "1.1", "1.1.1", "1.2", "2" }, tree.GetAllNodes().Select(n => n.Text));
        Assert.Equal(new[] { "1.1", "1.1.1" }, first.Nodes[0].GetAllNodes().Select(n => n.Text));
    }
}
