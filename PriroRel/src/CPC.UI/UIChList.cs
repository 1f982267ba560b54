using System;

namespace CPC.UI
{
    /// <summary>
    /// The channel list's state: the node chosen last, and whether it was to be played.
    /// </summary>
    public class UIChList
    {
        public static readonly UIChList State = new UIChList();

        public ChList.Node CurrentNode;
        public event Action<ChList.Node, bool> NodeSet;

        public void Set2(ChList.Node node, bool select, bool play)
        {
            if (select)
                CurrentNode = node;
            NodeSet?.Invoke(node, play);
        }
    }
}
