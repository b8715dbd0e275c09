using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections
{
	/// <summary>
	/// <see cref="Sage.DALRONO.ACS.Framework.Common.Collections.BasicList{T}"/> implementation for classes that are loaded from <see cref="TransientDHO"/> objects.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is generally used for loading objects that are not persisted (e.g. transient) and do not have a proper
	/// <see cref="Sage.DALRONO.ACS.Framework.DataAccess.PersistentDLO"/> implementation.
	/// </para>
	/// </remarks>
	/// <typeparam name="T"></typeparam>
	public abstract class TransientEntityList<T> : BasicList<T>
	{
		/// <summary>
		/// Transforms the <see cref="TransientDHO"/> into a new object of type T.
		/// </summary>
		/// <param name="dho"></param>
		/// <returns></returns>
		protected abstract T TransformDHO(TransientDHO dho);

		/// <summary>
		/// Transforms a <see cref="List{TransientDHO}"/> loaded from a ListLDO AllRows method into the items of this list using
		/// the <see cref="TransformDHO"/> method.
		/// </summary>
		/// <param name="dhoList"></param>
		protected void TransformDHOList(List<TransientDHO> dhoList)
		{
			// Any items already in the list are dropped first, so calling this again replaces the
			// contents instead of appending to them.
			this.Clear();

			// The items keep the order of dhoList, one item for each DHO. A null dhoList throws
			// here, after the list has already been cleared.
			foreach (var dho in dhoList)
			{
				T val = TransformDHO(dho);
				this.Add(val);
			}
		}
	}
}
