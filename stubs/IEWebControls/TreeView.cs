// Stand-in for the TreeView and TreeNode of Microsoft's "IE WebControls" (Microsoft.Web.UI.WebControls),
// which no package registry serves. Only the members that the shop's two callers use: a tree of nodes
// with Text and NodeData, rendered as nested lists (each item carries its NodeData in a "nodedata"
// attribute for the page's script).
using System.Collections;
using System.Web;
using System.Web.UI;

namespace Microsoft.Web.UI.WebControls
{
    public class TreeNodeCollection : CollectionBase
    {
        public void Add(TreeNode node)
        {
            List.Add(node);
        }

        internal void Render(HtmlTextWriter writer)
        {
            if (Count == 0)
                return;
            writer.Write("<ul>");
            foreach (TreeNode node in List)
                node.Render(writer);
            writer.Write("</ul>");
        }
    }

    public class TreeNode
    {
        public string Text = "";
        public string NodeData = "";
        readonly TreeNodeCollection nodes = new TreeNodeCollection();

        public TreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        internal void Render(HtmlTextWriter writer)
        {
            writer.Write("<li nodedata=\"" + HttpUtility.HtmlAttributeEncode(NodeData) + "\">" + HttpUtility.HtmlEncode(Text));
            nodes.Render(writer);
            writer.Write("</li>");
        }
    }

    public class TreeView : System.Web.UI.WebControls.WebControl
    {
        readonly TreeNodeCollection nodes = new TreeNodeCollection();

        public TreeView() : base(HtmlTextWriterTag.Div)
        {
        }

        public TreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            nodes.Render(writer);
        }
    }
}
