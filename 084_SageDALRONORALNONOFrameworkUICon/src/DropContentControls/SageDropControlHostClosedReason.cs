/*
 * Declares a closed-event handler signature and an enumeration of close reasons.
 */
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls
{
    public delegate void SageDropControlHostClosedEventHander(object sender,SageDropControlHostClosedEventArgs e);

    public enum SageDropControlHostClosedReason
    {
        /// <summary>
        /// Unknown comes first, so it is the default zero value.
        /// </summary>
        Unknown,Canceled,Accepted,NameChanged
    }


}
