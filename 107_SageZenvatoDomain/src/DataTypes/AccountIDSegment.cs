/*
 * Presents one account ID segment stored at a fixed index of a shared list as a bindable object.
 * Each property reads the list entry through IndexedItem.Value and writes straight into it. A
 * change notification is raised only when the new value differs from the current one. Because the
 * setters assign members of the returned entry, that entry type must be a reference type, and
 * changes land in the shared list itself.
 */
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;


using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class AccountIDSegment : IndexedItem<Sage.Zenvato.DataAccess.AccountSegmentData>
    {
        #region Constructors
        internal AccountIDSegment(System.Collections.IList referencedCollection, int bindingIndex) : base(referencedCollection, bindingIndex)
        {

        }
        #endregion


        #region Public Members
        /// <summary>
        /// Assigning the current length again neither stores anything nor raises PropertyChanged.
        /// </summary>
        public int Length
        {
            get { return Value.Length; }
            set
            {
                if (value != Length)
                {
                    Value.Length = value;
                    PostPropertySet("Length", value);
                }
            }
        }

        public string Name
        {
            get { return Value.Name; }
            set
            {
                if (value != Name)
                {
                    Value.Name = value;
                    PostPropertySet("Name", value);
                }
            }
        }

        public char Separator
        {
            // The separator is stored as a string but exposed as one char. A null or empty string
            // reads as '\0', and a longer string exposes only its first char: a stored "-." reads
            // as '-'. The setter stores the char as a one-character string.
            get { return string.IsNullOrEmpty(Value.Separator) ? '\0' : Value.Separator[0]; }
            set
            {
                if (value != Separator)
                {
                    Value.Separator = value.ToString();
                    PostPropertySet("Separator", value);
                }
            }
        }
        #endregion






    }
}
