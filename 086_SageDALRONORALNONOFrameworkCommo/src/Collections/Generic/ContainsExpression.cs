using System.Resources;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	using System.Text;

	/// <summary>
	/// Expression to describe Contains operations 
	/// </summary>
	public sealed class ContainsExpression : FilterExpression
	{
		/// <summary>
		/// ENUMs for Contains expression where SearchPattern specifies where to search for a Constant expression (e.g.  
		/// BeginsWith - search whether the expression begins with the string specified in RHS.  EndsWith and Contains
		/// create inclusive expressions that accept strings.
		/// </summary>
		public enum SearchLocation
		{
			Contains,
			BeginsWith,
			EndsWith
		}
			
		internal ContainsExpression(SearchLocation searchPattern, FilterExpression LHS, ConstantFilterExpression RHS)
		{
			this.LeftHandSide = LHS;
			this.RightHandSide = RHS;
			this.SearchPattern = searchPattern;
		}

		public FilterExpression LeftHandSide
		{
			get;private set;
		}

		public SearchLocation SearchPattern
		{
			get;private set;
		}

		public FilterExpression RightHandSide
		{
			get;private set;
		}

        public override string ToSqlString(string format, ResourceManager resManager)
		{
			var sqlString = string.Empty;

			if (string.IsNullOrEmpty(format) || format.Equals(FilterExpression.FormatString_EmbeddedSQL, System.StringComparison.CurrentCultureIgnoreCase) || format.Equals(FilterExpression.FormatString_ParameterizedSQL, System.StringComparison.CurrentCultureIgnoreCase) || format.Equals(FilterExpression.FormatString_SQL, System.StringComparison.CurrentCultureIgnoreCase))
			{
				var sb = new StringBuilder();

				sb.Append("(");

				// The left side is cast to text so that LIKE can also run against non-string
				// columns; any other kind of operand is silently left out, which leaves an
				// incomplete LIKE.
				if (this.LeftHandSide is PropertyFilterExpression || this.LeftHandSide is ConstantFilterExpression)
				{
					sb.Append(" CAST(" + this.LeftHandSide.ToSqlString(format, resManager) + " AS CHAR(2000))");
				}

				sb.Append(" LIKE ");

				if (this.RightHandSide is ConstantFilterExpression)
				{
					// The wildcards are not written here; RHSSqlString builds the value that is
					// bound to the placeholder.
					sb.Append(this.RightHandSide.ToSqlString(format, resManager));
				}

				sb.Append(")");

				sqlString = sb.ToString();

			} 
			else 
			{
				throw new System.ArgumentException("Unknown format string.");
			}

			return sqlString;
		}

		/// <summary>
		/// Return a RHS String with search location wildcards
		/// </summary>
		/// <param name="wildcard">wildcard string supported by the SQL engine</param>
		/// <param name="escape">Escape character for wildcards embedded in the strings</param>
		/// <returns>String with embedded wildcards configured as directed by the SearchLocation enumeration</returns>
		public string RHSSqlString(string wildcard, string escape) 
		{
			var rhs = (ConstantFilterExpression)this.RightHandSide;

			string result = null;

			switch (this.SearchPattern)
			{
				case SearchLocation.Contains : 
					result = wildcard;
					// Wildcards inside the search text are escaped before being wrapped, so they
					// match literally. With wildcard "%" and escape "\", the text 50% under
					// Contains becomes %50\%%.
					result += rhs.Value.ToString().Replace(wildcard, escape + wildcard);
					result += wildcard;
					break;
				case SearchLocation.BeginsWith :
					result = rhs.Value.ToString().Replace(wildcard, escape + wildcard);
					result += wildcard;				
					break;
				case SearchLocation.EndsWith :
					result = wildcard;
					result += rhs.Value.ToString().Replace(wildcard, escape + wildcard);
					break;
                default:
				    throw new System.ArgumentException("ToString() for Contains pattern not implemented.");
			}

			return result;
		}
	}
}
