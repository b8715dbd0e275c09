using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	#region ZenvatoDHO

	/// <summary>
	/// This is the base class for Zenvato DHOs
	/// </summary>
	[Serializable]
	public abstract class ZenvatoDHO : EntityDHO
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected ZenvatoDHO() : base()  { }

		/// <summary>
		/// This method is called to create a new revision for a particular ZenvatoDHO
		/// </summary>
		/// <returns>A Revision object</returns>
		public override Revision CreateNewRevision()
		{
			// Every Zenvato DHO uses integer revisions; MyRevision relies on this.
			return new IntRevision();
		}
		
		/// <summary>
		/// Revision of this DHO
		/// </summary>
		public IntRevision MyRevision
		{
			// The cast throws if Revision holds a type other than IntRevision, for example after
			// an override of CreateNewRevision.
			get { return (IntRevision)Revision; }
		}

	}//end ZenvatoDHO

	#endregion ZenvatoDHO
}
