/*
 * Void reply type that adds nothing to TORDALORResponseDocument and relies entirely on its
 * inherited behaviour.
 */
using clSedApi;

namespace Sage.Framework.EFT.Acquirer
{
    internal class TORDALORVoidResponseDocument : TORDALORResponseDocument
    {
        public TORDALORVoidResponseDocument(IModuleResponse mr)
            : base(mr)
        {
        }
    }
}
