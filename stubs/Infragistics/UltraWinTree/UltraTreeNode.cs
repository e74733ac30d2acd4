// Stand-in for the Infragistics UltraTree nodes and their collections (Infragistics.Win.UltraWinTree).
// An UltraTreeNode is one stable object that wraps one TreeNode (TreeNode.Tag holds the UltraTreeNode). It stays in
// its parent's Nodes while hidden; only its TreeNode leaves the TreeView.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree {
public class UltraTreeNode {
    // No image: an index past any ImageList, because -1 would show the tree's default image.
    const int NoImage = int.MaxValue;
    readonly UltraTree _tree;
    bool _bVisible = true;
    bool _bExpanded;

    internal readonly TreeNode TreeNode;

    internal UltraTreeNode(UltraTree tree, UltraTreeNode parent, string key, string text)
    {
        _tree = tree;
        Parent = parent;
        Key = key;
        TreeNode = new TreeNode(text);
        TreeNode.Name = key;
        TreeNode.Tag = this;
        TreeNode.ImageIndex = TreeNode.SelectedImageIndex = NoImage;
        Nodes = new TreeNodesCollection(tree, this);
        LeftImages = new ImagesCollection(() =>
        {
            TreeNode.ImageIndex = TreeNode.SelectedImageIndex = LeftImages.Items.Count > 0 ? LeftImages.Items[0] : NoImage;
        });
        RightImages = new ImagesCollection(() => _tree.Invalidate());
    }

    public string Key { get; }

    public object Tag { get; set; }

    /// <summary>
    /// The parent node, null for a root; a removed node keeps its parent.
    /// </summary>
    public UltraTreeNode Parent { get; }

    public TreeNodesCollection Nodes { get; }

    /// <summary>
    /// Image (ImageList index) left of the text.
    /// </summary>
    public ImagesCollection LeftImages { get; }

    /// <summary>
    /// Images (ImageList indexes) drawn right of the text, e.g. an error mark.
    /// </summary>
    public ImagesCollection RightImages { get; }

    public string Text
    {
        get { return TreeNode.Text; }
        set { TreeNode.Text = value; }
    }

    public bool Expanded
    {
        get { return TreeNode.TreeView != null ? TreeNode.IsExpanded : _bExpanded; }
        set
        {
            _bExpanded = value;
            ShowExpanded();
        }
    }

    public bool Selected
    {
        get { return _tree.SelectedNodes.Contains(this); }
        set
        {
            if (value)
                _tree.SelectNode(this);
            else
                _tree.Deselect(this);
        }
    }

    /// <summary>
    /// A hidden node keeps its place in Nodes and its key, but its TreeNode (and so its subtree) is not shown.
    /// </summary>
    public bool Visible
    {
        get { return _bVisible; }
        set
        {
            if (_bVisible == value)
                return;
            _bVisible = value;
            TreeNodesCollection owner = Owner;
            _tree.ChangeView(() =>
            {
                if (value)
                    owner.Show(this);
                else
                    TreeNode.Remove();
            });
        }
    }

    internal TreeNodesCollection Owner
    {
        get { return Parent != null ? Parent.Nodes : _tree.Nodes; }
    }

    internal void ShowExpanded()
    {
        if (TreeNode.TreeView == null)
            return;
        if (_bExpanded)
            TreeNode.Expand();
        else
            TreeNode.Collapse();
    }

    public void BringIntoView()
    {
        if (TreeNode.TreeView != null)
            TreeNode.EnsureVisible();
    }

    public void Remove()
    {
        Owner.Remove(this);
    }
}

/// <summary>
/// The child nodes of a node, or the root nodes of a tree, hidden ones included, in their logical order.
/// </summary>
public class TreeNodesCollection : IEnumerable {
    readonly UltraTree _tree;
    readonly UltraTreeNode _parent;
    readonly List<UltraTreeNode> _list = new List<UltraTreeNode>();

    internal TreeNodesCollection(UltraTree tree, UltraTreeNode parent)
    {
        _tree = tree;
        _parent = parent;
    }

    public int Count
    {
        get { return _list.Count; }
    }

    public UltraTreeNode this[int index]
    {
        get { return _list[index]; }
    }

    public UltraTreeNode Add(string key, string text)
    {
        return Insert(_list.Count, key, text);
    }

    /// <summary>
    /// Inserts a new node at the logical index (hidden siblings count); its key must be new to the whole tree.
    /// </summary>
    public UltraTreeNode Insert(int index, string key, string text)
    {
        UltraTreeNode n = new UltraTreeNode(_tree, _parent, key, text);
        _tree.AddKey(n);
        _list.Insert(index, n);
        _tree.ChangeView(() => Show(n));
        return n;
    }

    public void Clear()
    {
        foreach (UltraTreeNode n in _list)
            _tree.Forget(n);
        _list.Clear();
        _tree.ChangeView(() => ViewNodes.Clear());
    }

    public IEnumerator GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    internal void Remove(UltraTreeNode n)
    {
        if (!_list.Remove(n))
            return;
        _tree.Forget(n);
        _tree.ChangeView(() => n.TreeNode.Remove());
    }

    TreeNodeCollection ViewNodes
    {
        get { return _parent != null ? _parent.TreeNode.Nodes : ((TreeView)_tree).Nodes; }
    }

    /// <summary>
    /// Puts a visible node's TreeNode after the TreeNodes of its visible elder siblings.
    /// </summary>
    internal void Show(UltraTreeNode n)
    {
        if (!n.Visible)
            return;
        int at = 0;
        for (int i = 0; _list[i] != n; i++)
        {
            if (_list[i].Visible)
                at++;
        }
        ViewNodes.Insert(at, n.TreeNode);
        n.ShowExpanded();
    }
}

/// <summary>
/// The selected nodes (one at most, as the tree selects singly); the tree's own one also shows the selection.
/// </summary>
public class SelectedNodesCollection {
    readonly List<UltraTreeNode> _list = new List<UltraTreeNode>();
    readonly UltraTree _tree;

    internal SelectedNodesCollection(UltraTree tree)
    {
        _tree = tree;
    }

    public int Count
    {
        get { return _list.Count; }
    }

    public UltraTreeNode this[int index]
    {
        get { return _list[index]; }
    }

    public void Clear()
    {
        _list.Clear();
        if (_tree != null)
            _tree.ChangeView(() => { });
    }

    /// <summary>
    /// Makes n (or nothing, for null) the selection, without showing it.
    /// </summary>
    internal void Set(UltraTreeNode n)
    {
        _list.Clear();
        if (n != null)
            _list.Add(n);
    }

    internal void Remove(UltraTreeNode n)
    {
        _list.Remove(n);
    }

    internal bool Contains(UltraTreeNode n)
    {
        return _list.Contains(n);
    }
}

/// <summary>
/// The images of one side of a node, as ImageList indexes.
/// </summary>
public class ImagesCollection {
    internal readonly List<int> Items = new List<int>();
    readonly System.Action _changed;

    internal ImagesCollection(System.Action changed)
    {
        _changed = changed;
    }

    public int Add(int imageIndex)
    {
        Items.Add(imageIndex);
        _changed();
        return Items.Count - 1;
    }

    public void Clear()
    {
        Items.Clear();
        _changed();
    }
}
}
