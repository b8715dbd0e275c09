using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	#region ComparerConverter<T> Class
    /// <summary>
    /// helper class to delegate the IComparer method to a weak type IComparer
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ComparerConverter<T> : IComparer<T>
    {
        #region Fields:
        private IComparer m_comparer;
        #endregion

        #region Constructors:
        public ComparerConverter(IComparer comparer)
        {
            // Null is not checked here; a null comparer throws NullReferenceException on the first
            // Compare.
            m_comparer = comparer;
        }
        #endregion

        #region IComparer<T> interface methods:
        public int Compare(T x, T y)
        {
            // Value-type items are boxed for every compare.
            return m_comparer.Compare(x, y);
        }
        #endregion
    }
	#endregion
}
