using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>  
    /// This is a class that identifies a revision of a database instance
    /// </summary>
    /// 
    /// <remarks>  
    /// The Instance Rev is a number that is incremented on each save of a database instance.
    /// It is useful as a fast and non-time based mechanism to determine changes in an instance
    /// on a given connection.
    /// </remarks>
    [Serializable]
    public abstract class Revision : ICloneable
    {
        /// <summary>
        /// Shallow copy: reference fields in a subclass are shared between the original and the
        /// clone.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Ignores the format and returns the type name unless a subclass overrides it.
        /// </summary>
        public virtual string ToString(string format)
        {
            return base.ToString();
        }

        /// <summary>
        /// Increments the Revision value.
        /// </summary>
        public abstract void Increment();
    }

    /// <summary>
    /// Stands for no revision; Increment does nothing, so the value never changes.
    /// </summary>
    public class NullRevision : Revision
    {
        public static NullRevision Value
        {
            get
            {
                // Lazy creation is not synchronised, so two threads may each build an instance on
                // first access.
                if (s_Instance == null)
                    s_Instance = new NullRevision();
                return s_Instance;
            }
        }

        public override void Increment()
        {
        }

        private static NullRevision s_Instance = null;
    }
}
