using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.UI.Controls;
using System.Drawing;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BelviVan.UI
{
   /// <summary>
   /// Class to Create the Nodes for the Navigation Panel and control their
   /// colors and sub nodes
   /// </summary>
   public class BelviVanWizardNavigationListDefinition : NavigationListDefinition
   {
      /// <summary>
      /// Values for the sub node setting
      /// </summary>
      #region private fields

      private const int INDENTION_1 = 8;
      private const int INDENTION_2 = 9;
      private const int RED_LEVEL = 142;
      private const int GREEN_LEVEL = 141;
      private const int BLUE_LEVEL = 141;

      #endregion private fields

      #region constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public BelviVanWizardNavigationListDefinition()
      {
      }

      #endregion constructors

      #region overrides

      /// <summary>
      /// Initialize Fonts List
      /// Default = 8f Regular
      /// </summary>
      public override void InitializeFontLists()
      {
         // Two fonts are added to each list, bold first and then regular. The navigation panel is
         // expected to pick one by position, so keep the same order in all three lists.
         base.EnabledFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Bold, GraphicsUnit.Point, 0));
         base.EnabledFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0));
         base.DisabledFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Bold, GraphicsUnit.Point, 0));
         base.DisabledFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0));
         base.SelectedFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Bold, GraphicsUnit.Point, 0));
         base.SelectedFonts.Add(new Font("Tahoma", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0));
      }

      /// <summary>
      /// Sets the sub nodes to be indented in the sidebar to notify that they are subpages of the main node
      /// </summary>
      public override void InitializeIndentionsList()
      {
         // Two indention values are added, one per entry, in the same positional way as the font
         // lists. Changing the order swaps the indents.
         base.Indentions.Add(INDENTION_1);
         base.Indentions.Add(INDENTION_2);
      }

      /// <summary>
      /// Sets the colors of the nodes
      /// </summary>
      public override void InitializeColorsLists()
      {
         base.EnabledForeColors.Add(SystemColors.ControlText);
         // Disabled nodes use a fixed grey of 142,141,141 rather than a system color. As a result
         // it does not follow the Windows theme, unlike the other colors.
         base.DisabledForeColors.Add(Color.FromArgb(RED_LEVEL, GREEN_LEVEL, BLUE_LEVEL));
         base.SelectedForeColors.Add(SystemColors.HighlightText);
         base.SelectedBackColors.Add(SystemColors.Highlight);
         // Each color list gets exactly one entry, so every node level shares these colors.
         base.BackColors.Add(Color.Transparent);
      }

      /// <summary>
      /// Setting the names of the nodes and assigning them their node value
      /// </summary>
      public override void InitializeNodes()
      {
         // The base call runs first, so any nodes it defines come before the wizard steps.
         base.InitializeNodes();

         // Each node's Value is the page ID cast to int. The panel uses this value to tell which
         // wizard page a node belongs to.
         var intro = new NodeDefinition();
         intro.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Introduction.Title");
         intro.Value = (int)BelviVanWizardPageIDs.Introduction;
         var companySel = new NodeDefinition();
         companySel.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SelectCompany.Title");
         companySel.Value = (int)BelviVanWizardPageIDs.SelectCompany;
         var setupAccounts = new NodeDefinition();
         setupAccounts.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupAccounts.Title");
         setupAccounts.Value = (int)BelviVanWizardPageIDs.SetupAccounts;
         var setupTax = new NodeDefinition();
         setupTax.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SetupTaxes.Title");
         setupTax.Value = (int)BelviVanWizardPageIDs.SetupTaxes;
         var syncCust = new NodeDefinition();
         syncCust.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Sync.Title");
         syncCust.Value = (int)BelviVanWizardPageIDs.SyncCust;
         var fin = new NodeDefinition();
         fin.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Finish.Title");
         fin.Value = (int)BelviVanWizardPageIDs.Finish;

         // The order added here is the order shown in the sidebar. It matches the enum values 0 to
         // 5, so a new step needs both an enum value and an insert at the matching position.
         this.Nodes.Add(intro);
         this.Nodes.Add(companySel);
         this.Nodes.Add(setupAccounts);
         this.Nodes.Add(setupTax);
         this.Nodes.Add(syncCust);
         this.Nodes.Add(fin);
      }
         #endregion overrides

      #region internal members

      /// <summary>
      /// Node Name and node value defined here for easier reading of logic
      /// </summary>
      public enum BelviVanWizardPageIDs
      {
         /// <summary>
         /// These values are stored as node Values. Renumbering them changes which node maps to
         /// which page.
         /// </summary>
         Introduction = 0,
         SelectCompany = 1,
         SetupAccounts = 2,
         SetupTaxes = 3,
         SyncCust = 4,
         Finish = 5,
      }
      #endregion internal members
   }
}
