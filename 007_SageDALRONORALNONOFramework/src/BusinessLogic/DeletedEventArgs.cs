using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	/// <summary>
	/// An event of this nature happens before the actual operation has completed
	/// due to the inforamtion provided about the entity that participated in 
	/// the event.
	/// </summary>
	public class DeletedEventArgs : EntityPersistenceEventArgs
	{
		/// <summary>
		/// Built from the key and names only, so Entity is always null on a delete event.
		/// </summary>
		public DeletedEventArgs(KeyInfoBase key, string className, string fullClassName, BatchSequence sequence)
            :base(key, className, fullClassName, sequence)
		{
		}
	}
}
