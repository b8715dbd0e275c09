/*
 * Describes problems found by validation. Each ValidationProblem records a result, target
 * component, property name, message, tag and priority, and it orders itself so that errors come
 * before non-errors and, within each group, lower priority numbers come first. Two subclasses
 * build a default message when none is given: one for badly formatted input and one for values
 * outside an optional minimum and maximum. ValidationProblemList gathers problems and reports
 * whether any of them, or any for a given property, is an error.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	public class ValidationProblem : IComparable<ValidationProblem>
	{
		private ValidationResult m_result;
		private string m_propertyName = string.Empty;
		private string m_message = string.Empty;
		private ValidatingComponent m_object;
		private object m_tag;
		private int m_priority;

		public ValidationProblem()
		{
			Initialize();
		}

		public ValidationProblem(ValidationResult result, ValidatingComponent target, string propertyName, string msg)
		{
			Initialize();
			m_result = result;
			m_propertyName = propertyName;
			m_object = target;
			m_message = msg;
		}

		public ValidationProblem(ValidationResult result, ValidatingComponent target, string propertyName, string msg, object tag, int validationPriority)
		{
			Initialize();
			m_result = result;
			m_propertyName = propertyName;
			m_object = target;
			m_message = msg;
			m_tag = tag;
			m_priority = validationPriority;
		}

		private void Initialize()
		{
			// Every constructor runs this first, so problems without an explicit priority get this
			// large value and sort after any problem with a smaller priority.
			m_priority = 999999999;
		}

		public bool HadAnError => m_result == ValidationResult.Error;

        public bool HadAWarning => m_result == ValidationResult.Warning;

        public string Message
		{
			get { return m_message; }
			set { m_message = value; }
		}

		public string PropertyName
		{
			get { return m_propertyName; }
			set { m_propertyName = value; }
		}

		public ValidatingComponent Object
		{
			get { return m_object; }
			set { m_object = value; }
		}

		public ValidationResult Result
		{
			get { return m_result; }
			set { m_result = value; }
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public int Priority
		{
			get { return m_priority; }
			set { m_priority = value; }
		}

		public object MinMaxValue
		{
			get;
			set;
		}

        /// <summary>
        /// This is an explicit interface implementation, so ordering only applies through
        /// IComparable, for example with a default List.Sort; other is dereferenced, so a null
        /// argument throws.
        /// </summary>
        int IComparable<ValidationProblem>.CompareTo(ValidationProblem other)
        {
			// Non-errors get 2^32 added, which puts every error ahead of every non-error whatever
			// the priorities are. For example, an error with priority 5 scores 5 and a warning
			// with priority 1 scores 4294967297. Even int.MinValue plus 2^32 stays above
			// int.MaxValue, and using long keeps the sums from overflowing.
			long thisCompareValue = (HadAnError ? 0 : 0x100000000);
			thisCompareValue += Convert.ToInt64(Priority);

			long otherCompareValue = (other.HadAnError ? 0 : 0x100000000);
			otherCompareValue += Convert.ToInt64(other.Priority);

			long compareResult = thisCompareValue - otherCompareValue;

			// The long difference is reduced to -1, 0 or 1 instead of being cast to int, which
			// could lose its sign.
			return (compareResult == 0 ? 0 : (compareResult > 0 ? 1 : -1));
        }
	}

	public class ValidationProblemInvalidFormat : ValidationProblem
	{
		public ValidationProblemInvalidFormat(ValidationResult result, ValidatingComponent target, string propertyName, string value, string msg)
			: base(result, target, propertyName, msg)
		{
			// Only a null msg triggers the generated text; an empty string is kept as given.
			if (msg == null)
				Message = String.Format("Input ({0} is not in the correct format.", value);
		}

		/// <summary>
		/// Leaves target and property name null and always builds the message from value.
		/// </summary>
		public ValidationProblemInvalidFormat(ValidationResult result, string value)
			: this(result, null, null, value, null)
		{
		}
	}

	public class ValidationProblemRangeViolation<T> : ValidationProblem where T: struct 
	{
		public readonly T? DesiredValue;
		public readonly T? MinAcceptableValue;
		public readonly T? MaxAcceptableValue;

		public ValidationProblemRangeViolation(ValidationResult result, ValidatingComponent target, string propertyName, T desiredValue, T? minAcceptableValue, T? maxAcceptableValue, string msg)
			: base(result, target, propertyName, msg)
		{
			DesiredValue = desiredValue;
			MinAcceptableValue = minAcceptableValue;
			MaxAcceptableValue = maxAcceptableValue;

			// The text depends on which bounds are set. For example, desired 12 with no minimum
			// and a maximum of 10 gives the "too high" message.
			if (msg == null)
			{
				if (MinAcceptableValue.HasValue && MaxAcceptableValue.HasValue)
					Message = String.Format("Value ({0}) is outside of allowed range of {1} through {2}.", desiredValue.ToString(), minAcceptableValue.ToString(), maxAcceptableValue.ToString());
				else if (!MinAcceptableValue.HasValue && MaxAcceptableValue.HasValue)
					Message = String.Format("Value ({0}) is too high, it must not be greater than {1}.", desiredValue.ToString(), maxAcceptableValue.ToString());
				else if (MinAcceptableValue.HasValue && !MaxAcceptableValue.HasValue)
					Message = String.Format("Value ({0}) is too low, it must not be less than {1}.", desiredValue.ToString(), minAcceptableValue.ToString());
				else
					Message = String.Format("Value ({0}) is outside of allowed range.", desiredValue.ToString());
			}
		}

		public ValidationProblemRangeViolation(ValidationResult result, ValidatingComponent target, string propertyName, T desiredValue, T? minAcceptableValue, T? maxAcceptableValue)
			: this(result, target, propertyName, desiredValue, minAcceptableValue, maxAcceptableValue, null)
		{
		}

		public ValidationProblemRangeViolation(ValidationResult result, T desiredValue, T? minAcceptableValue, T? maxAcceptableValue)
			: this(result, null, null, desiredValue, minAcceptableValue, maxAcceptableValue)
		{
		}

		/// <summary>
		/// The plain T bounds convert to T? and pass to the nullable overload, so both bounds are
		/// set and the full-range message is used.
		/// </summary>
		public ValidationProblemRangeViolation(ValidationResult result, T desiredValue, T minAcceptableValue, T maxAcceptableValue)
			: this(result, null, null, desiredValue, minAcceptableValue, maxAcceptableValue)
		{
		}
	}

	public sealed class ValidationProblemList : List<ValidationProblem>
	{
		public bool HadAnError
		{
			get
			{
				bool retVal = false;

				// Stops at the first error; an empty list gives false, which makes HadNoErrors
				// true.
				foreach (ValidationProblem problem in this)
				{
					retVal |= (problem.Result == ValidationResult.Error);
					if (retVal) break;
				}

				return retVal;
			}
		}

		public bool HadAnErrorForProperty(string propertyName)
		{
			bool retVal = false;

			foreach (ValidationProblem problem in this)
			{
				// Uses ordinal string equality, so case matters, and a null propertyName matches
				// problems whose PropertyName is null.
				if (problem.Result == ValidationResult.Error && propertyName == problem.PropertyName)
				{
					retVal = true;
					break;
				}
			}

			return retVal;
		}

		public bool HadNoErrors { get { return (!HadAnError); } }
	}
}
