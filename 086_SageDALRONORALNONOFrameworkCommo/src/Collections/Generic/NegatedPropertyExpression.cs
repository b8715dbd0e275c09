/*
 * Wraps a PropertyFilterExpression as a filter and forwards both property paths to it. ToSqlString
 * renders the wrapped text inside a leading minus, so a wrapped rendering of Amount becomes "-
 * (Amount)".
 */
using System;
using System.Resources;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public sealed class NegatedPropertyExpression : FilterExpression
	{
		public NegatedPropertyExpression(PropertyFilterExpression propertyFilter)
		{
			this.PropertyFilter = propertyFilter;
		}

		private PropertyFilterExpression PropertyFilter { get; set; }

		public string PropertyPath
		{
			get
			{
				return this.PropertyFilter.PropertyPath;
			}
		}

		public string SourcePropertyPath
		{
			get
			{
				return this.PropertyFilter.SourcePropertyPath;
			}
			set
			{
				this.PropertyFilter.SourcePropertyPath = value;
			}
		}

		public override string ToSqlString(string format, ResourceManager resManager)
		{
			return String.Format("- ({0})", this.PropertyFilter.ToSqlString(format, resManager));
		}
	}
}
