using System;
using DT = System.Diagnostics;

namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Date/time comparison. Optionally applies a scalar function to the property and compares it
    /// with a second operand that may be a function, a property or a value.
    /// </summary>
    public class DateTimePropertyFilter : PropertyFilter
    {    
        public enum ScalarFunction
        {
            None = 0,
            Now,
            /// <summary>
            /// Takes an interval and two date/time operands, so it is the only function that needs
            /// Interval and a second operand.
            /// </summary>
            TimeStampDifference  // timestampdiff(interval, datetime expression1,datetime expression2)
        }

        public enum ComputeInterval
        {
            None = 0, Year, Quarter, Month, Week, Day, DayOfYear, Hour, Minute, Second, Millisecond 
        }

        public enum SecondOperandType
        {
            /// <summary>
            /// Tells which of the three second-operand fields is meaningful. Ignored means none of
            /// them is.
            /// </summary>
            Ignored = 0, Function, Property, Value
        }

        protected ScalarFunction m_targetFunction;
        protected ComputeInterval m_interval;
        protected SecondOperandType m_secondOperandKind;
        protected DateTimePropertyFilter m_secondOperandFunction;
        protected Enum m_secondOperandProperty;
        protected Object m_secondOperandValue;

        /// <summary>
        /// Constructs a date/time property filter with empty data members.
        /// An empty filter is usually considered the same as a null filter.
        /// </summary>
        public DateTimePropertyFilter()
        {
        }

        /// <summary>
        /// This read-only property indicates whether or not the specified
        /// scalar function has an Interval data member is applied to.
        /// </summary>
        public bool IntervalRequired
        {
            get 
            {
                bool retVal = false;

                // Only TimeStampDifference uses Interval. Now and None ignore it.
                switch( this.m_targetFunction )
                {
                    case ScalarFunction.TimeStampDifference:
                        retVal = true;
                        break;
                    default:
                        retVal = false;
                        break;
                }
                
                return retVal;
            }
        }

        /// <summary>
        /// This read-only property indicates whether or not the specified
        /// scalar function neet a first operand.
        /// </summary>
        public bool FirstOperandRequired
        {
            get 
            {
                bool retVal = false;

                // Now takes no operand. None means the raw property is compared, so it needs one.
                switch( this.m_targetFunction )
                {
                    case ScalarFunction.None:
                    case ScalarFunction.TimeStampDifference:
                        retVal = true;
                        break;
                    default:
                        retVal = false;
                        break;
                }
                
                return retVal;
            }
        }

        /// <summary>
        /// This read-only property indicates whether or not the specified
        /// property or binary function usually takes a second operand.
        /// </summary>
        public bool SecondOperandRequired
        {
            get 
            {
                bool retVal = false;

                // The rule must stay in step with the Function setter, which clears
                // SecondOperandKind whenever this is false.
                switch( this.m_targetFunction )
                {
                    case ScalarFunction.TimeStampDifference:
                        retVal = true;
                        break;
                    default:
                        retVal = false;
                        break;
                }
                
                return retVal;
            }
        }

        /// <summary>
        /// The scalar function to be called for the target property.
        /// </summary>
        public ScalarFunction Function
        { 
		    [DT.DebuggerStepThrough()]
		    get { return m_targetFunction;}
		    [DT.DebuggerStepThrough()]
		    set 
            { 
                // The function is stored before the check because SecondOperandRequired reads it.
                // When the new function is unary, the kind is reset to Ignored, but the old
                // operand values stay in their fields. Switching to TimeStampDifference leaves the
                // kind unchanged, so set the operand after Function.
                m_targetFunction = value;
                
                // set state data when the target operator changes 
                if( this.SecondOperandRequired == false )
                    m_secondOperandKind = SecondOperandType.Ignored;
                
            }
        }
        
        /// <summary>
        /// The interval value applied to the target scalar function.
        /// May not be applicable to all scalar function.
        /// </summary>
		public ComputeInterval Interval
        {
		    [DT.DebuggerStepThrough()]
		    get { return m_interval;}
		    [DT.DebuggerStepThrough()]
		    set { m_interval = value;}
        }

        /// <summary>
        /// The filter value applied to a SecondPropertyValue Kind.
        /// May not be applicable to all release SecondPropertyKind enums.
        /// </summary>
        public DateTimePropertyFilter SecondOperandFunction
        {
		    [DT.DebuggerStepThrough()]
		    get { return m_secondOperandFunction;}
		    // Each of the three operand setters overwrites SecondOperandKind, so the one assigned
		    // last decides which operand is used. The other fields are not cleared.
		    [DT.DebuggerStepThrough()]
		    set { m_secondOperandKind = SecondOperandType.Function; m_secondOperandFunction = value;}
        }

        /// <summary>
        /// The filter value applied to a SecondPropertyValue Kind.
        /// May not be applicable to all release SecondPropertyKind enums.
        /// </summary>
        public Enum SecondOperandProperty
        {
            [DT.DebuggerStepThrough()]
            get { return m_secondOperandProperty; }
            [DT.DebuggerStepThrough()]
            set { m_secondOperandKind = SecondOperandType.Property; m_secondOperandProperty = value; }
        }

        /// <summary>
        /// The filter value applied to a SecondPropertyValue Kind.
        /// May not be applicable to all release SecondPropertyKind enums.
        /// </summary>
        public Object SecondOperandValue
        {
            [DT.DebuggerStepThrough()]
            get { return m_secondOperandValue; }
            [DT.DebuggerStepThrough()]
            set { m_secondOperandKind = SecondOperandType.Value; m_secondOperandValue = value; }
        }

        /// <summary>
        /// A get-only accessor that returns the kind of second operand expected in the
        /// binary function or operation.
        /// </summary>
        public SecondOperandType SecondOperandKind { [DT.DebuggerStepThrough()] get{ return m_secondOperandKind;} } 

        /// <summary>
        /// This is an extension to the IEntityFilter interface.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // A function alone makes the filter non-empty, even with empty comparison data.
                return( (this.Function == ScalarFunction.None) && base.IsEmpty );
            }
        }
    }
}
