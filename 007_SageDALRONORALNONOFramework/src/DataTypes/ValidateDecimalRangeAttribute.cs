/*
 * Range validation attribute bound to the static ValidationHelpers.ValidateDecimalMinMax method,
 * holding inclusive decimal bounds.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
	public sealed class ValidateDecimalRangeAttribute : ValidationMethodAttribute
	{
		private readonly decimal  m_max;
		private readonly decimal  m_min;

		/// <summary>
		/// C# attribute arguments cannot be decimal, so the bounds arrive as double and are cast.
		/// The cast throws OverflowException for doubles outside the decimal range.
		/// </summary>
		public ValidateDecimalRangeAttribute(double min, double max) : base("ValidateDecimalMinMax", typeof(ValidationHelpers))
		{
			m_min = (decimal)min;
			m_max = (decimal)max;
		}

		public decimal  Max
		{
			get	{ return m_max;	}
		}

		public decimal  Min
		{
			get	{ return m_min;	}
		}
	}
}
