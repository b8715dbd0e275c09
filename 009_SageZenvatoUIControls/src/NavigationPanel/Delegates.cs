namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    /// <summary>
    /// How the navigation list lets the user move between its entries: TopDown starts with the
    /// first entry enabled and takes each entry's own enabled flag; the other modes (set by the
    /// wizards that host the panel) start every entry disabled.
    /// </summary>
    public enum NavigationMode
    {
        TopDown,
        Task,
        ShortList,
        Wizard,
        ToDo
    }

    namespace Delegates
    {
        /// <summary>Raised before and after a node's enabled/selected/expanded/available flag changes.</summary>
        public delegate void NodeModelStatusChangeDelegate(NodeModelStatusChangeArguments args);

        /// <summary>Raised before and after a node's indent or space above changes.</summary>
        public delegate void NodeModelBufferChangeDelegate(NodeModelBufferChangeArguments args);

        /// <summary>Raised before and after one of a node's icons changes.</summary>
        public delegate void NodeModelImageChangeDelegate(NodeModelImageChangeArguments args);

        /// <summary>Raised before and after one of a node's fonts changes.</summary>
        public delegate void NodeModelFontChangeDelegate(NodeModelFontChangeArguments args);

        /// <summary>Raised before and after one of a node's colours changes.</summary>
        public delegate void NodeModelColorChangeDelegate(NodeModelColorChangeArguments args);
    }
}
