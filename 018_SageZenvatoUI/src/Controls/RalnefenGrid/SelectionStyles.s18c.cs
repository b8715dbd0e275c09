// The selection style of the spreadsheet stand-in (stubs/FarPoint.Win.Spread); held here until
// that stand-in carries it (the csproj leaves this file out once it does).
namespace FarPoint.Win.Spread
{
    public enum SelectionStyles { None, SelectionColors, SelectionRenderer, Both }
}
