/*
 * Code-behind for a static layer control that loads its markup and then sets the main grid's
 * background to null so it draws none.
 */
using Bratalin.NuForms;
using Bratalin.NuForms.Payees;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{ 
   public partial class T99Div_StaticLayer : UserControl
   { 
      public T99Div_StaticLayer()
      {
         InitializeComponent();
         mainGrid.Background = null;
      }
   
   }
}
