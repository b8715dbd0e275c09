using System;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    /// <summary>
    /// Base class for TransientDHOs. 
    /// TransientDHOs are intended to have a single level of serialization capability (because they are not editable).
    /// Therefore, most business logic does not need to implement ICloneable. Clone is automatically implemented.
    /// </summary>
    public abstract class TransientDHO : ICloneable
    {        
        #region ICloneable Members

        /// <summary>
        /// Shallow copy the TransientDHO.
        /// This will allow derived classes to create a field by field copy with MemberwiseClone.
        /// All fields that do not need a deep copy can then be excluded from the copy routine.
        /// This will simplify cloning a derived class.
        /// </summary>
        /// <returns>The shallow copied object</returns> 
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
