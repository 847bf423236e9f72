// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: a tree on the standard TreeView, with keyed nodes, selection
// and AfterSelect raised for user clicks, node.Selected = true and SelectedNodes.Clear().
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeColumnSet { }

    public class UltraTreeColumnSettings
    {
        public UltraTreeColumnSet RootColumnSet { get; set; }
    }

    public class SelectedNodesCollection
    {
        readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
        readonly UltraTree tree;
        internal SelectedNodesCollection(UltraTree tree, IEnumerable<UltraTreeNode> items) { this.tree = tree; nodes.AddRange(items); }
        public int Count => nodes.Count;
        public UltraTreeNode this[int index] => nodes[index];
        public void Clear() => tree?.SelectNode(null);
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    /// <summary>Nodes of the tree or of one node, over the TreeNodeCollection it wraps.</summary>
    public class TreeNodesCollection : IEnumerable
    {
        internal readonly TreeNodeCollection nodes;
        readonly Func<UltraTree> treeOf;
        internal TreeNodesCollection(TreeNodeCollection nodes, Func<UltraTree> treeOf) { this.nodes = nodes; this.treeOf = treeOf; }

        public int Count => nodes.Count;
        public UltraTreeNode this[int index] => UltraTreeNode.Of(nodes[index]);
        public UltraTreeNode Add(UltraTreeNode node) { nodes.Add(node.node); return node; }
        public void Clear() { nodes.Clear(); treeOf()?.Forget(); }
        public bool Exists(string key) => nodes.ContainsKey(key ?? "");
        public IEnumerator GetEnumerator() { foreach (TreeNode n in nodes) yield return UltraTreeNode.Of(n); }
    }

    public class UltraTreeNode
    {
        internal readonly TreeNode node = new TreeNode();

        public UltraTreeNode() { node.Tag = this; }
        public UltraTreeNode(string key, string text) : this() { Key = key; Text = text; }

        internal static UltraTreeNode Of(TreeNode n) => n?.Tag as UltraTreeNode;
        UltraTree Tree => node.TreeView?.Parent as UltraTree;

        public string Key { get => node.Name; set => node.Name = value ?? ""; }
        public string Text { get => node.Text; set => node.Text = value; }
        public object Tag { get; set; }
        public TreeNodesCollection Nodes => new TreeNodesCollection(node.Nodes, () => Tree);
        public UltraTreeNode Parent => Of(node.Parent);
        public int Index => node.Index;
        public int Level => node.Level;
        public bool Expanded { get => node.IsExpanded; set { if (value) node.Expand(); else node.Collapse(); } }
        public bool Selected
        {
            get => Tree != null && Tree.IsSelected(this);
            set { var t = Tree; if (t != null) t.SelectNode(value ? this : null); }
        }

        public void ExpandAll() => node.ExpandAll();

        public void Remove()
        {
            var t = Tree;
            node.Remove();
            t?.Forget();
        }

        /// <summary>Moves the node to the end of, or to a position in, another node collection.</summary>
        public void Reposition(TreeNodesCollection target) => Reposition(target, -1);
        public void Reposition(TreeNodesCollection target, int index)
        {
            var t = Tree;
            node.Remove();
            if (index < 0 || index > target.nodes.Count) target.nodes.Add(node);
            else target.nodes.Insert(index, node);
            if (t != null && (t.ActiveNode == this || t.IsSelected(this))) node.TreeView.SelectedNode = node;
        }
    }

    /// <summary>Tree control: a TreeView filling the control; selection kept here.</summary>
    public class UltraTree : Control, ISupportInitialize
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        readonly List<UltraTreeNode> selected = new List<UltraTreeNode>();
        UltraTreeNode active;
        Appearance appearance;

        public UltraTree()
        {
            Controls.Add(view);
            // user selection: a click on a node or a keyboard move (the TreeView's own
            // selection changes, e.g. on first focus, are not selections of this tree)
            view.NodeMouseClick += (s, e) => { if (e.Node != null && e.Button == MouseButtons.Left) SelectNode(UltraTreeNode.Of(e.Node)); };
            view.KeyUp += (s, e) =>
            {
                if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Home || e.KeyCode == Keys.End) && view.SelectedNode != null)
                    SelectNode(UltraTreeNode.Of(view.SelectedNode));
            };
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            Size = new System.Drawing.Size(150, 150);
        }

        public event AfterNodeSelectEventHandler AfterSelect;
        public TreeNodesCollection Nodes => new TreeNodesCollection(view.Nodes, () => this);
        public SelectedNodesCollection SelectedNodes => new SelectedNodesCollection(this, selected);
        public UltraTreeColumnSettings ColumnSettings { get; } = new UltraTreeColumnSettings();
        public bool FlatMode { get; set; }
        public bool HideSelection { get => view.HideSelection; set => view.HideSelection = value; }
        public Appearance Appearance
        {
            get => appearance ?? (appearance = new Appearance());
            set { appearance = value; if (value != null && !value.BackColor.IsEmpty) view.BackColor = value.BackColor; }
        }

        public UltraTreeNode ActiveNode
        {
            get => active != null && active.node.TreeView == view ? active : null;
            set { active = value; view.SelectedNode = value?.node; }
        }

        public void ExpandAll() => view.ExpandAll();

        internal bool IsSelected(UltraTreeNode n) => selected.Contains(n);

        /// <summary>Drops selection/active references to nodes no longer in the tree.</summary>
        internal void Forget()
        {
            selected.RemoveAll(n => n.node.TreeView != view);
            if (active != null && active.node.TreeView != view) active = null;
        }

        /// <summary>Makes node the only selected (and active) node, or clears the selection; raises AfterSelect.</summary>
        internal void SelectNode(UltraTreeNode node)
        {
            selected.Clear();
            if (node != null) { selected.Add(node); active = node; }
            view.SelectedNode = node?.node;
            AfterSelect?.Invoke(this, new SelectEventArgs(new SelectedNodesCollection(this, selected)));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
