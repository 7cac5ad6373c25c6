// Stand-in for SIL.FieldWorks.Common.Controls' TriStateTreeView: a TreeView whose nodes carry a
// check state, with only what this project calls (CheckState, GetChecked, SetChecked) plus the
// user's click on a node's check box. It shows the state with the TreeView's own check boxes: a
// GreyChecked node shows a ticked box and grey text.
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SIL.FieldWorks.Common.Controls
{
    public class TriStateTreeView : TreeView
    {
        // Unchecked must be 1: IEC61850SCLInterface.IsChecked casts the state to int and reads 1
        // as unchecked, everything else as checked.
        public enum CheckState
        {
            Unchecked = 1,
            Checked = 2,
            GreyChecked = 3
        }

        private class NodeState
        {
            // A node never set reads as Checked, so it is exported.
            public CheckState State = CheckState.Checked;
        }

        // Held per node without keeping nodes that have left the tree alive.
        private ConditionalWeakTable<TreeNode, NodeState> states = new ConditionalWeakTable<TreeNode, NodeState>();
        // True while this class itself ticks or clears a box, so OnAfterCheck ignores it.
        private bool showingState;

        public TriStateTreeView()
        {
            CheckBoxes = true;
        }

        public CheckState GetChecked(TreeNode node)
        {
            return states.GetOrCreateValue(node).State;
        }

        // Sets the node and its whole subtree, then brings its ancestors in line.
        public void SetChecked(TreeNode node, CheckState state)
        {
            SetSubtree(node, state);
            UpdateParents(node.Parent);
        }

        // Runs for a click on a check box (and the space key) once the box has flipped: the
        // node and its subtree take the box's new state.
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!showingState)
            {
                CheckState state = CheckState.Unchecked;
                if (e.Node.Checked)
                {
                    state = CheckState.Checked;
                }
                SetChecked(e.Node, state);
            }
            base.OnAfterCheck(e);
        }

        // Nodes added without SetChecked show their state when they come into view.
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                ShowState(child, GetChecked(child));
            }
            base.OnBeforeExpand(e);
        }

        private void SetSubtree(TreeNode node, CheckState state)
        {
            states.GetOrCreateValue(node).State = state;
            ShowState(node, state);
            foreach (TreeNode child in node.Nodes)
            {
                SetSubtree(child, state);
            }
        }

        // A parent is Checked or Unchecked when all its children are, else GreyChecked.
        private void UpdateParents(TreeNode parent)
        {
            while (parent != null)
            {
                CheckState state = GetChecked(parent.Nodes[0]);
                foreach (TreeNode child in parent.Nodes)
                {
                    if (GetChecked(child) != state)
                    {
                        state = CheckState.GreyChecked;
                    }
                }
                states.GetOrCreateValue(parent).State = state;
                ShowState(parent, state);
                parent = parent.Parent;
            }
        }

        private void ShowState(TreeNode node, CheckState state)
        {
            showingState = true;
            node.Checked = state != CheckState.Unchecked;
            showingState = false;
            if (state == CheckState.GreyChecked)
            {
                node.ForeColor = SystemColors.GrayText;
            }
            else
            {
                node.ForeColor = Color.Empty;
            }
        }
    }
}
