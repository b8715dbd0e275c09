/*
 * Code-behind for a field layer control that builds its markup, then removes the main grid's
 * background so the grid paints none.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.Payees;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{ 
   public partial class T99Int_FieldLayer : UserControl
   { 
      public T99Int_FieldLayer()
      {
         InitializeComponent();
         mainGrid.Background = null;
      }

   }
}
