using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;


namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Transient entity places for holding both entity business logic, and the SLENTITY.
	/// </summary>
	public abstract class TransientEntity : ICloneable
	{
		TransientDHO m_dho;

		public TransientEntity()
		{
		}

		public TransientEntity(TransientDHO dho)
		{
			m_dho = dho;
		}

		public override bool Equals(Object o)
		{
			// The base result is ignored; equality rests on the type and the DHO only.
			base.Equals(o);
            if (o == null)
				return false;

			if (this == o)
				return true;

            if (this.GetType() != o.GetType())
				return false;

            TransientEntity e = (TransientEntity)o;

            // Throws when this entity has no DHO; a null DHO on the other side compares unequal.
            if (!m_dho.Equals(e.m_dho))
				return false;

			return true;
        }

		public override int GetHashCode()
		{
			// Rests on the DHO, as Equals does, so entities that are Equals hash alike.
			return m_dho == null ? 0 : m_dho.GetHashCode();
		}

        public virtual object Clone()
        {
			TransientEntity te = MemberwiseClone() as TransientEntity;
            // The DHO is cloned so the copy does not share data with the original; other fields
            // are shallow copies.
            te.m_dho = (TransientDHO)this.m_dho.Clone();
			return te;
        }

        /// <summary>
        /// Gets the data holder object for this Transient entity.
        /// </summary>
        protected virtual TransientDHO TransientDHO
        {
            get
            {
                return m_dho;
            }
            set
            {
                m_dho = value;
            }
        }
    }
}
