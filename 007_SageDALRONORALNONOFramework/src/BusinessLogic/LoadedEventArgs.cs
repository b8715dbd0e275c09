using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// An event of this nature happens before the actual operation has completed
    /// due to the inforamtion provided about the entity that participated in 
    /// the event.
    /// </summary>
    public class LoadedEventArgs : EntityPersistenceEventArgs
	{
        /// <summary>
        /// Load events never carry a batch sequence; BatchSequence.None is always passed.
        /// </summary>
        public LoadedEventArgs(Entity entity)
            :base(entity, BatchSequence.None)
		{
        }

		public LoadedEventArgs(KeyInfoBase key, string className, string fullClassName)
            :base(key, className, fullClassName, BatchSequence.None)
		{
		}
	}
}
