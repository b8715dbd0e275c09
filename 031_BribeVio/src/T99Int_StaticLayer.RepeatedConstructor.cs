/*
 * Builds the static layer, then clears its main grid's background so the grid is transparent.
 */
namespace BribeVio
{
  public partial class T99Int_StaticLayer
  {
    public T99Int_StaticLayer()
    {
      InitializeComponent();

      mainGrid.Background = null;
    }
  }
}
