/*
 * ZenvatoApp for the PPAA_TRIAL flavor, supplying the Core trial end page file name.
 */
namespace PelvoVia.End.Utility
{
    class CoreApp : ZenvatoApp
    {
        public override string Flavor
        {
            get { return PPAA_TRIAL; }
        }

        public override string HTMLFilename
        {
            get { return "CoreTrial_ProductEnd.html"; }
        }
    }
}
