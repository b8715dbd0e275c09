using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Interface to control validation
	/// </summary>
	/// <remarks>
	/// Allows controls to show errors
	/// </remarks>
	public interface ISageControlValidation
	{
        /// <summary>
        /// The main validation handler of interest to the host of a UI control
        /// </summary>
        event CancelEventHandler ValidationComplete;

        /// <summary>
        /// What the host says the problem is with the info
        /// </summary>
        ValidationProblem YourValidationProblem
        {
            // The host sets this to tell the control what is wrong with its value.
            get;
            set;
        }

        /// <summary>
        /// So you can alert the host of your current info 
        /// </summary>
        event System.EventHandler LastLossFocus;

    }
}
