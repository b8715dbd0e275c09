/*
 * Pairs a sort list, which is created empty in the constructor and never replaced, with an
 * optional filter. IsEmpty is true only when there are no sorts and Filters is null.
 */
using System.Linq.Expressions;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public sealed class LoadModifiers
	{
		public LoadModifiers()
		{
			this.Sorts = new SortExpressionList();
			this.Filters = null;
		}

		public static LoadModifiers Create()
		{
			return new LoadModifiers();
		}

		public SortExpressionList Sorts { get; private set; }
		public FilterExpression Filters { get; set; }
		public bool IsEmpty
		{
			get
			{
				return ((this.Sorts.Count == 0) && (this.Filters == null));
			}
		}
	}
}
