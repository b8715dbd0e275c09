using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	/// <summary>
	/// An event of this nature happens before the actual operation has completed
	/// due to the inforamtion provided about the entity that participated in 
	/// the event.
	/// </summary>
	public class SavedEventArgs : EntityPersistenceEventArgs
	{
		protected bool m_wasAdded;

		/// <summary>
		/// wasAdded tells a new record from an update of an existing one.
		/// </summary>
		public SavedEventArgs(bool wasAdded, Entity entity, BatchSequence sequence)
            :base(entity, sequence)
		{
			m_wasAdded = wasAdded;
		}

		public SavedEventArgs(bool wasAdded, KeyInfoBase key, string className, string fullClassName, BatchSequence sequence)
            :base(key, className, fullClassName, sequence)
		{
			m_wasAdded = wasAdded;
		}

		public bool WasAdded
		{
			get {return m_wasAdded;}
		}
	}
}
