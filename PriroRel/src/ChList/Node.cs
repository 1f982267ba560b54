using System.Collections.Generic;

namespace ChList
{
    /// <summary>
    /// A node of the channel tree: a folder with child nodes, or a channel.
    /// </summary>
    public class Node
    {
        public string Caption;
        /// <summary>The logo's URL, or its file name in the logos folder.</summary>
        public string Logo;
        public BaseTypes.Channel Channel;
        public readonly List<Node> Nodes = new List<Node>();
    }
}
