using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// A simple revision identifier based on a four byte integer revision number.
    /// </summary>
    [Serializable]
    public class IntRevision : Revision
    {

        #region Private members
        /// <summary>
        /// The revision number.
        /// </summary>
        private uint m_revisionNumber;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <seealso cref="RevisionNumber"/>
        /// <seealso cref="Increment"/>
        public IntRevision()
        {
            this.m_revisionNumber = 0;
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="revisionNumber">Revision number to use.</param>
        /// <seealso cref="RevisionNumber"/>
        /// <seealso cref="Increment"/>
        public IntRevision(uint revisionNumber)
        {
            this.m_revisionNumber = revisionNumber;
        }
        #endregion

        /// <summary>
        /// The revision number.
        /// </summary>
        public uint RevisionNumber
        {
            // This value is what Equals and GetHashCode compare.
            get { return this.m_revisionNumber; }
            set { this.m_revisionNumber = value; }
        }

        #region Method for incrementing the revision number.
        /// <summary>
        /// Called to increment the revision number.
        /// </summary>
        public override void Increment()
        {
            // In the default unchecked context, uint.MaxValue wraps around to 0.
            this.m_revisionNumber += 1;
        }
        #endregion 

        #region GetHashCode Override
        /// <summary>
        /// Returns the hascode for this object by delegating to m_revisionNumber.GetHashCode().
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Matches Equals, which compares only the number.
            return this.m_revisionNumber.GetHashCode();
        }
        #endregion

        #region Equality Methods
        /// <summary>
        /// Determines wether this instance and a specified object, which must also be an IntRevision
        /// object are equal.
        /// </summary>
        /// <param name="obj">The specified object to compare to this instance (must be an IntRevision object).</param>
        /// <returns>True if the values of the two objects are the same; otherwise false. Also returns false
        /// if the specified object is not an IntRevision object.</returns>
        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            // Subclasses of IntRevision pass this cast, so they compare by number alone.
            IntRevision that = obj as IntRevision;

            // if cast failed
            if (null == that)
                return false;

            if (that.m_revisionNumber == this.m_revisionNumber)
                return true;

            return false;
        }
        #endregion

        #region Other virtual method overrides
        /// <summary>
        /// Returns a string version of the revision based on the format as
        /// described in the // General Usage Guidelines for Revision Identifiers.
        /// </summary>
        /// <param name="format">One of the uppercase strings "G" or "D", described
        /// in the // General Usage Guidelines for Revision Identifiers.</param>
        /// <returns>String version converted according to the specified format.</returns>
        /// <exception cref="FormatException">Format is invalid.</exception>
        public override string ToString(string format)
        {
            // Either case of D or G gives the plain decimal number, because uint formats D without
            // a precision the same as G. Any other format goes to the base class.
            if ("D" == format || "d" == format || "G" == format || "g" == format)
            {
                return this.m_revisionNumber.ToString(format); // both use the same representation
            }

            return base.ToString(format);
        }
        #endregion

        #region ICloneable Overrides
        /// <summary>
        /// Clones this object and all of its fields where applicable.
        /// </summary>
        /// <returns>A new object which is the same as this object.</returns>
        public override object Clone()
        {
            // The number is set explicitly on the copy.
            IntRevision result = (IntRevision)base.Clone();
            result.m_revisionNumber = this.m_revisionNumber;
            return result;
        }
        #endregion
    }
}
