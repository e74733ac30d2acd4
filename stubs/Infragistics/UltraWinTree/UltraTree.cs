// Stand-in for the Infragistics UltraTree control (Infragistics.Win.UltraWinTree), built on the WinForms TreeView.
// The tree keeps its own logical nodes (UltraTreeNode, see UltraTreeNode.cs) and shows the visible ones as
// TreeNodes; selection, the active node and the select events follow the logical nodes, so code can select a
// hidden node and can move the selection with the events switched off.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree {
public enum SelectType { Single }

/// <summary>
/// Tree-wide behaviour settings; only single selection is used, which is the TreeView's own.
/// </summary>
public class Override {
    public SelectType SelectionType { get; set; }
}

public class TreeEventManager {
    /// <summary>
    /// While false the tree raises none of its select or activate events.
    /// </summary>
    public bool AllEventsEnabled { get; set; } = true;
}

public class SelectEventArgs : EventArgs {
    public SelectedNodesCollection NewSelections { get; }

    internal SelectEventArgs(SelectedNodesCollection newSelections)
    {
        NewSelections = newSelections;
    }
}

public class BeforeSelectEventArgs : CancelEventArgs {
    public SelectedNodesCollection NewSelections { get; }

    internal BeforeSelectEventArgs(SelectedNodesCollection newSelections)
    {
        NewSelections = newSelections;
    }
}

public class NodeEventArgs : EventArgs {
}

public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);
public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

public class UltraTree : TreeView, ISupportInitialize {
    readonly Dictionary<string, UltraTreeNode> _keys = new Dictionary<string, UltraTreeNode>();
    UltraTreeNode _active;
    UIElementBorderStyle _borderStyle;
    // Above 0 while the stand-in itself changes the TreeView, whose own select events are then not the user's.
    int _iSync;

    public new event AfterNodeSelectEventHandler AfterSelect;
    public new event BeforeNodeSelectEventHandler BeforeSelect;
    public event AfterNodeChangedEventHandler AfterActivate;

    public UltraTree()
    {
        Nodes = new TreeNodesCollection(this, null);
        SelectedNodes = new SelectedNodesCollection(this);
        // The text is drawn here so that a node's right images can follow it.
        DrawMode = TreeViewDrawMode.OwnerDrawText;
    }

    public new TreeNodesCollection Nodes { get; }

    public SelectedNodesCollection SelectedNodes { get; }

    public TreeEventManager EventManager { get; } = new TreeEventManager();

    public Override Override { get; set; }

    public new UIElementBorderStyle BorderStyle
    {
        get { return _borderStyle; }
        set
        {
            _borderStyle = value;
            base.BorderStyle = value == UIElementBorderStyle.Dotted
                ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
        }
    }

    /// <summary>
    /// The colour of the lines between nodes (the TreeView's LineColor).
    /// </summary>
    public Color NodeConnectorColor
    {
        get { return LineColor; }
        set { LineColor = value; }
    }

    /// <summary>
    /// How the connector lines are drawn where they meet a node's border (read by NodeConnectorUIElement).
    /// </summary>
    public UIElementBorderStyle NodeConnectorBorderStyle { get; set; }

    /// <summary>
    /// The node the context menu acts on; it is kept apart from the selection.
    /// </summary>
    public UltraTreeNode ActiveNode
    {
        get { return _active; }
        set
        {
            if (_active == value)
                return;
            _active = value;
            if (EventManager.AllEventsEnabled && AfterActivate != null)
                AfterActivate(this, new NodeEventArgs());
        }
    }

    // The designer code casts the tree to ISupportInitialize; nothing waits for the end of initialization.
    void ISupportInitialize.BeginInit() { }

    void ISupportInitialize.EndInit() { }

    /// <summary>
    /// Finds a node anywhere in the tree, hidden ones included; null when no node has the key.
    /// </summary>
    public UltraTreeNode GetNodeByKey(string key)
    {
        UltraTreeNode n;
        return _keys.TryGetValue(key, out n) ? n : null;
    }

    public UltraTreeNode GetNodeFromPoint(int x, int y)
    {
        TreeNode tn = GetNodeAt(x, y);
        return tn == null ? null : (UltraTreeNode)tn.Tag;
    }

    internal void AddKey(UltraTreeNode n)
    {
        _keys.Add(n.Key, n);
    }

    /// <summary>
    /// Drops a node that leaves the tree, with its subtree, from the keys, the selection and the active node.
    /// </summary>
    internal void Forget(UltraTreeNode n)
    {
        foreach (UltraTreeNode child in n.Nodes)
            Forget(child);
        UltraTreeNode known;
        if (_keys.TryGetValue(n.Key, out known) && known == n)
            _keys.Remove(n.Key);
        SelectedNodes.Remove(n);
        if (_active == n)
            _active = null;
    }

    /// <summary>
    /// Runs a change of the shown TreeNodes, then shows the logical selection again.
    /// </summary>
    internal void ChangeView(Action change)
    {
        _iSync++;
        try
        {
            change();
            UltraTreeNode sel = SelectedNodes.Count > 0 ? SelectedNodes[0] : null;
            TreeNode tn = sel != null && sel.TreeNode.TreeView == this ? sel.TreeNode : null;
            if (SelectedNode != tn)
                SelectedNode = tn;
        }
        finally
        {
            _iSync--;
        }
    }

    /// <summary>
    /// Makes n the only selected node, raising BeforeSelect (which may cancel) and AfterSelect.
    /// </summary>
    internal void SelectNode(UltraTreeNode n)
    {
        if (SelectedNodes.Count == 1 && SelectedNodes[0] == n)
            return;
        SelectedNodesCollection next = new SelectedNodesCollection(null);
        next.Set(n);
        if (!RaiseBeforeSelect(next))
            return;
        SelectedNodes.Set(n);
        ChangeView(() => { });
        RaiseAfterSelect(next);
    }

    internal void Deselect(UltraTreeNode n)
    {
        SelectedNodes.Remove(n);
        ChangeView(() => { });
    }

    bool RaiseBeforeSelect(SelectedNodesCollection next)
    {
        if (!EventManager.AllEventsEnabled || BeforeSelect == null)
            return true;
        BeforeSelectEventArgs e = new BeforeSelectEventArgs(next);
        BeforeSelect(this, e);
        return !e.Cancel;
    }

    void RaiseAfterSelect(SelectedNodesCollection next)
    {
        if (EventManager.AllEventsEnabled && AfterSelect != null)
            AfterSelect(this, new SelectEventArgs(next));
    }

    static SelectedNodesCollection SelectionOf(TreeNode tn)
    {
        SelectedNodesCollection c = new SelectedNodesCollection(null);
        c.Set(tn == null ? null : (UltraTreeNode)tn.Tag);
        return c;
    }

    // The user moved the TreeView's selection: it becomes the logical selection and the active node.
    protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
    {
        base.OnBeforeSelect(e);
        if (_iSync == 0 && !e.Cancel)
            e.Cancel = !RaiseBeforeSelect(SelectionOf(e.Node));
    }

    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
        base.OnAfterSelect(e);
        if (_iSync > 0)
            return;
        SelectedNodesCollection next = SelectionOf(e.Node);
        SelectedNodes.Set(next.Count > 0 ? next[0] : null);
        ActiveNode = next.Count > 0 ? next[0] : null;
        RaiseAfterSelect(next);
    }

    // Draws the text like the TreeView does, then the node's right images after it.
    protected override void OnDrawNode(DrawTreeNodeEventArgs e)
    {
        base.OnDrawNode(e);
        if (e.Bounds.IsEmpty)
            return;
        UltraTreeNode n = (UltraTreeNode)e.Node.Tag;
        bool highlight = e.Node.IsSelected && (Focused || !HideSelection);
        Color back = highlight ? SystemColors.Highlight : BackColor;
        Color fore = highlight ? SystemColors.HighlightText : ForeColor;
        using (SolidBrush b = new SolidBrush(back))
            e.Graphics.FillRectangle(b, e.Bounds);
        TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, fore,
            TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
        int x = e.Bounds.Right + 2;
        foreach (int i in n.RightImages.Items)
        {
            if (ImageList == null || i >= ImageList.Images.Count)
                continue;
            Image img = ImageList.Images[i];
            e.Graphics.DrawImage(img, x, e.Bounds.Top + (e.Bounds.Height - img.Height) / 2, img.Width, img.Height);
            x += img.Width + 2;
        }
    }
}
}
