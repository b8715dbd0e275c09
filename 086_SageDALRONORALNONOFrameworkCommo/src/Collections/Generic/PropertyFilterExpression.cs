/*
 * Filter expression for a single property that renders either its PropertyPath or its
 * SourcePropertyPath, depending on the requested format. The constructor is internal, so instances
 * are created within the assembly.
 */
using System;
using System.Resources;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public sealed class PropertyFilterExpression : FilterExpression
	{
		internal PropertyFilterExpression( string propertyPath )
		{
			this.PropertyPath = propertyPath;
		}

		public string PropertyPath { get; private set; }

		public string SourcePropertyPath { get; set; }

		public override string ToSqlString( string format, ResourceManager resManager )
		{
			string result = String.Empty;

			// A null or empty format yields PropertyPath. The three SQL formats match
			// case-insensitively in the current culture and yield SourcePropertyPath, which stays
			// null until it is assigned.
			if( String.IsNullOrEmpty( format ) )
			{
				result = this.PropertyPath;
			}
			else if( format.Equals( FilterExpression.FormatString_EmbeddedSQL, StringComparison.CurrentCultureIgnoreCase )
				|| format.Equals( FilterExpression.FormatString_ParameterizedSQL, StringComparison.CurrentCultureIgnoreCase )
				|| format.Equals( FilterExpression.FormatString_SQL, StringComparison.CurrentCultureIgnoreCase ) )
			{
				result = this.SourcePropertyPath;
			}
			else
			{
				// Any other format renders the plain PropertyPath.
				result = this.PropertyPath;
			}

			return result;
		}

	}
}
