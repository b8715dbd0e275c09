// Stands in for the spreadsheet control library FarPoint.Win.Spread (a vendor assembly no registry serves).
// Only what 112 (the warm-start preloader) calls: it creates a SpreadView to page the library in.
namespace FarPoint.Win.Spread
{
    public partial class SpreadView : System.Windows.Forms.Control
    {
    }
}
