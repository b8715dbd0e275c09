using System.Collections.Generic;
using System.Drawing;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    /// <summary>
    /// Defines all the Nodes to be added to the view.  
    /// This class is the one that should be changed so that different 
    /// lists can be created.
    /// </summary>
    public class NavigationListDefinition
    {
        // Definitions of the nodes
        private List<NodeDefinition> m_nodes;
        // The definition of the selected node.
        private NodeDefinition m_selectedNode;
        // Definition of the styles of the nodes
        private List<Color> m_selectedForeColors;
        private List<Color> m_enabledForeColors;
        private List<Color> m_disabledForeColors;
        //Back colors
        private List<Color> m_selectedBackColors;
        private List<Color> m_backColors;
        // Definition of the fonts used by the nodes
        private List<Font> m_selectedFonts;
        private List<Font> m_enabledFonts;
        private List<Font> m_disabledFonts;
        // Definition of the icons used by the nodes
        private List<Image> m_enabledIcons;
        private List<Image> m_disabledIcons;
        private List<Image> m_selectedIcons;
        // Spaces above each node
        private List<int> m_spacesAbove;
        // Indentions
        private List<int> m_indentions;

        /// <summary>
        /// Class CONSTRUCTOR
        /// </summary>
        public NavigationListDefinition()
        {
            m_nodes = new List<NodeDefinition>();
            m_selectedNode = null;

            m_selectedForeColors = new List<Color>();
            m_selectedBackColors = new List<Color>();
            m_backColors = new List<Color>();
            m_enabledForeColors = new List<Color>();
            m_disabledForeColors = new List<Color>();

            m_selectedFonts = new List<Font>();
            m_enabledFonts = new List<Font>();
            m_disabledFonts = new List<Font>();

            m_enabledIcons = new List<Image>();
            m_disabledIcons = new List<Image>();
            m_selectedIcons = new List<Image>();

            m_spacesAbove = new List<int>();
            m_indentions = new List<int>();

            // Runs from the constructor, so an overriding Initialize step runs before the derived
            // class's own constructor body.
            Initialize();
        }

        #region Properties

        public List<NodeDefinition> Nodes
        {
            get { return m_nodes; }
            set { m_nodes = value; }
        }

        public NodeDefinition SelectedNode
        {
            get { return m_selectedNode; }
            set { m_selectedNode = value; }
        }

        public List<Color> SelectedForeColors
        {
            get { return m_selectedForeColors; }
            set { m_selectedForeColors = value; }
        }

        public List<Color> SelectedBackColors
        {
            get { return m_selectedBackColors; }
            set { m_selectedBackColors = value; }
        }

        public List<Color> BackColors
        {
            get { return m_backColors; }
            set { m_backColors = value; }
        }

        public List<Color> EnabledForeColors
        {
            get { return m_enabledForeColors; }
            set { m_enabledForeColors = value; }
        }

        public List<Color> DisabledForeColors
        {
            get { return m_disabledForeColors; }
            set { m_disabledForeColors = value; }
        }

        public List<Font> SelectedFonts
        {
            get { return m_selectedFonts; }
            set { m_selectedFonts = value; }
        }

        public List<Font> EnabledFonts
        {
            get { return m_enabledFonts; }
            set { m_enabledFonts = value; }
        }

        public List<Font> DisabledFonts
        {
            get { return m_disabledFonts; }
            set { m_disabledFonts = value; }
        }

        public List<Image> EnabledIcons
        {
            get { return m_enabledIcons; }
            set { m_enabledIcons = value; }
        }

        public List<Image> DisabledIcons
        {
            get { return m_disabledIcons; }
            set { m_disabledIcons = value; }
        }

        public List<Image> SelectedIcons
        {
            get { return m_selectedIcons; }
            set { m_selectedIcons = value; }
        }

        public List<int> SpacesAbove
        {
            get { return m_spacesAbove; }
            set { m_spacesAbove = value; }
        }

        public List<int> Indentions
        {
            get { return m_indentions; }
            set { m_indentions = value; }
        }


        #endregion

        #region Methods

        /// <summary>
        /// initialize object
        /// </summary>
        public void Initialize()
        {
            //Create different types of icons
            InitializeIconLists();
            //Create different types of fonts
            InitializeFontLists();
            //Create different type colors lists
            InitializeColorsLists();
            // Initialize the actual node collection
            InitializeNodes();
            InitializeSpacesAboveList();
            InitializeIndentionsList();
        }

        /// <summary>
        /// Create different types of icons
        /// Enabled Icons
        /// Disabled Icons
        /// Selected Icons
        /// Each type has a different icon per level
        /// </summary>
        public virtual void InitializeIconLists()
        {
            #region Enabled
            // Each list is indexed by level, so there are three levels here: index 0 for level 1,
            // index 1 for level 2, and index 2 for level 3.
            EnabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level1.Enabled"));
            EnabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level2.Enabled"));
            EnabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level3.Enabled"));
            #endregion

            #region Disabled
            DisabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level1.Disabled"));
            DisabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level2.Disabled"));
            DisabledIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level3.Disabled"));
            #endregion

            #region Selected
            SelectedIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level1.Selected"));
            SelectedIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level2.Selected"));
            SelectedIcons.Add(ResourceManager.Instance.GetImage("NavigationPanel.Level3.Selected"));
            #endregion
        }//end method

        /// <summary>
        /// Create different types of Fonts
        /// Enabled font
        /// Disabled font
        /// Selected font
        /// Each type has a different font per level
        /// </summary>
        public virtual void InitializeFontLists()
        {
            // Index 0 (bold) styles the first level and index 1 (regular) the next; only two font
            // levels are defined, unlike the three icon levels.
            EnabledFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0));
            EnabledFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0));

            DisabledFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0));
            DisabledFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0));

            SelectedFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0));
            SelectedFonts.Add(new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0));
        }//end method

        /// <summary>
        /// Create different types of colors
        /// For text
        /// For background
        /// </summary>
        public virtual void InitializeColorsLists()
        {
            // Each colour list holds one entry, so every level shares the same colours unless more
            // are added.
            EnabledForeColors.Add(SystemColors.ControlText);
            DisabledForeColors.Add(SystemColors.GrayText);            
            SelectedForeColors.Add(SystemColors.HighlightText);
            SelectedBackColors.Add(SystemColors.Highlight);
            BackColors.Add(Color.Transparent);
        }//end method

        /// <summary>
        /// Define where each node will be placed, relative to a previous node
        /// </summary>
        public virtual void InitializeSpacesAboveList()
        {
            //Title - 16 pixels above
            SpacesAbove.Add(16);
            //Items - 9 pixels above
            SpacesAbove.Add(9);
        }

        /// <summary>
        /// Defines the identation (to the right) of each node
        /// </summary>
        public virtual void InitializeIndentionsList()
        {
            // The title starts flush left and items start 19 pixels in; indexing follows the same
            // level order as SpacesAbove.
            Indentions.Add(0);
            Indentions.Add(19);
        }

        /// <summary>
        /// Virtual method for initializing the nodes
        /// </summary>
        public virtual void InitializeNodes()
        {
        }
        #endregion
    }
}
