/*
 * Renders a two-operand filter node as SQL text by calling ToSqlString on each side and placing
 * the operator between them. Comparison operators are written as fixed symbols, while AND and OR
 * come from the resource manager under the keys "And" and "Or". A side that is itself binary is
 * wrapped in parentheses so nested grouping survives. Unrecognised format strings throw.
 */
using System.Resources;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	using System.Text;

	/// <summary>
	/// Expression to describe binary operations such as AND and = (Conditional AND and equals, respectively).
	/// </summary>
	public sealed class BinaryFilterExpression : FilterExpression
	{
		public enum Operator
		{
			AndAlso,
			OrElse,
			Equal,
			GreaterThan,
			GreaterThanOrEqual,
			LessThan,
			LessThanOrEqual,
			NotEqual
		}
			
		/// <summary>
		/// ToSqlString dereferences both sides, so each must be non-null before rendering.
		/// </summary>
		internal BinaryFilterExpression(Operator operation, FilterExpression LHS, FilterExpression RHS)
		{
			this.Operation = operation;
			this.LeftHandSide = LHS;
			this.RightHandSide = RHS;
		}

		public FilterExpression LeftHandSide
		{
			get;private set;
		}

		public Operator Operation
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

			// The format is passed unchanged to both sides, so constants under it decide between
			// inline values and parameter placeholders.
			if (string.IsNullOrEmpty(format) || format.Equals(FilterExpression.FormatString_EmbeddedSQL, System.StringComparison.CurrentCultureIgnoreCase) || format.Equals(FilterExpression.FormatString_ParameterizedSQL, System.StringComparison.CurrentCultureIgnoreCase) || format.Equals(FilterExpression.FormatString_SQL, System.StringComparison.CurrentCultureIgnoreCase))
			{
				var sb = new StringBuilder();

				// Parenthesize left hand side when appropriate
				var needsLHSParen = ( this.LeftHandSide is BinaryFilterExpression );
				// Only binary children are parenthesised, because Contains nodes add their own.
				// For example, AndAlso(Equal(a,b), Equal(c,d)) renders as "(a = b) And (c = d)".
				if(needsLHSParen)
				{
					sb.Append("(");
				}

				sb.Append(this.LeftHandSide.ToSqlString(format, resManager));

				if(needsLHSParen)
				{
					sb.Append(")");
				}

				sb.Append(" ");

				switch (this.Operation)
				{
					case Operator.AndAlso :
						sb.Append(resManager.GetString("And"));
						break;
					case Operator.OrElse :
						sb.Append(resManager.GetString("Or"));
						break;
					case Operator.Equal :
						sb.Append("=");
						break;
					case Operator.GreaterThan :
						sb.Append(">");
						break;
					case Operator.GreaterThanOrEqual :
						sb.Append(">=");
						break;
					case Operator.LessThan :
						sb.Append("<");
						break;
					case Operator.LessThanOrEqual :
						sb.Append("<=");
						break;
					case Operator.NotEqual :
						sb.Append("<>");
						break;
					default:
						// Reached only when a value outside the declared Operator members has been
						// cast in.
						throw new System.ArgumentException("ToString() for operation not implemented.");
				}

				sb.Append(" ");

				// Parenthesize right hand side when appropriate
				var needsRHSParen = ( RightHandSide is BinaryFilterExpression );
				if(needsRHSParen)
				{
					sb.Append("(");
				}
				
				sb.Append(this.RightHandSide.ToSqlString(format, resManager));

				if(needsRHSParen)
				{
					sb.Append(")");
				}

				sqlString = sb.ToString();

			} 
			else 
			{
				throw new System.ArgumentException("Unknown format string.");
			}

			return sqlString;
		}
	}
}
