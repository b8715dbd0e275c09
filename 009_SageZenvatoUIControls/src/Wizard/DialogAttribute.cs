/*
 * Marks a class with a DialogID. AllowMultiple lets one class carry several IDs, and Inherited =
 * false keeps derived classes from picking up the base class's IDs.
 */
using System;
using System.Resources;
using Sage.Zenvato.DataTypes;
using System.ComponentModel.Design;

namespace Sage.Zenvato.UI 
{
	/// <summary>
	/// Summary description for DialogAttribute.
	/// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]  
    public class DialogAttribute : Attribute
    {
        #region members
        /// <summary>
        /// Set by the constructor; the ID property reads and replaces it.
        /// </summary>
        private DialogID m_dialogID;
        #endregion //members

        #region Constructors and initializers

        public DialogAttribute(DialogID id)
        {
            m_dialogID = id;
        }
        #endregion // Constructors and initializers

        #region Properties
        public DialogID ID 
        {
            get 
            {
                return m_dialogID;
            }
            set 
            {
                m_dialogID = value;
            }
        }
        #endregion //Properties
    }
}
