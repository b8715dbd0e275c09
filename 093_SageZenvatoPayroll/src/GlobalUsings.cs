global using MessageBoxExButtons = Sage.Framework.EFT.MessageBoxExButtons;
// The payroll setup wizard's name for a navigation node's child list.
global using NodeViewCollection = System.Collections.Generic.LinkedList<Sage.Zenvato.UI.Controls.NavigationPanel.NodeView>;
