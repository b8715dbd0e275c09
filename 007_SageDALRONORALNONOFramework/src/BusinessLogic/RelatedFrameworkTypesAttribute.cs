/*
 * Marks a class with the other framework types it is tied to, each instance pairing a Category
 * with a Type. A class can carry several instances, and subclasses do not inherit them. The values
 * are fixed at construction and only read back through Relation and RelatedClass.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Class identifies the DHO class associated with a DLO type class.
    /// </summary>
    [AttributeUsage(  AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public sealed class RelatedFrameworkTypesAttribute : Sage.DALRONO.RALNONO.Framework.DataTypes.SageAttribute
    {
        #region Constants

        /// <summary>
        /// Tells readers of the attribute which role RelatedClass plays for the marked class.
        /// </summary>
        public enum Category
        {
            DHOClass,
            DLOClass,
            FactoryClass,
            KeyClass,
            WrappedClass,
            CollectionDataSinkClass,
        };

        #endregion

        #region Constructors

        public RelatedFrameworkTypesAttribute(Category relation, System.Type relatedClass)
        {
            m_relation = relation;
            m_relatedClass = relatedClass;
        }

        #endregion

        #region Properties
        public Category Relation
        {
            get
            {
                return m_relation;
            }
        }

        public System.Type RelatedClass
        {
            get
            {
                return m_relatedClass;
            }
        }
         #endregion

        #region private members
        private System.Type m_relatedClass;
        private Category m_relation;
        #endregion
    }
}
