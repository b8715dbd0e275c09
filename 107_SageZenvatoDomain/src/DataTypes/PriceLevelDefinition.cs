/*
 * Presents one price level's settings, stored at a fixed index of a shared list, as a bindable
 * object. The calculation base, operation and rounding are stored as shorts and exposed as enums,
 * with casts in both directions. Each setter writes into the list entry and raises PropertyChanged
 * only when the value actually changes.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class PriceLevelDefinition : IndexedItem<Sage.Zenvato.DataAccess.PriceLevelData>
    {
        #region Constructors
        internal PriceLevelDefinition(System.Collections.IList referencedCollection, int bindingIndex) : base(referencedCollection, bindingIndex)
        {
        }
        #endregion


        #region Public Members
        public bool Enabled
        {
            // DebuggerStepThrough makes the debugger step over these simple getters.
            [DebuggerStepThrough]
            get { return Value.Enabled; }
            set
            {
                // The comparison goes through the getter, so assigning the current value neither
                // writes nor notifies.
                if ( value != Enabled )
                {
                    Value.Enabled = value;
                    PostPropertySet( "Enabled", value );
                }
            }
        }

        /// <summary>
        /// Read-only here; the level number comes from the stored entry and cannot be changed
        /// through this wrapper.
        /// </summary>
        public int Level
        {
            [DebuggerStepThrough]
            get { return Value.Level; }
        }

        public string Name
        {
            [DebuggerStepThrough]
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


        /// <summary>
        /// The stored short is cast to the enum, so a stored number with no named member still
        /// comes back as an enum value of that number.
        /// </summary>
        public Sage.Zenvato.DataTypes.PriceLevelCalculationBase BasePriceSource
        {
            [DebuggerStepThrough]
            get { return (Sage.Zenvato.DataTypes.PriceLevelCalculationBase)Value.CalculationBase; }
            set
            {
                if (value != BasePriceSource)
                {
                    // The enum is narrowed to short for storage, matching the cast in the getter.
                    Value.CalculationBase = (short)value;
                    PostPropertySet("BasePriceSource", value);
                }
            }
        }


        /// <summary>
        /// Stored in Operation as a short and exposed as a PriceLevelOps value, using the same
        /// casting pattern as BasePriceSource.
        /// </summary>
        public Sage.Zenvato.DataTypes.PriceLevelOps AdjustmentOperation
        {
            [DebuggerStepThrough]
            get { return (Sage.Zenvato.DataTypes.PriceLevelOps)Value.Operation; }
            set
            {
                if (value != AdjustmentOperation)
                {
                    Value.Operation = (short)value;
                    PostPropertySet("AdjustmentOperation", value);
                }
            }
        }

        /// <summary>
        /// Exposes the stored IncDecValue; this wrapper applies no range check.
        /// </summary>
        public decimal AdjustmentFactor
        {
            [DebuggerStepThrough]
            get { return Value.IncDecValue; }
            set
            {
                if (value != AdjustmentFactor)
                {
                    Value.IncDecValue = value;
                    PostPropertySet("AdjustmentFactor", value);
                }
            }
        }

        /// <summary>
        /// Stored in Rounding as a short and exposed as PriceLevelRounding; RoundTo holds the
        /// separate RoundToCent amount.
        /// </summary>
        public Sage.Zenvato.DataTypes.PriceLevelRounding RoundingMagnitude
        {
            [DebuggerStepThrough]
            get { return (Sage.Zenvato.DataTypes.PriceLevelRounding)Value.Rounding; }
            set
            {
                if (value != RoundingMagnitude)
                {
                    Value.Rounding = (short)value;
                    PostPropertySet("RoundingMagnitude", value);
                }
            }
        }

        /// <summary>
        /// Maps to the stored RoundToCent amount, without rounding or validation here.
        /// </summary>
        public decimal RoundTo
        {
            [DebuggerStepThrough]
            get { return Value.RoundToCent; }
            set
            {
                if (value != RoundTo)
                {
                    Value.RoundToCent = value;
                    PostPropertySet("RoundTo", value);
                }
            }
        }
        #endregion
    }
}
