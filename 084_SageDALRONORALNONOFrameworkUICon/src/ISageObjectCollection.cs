using System.Collections;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Item collection exposed by list style controls.
    /// </summary>
    public interface ISageObjectCollection: IList
    {
	    /// <summary>
	    /// Bulk add and copy members added on top of IList.
	    /// </summary>
	    void AddRange(object[] items);

	    void CopyTo(object[] destination, int arrayIndex);
    }
}
