using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>
    /// Define mechanisms for the view and controller to talk
    /// </summary>
    public interface ITicketView
    {
        /// <summary>
        /// Returns a DialogResult rather than a bool, so the view can report outcomes beyond yes or
        /// no.
        /// </summary>
        DialogResult ConfirmSave();
        bool ConfirmDelete();
        /// <summary>
        /// Lets the controller hand the save back to the view.
        /// </summary>
        bool Save(bool getConfirmation);
        void PushDataForView();
        void OnValidationWarning(ValidationProblem problem);
    }
}
