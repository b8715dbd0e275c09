using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI.Controls
{
    public partial class ZenvatoUserControl
    {
        /// <summary>The control is being laid out in the designer (not run by the program).</summary>
        protected bool IsDesignMode
        {
            get { return BaseUserControl.IsDesignMode; }
        }
    }
}
