/*
 * Length validation attribute whose default constructor binds the static
 * ValidationHelpers.ValidateStringLength method. Subclasses can bind another method through the
 * protected constructors. Each bound is optional and is tracked by a -1 sentinel.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Specifies the minimum and maximum string length that a property can accept
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class ValidateStringLengthAttribute : ValidationMethodAttribute
    {
        /// <summary>
        /// The value -1 means no limit, and the IsMaxLengthSet and IsMinLengthSet properties test
        /// for it. Setting a length back to -1 turns that check off again.
        /// </summary>
        private int m_maxLength = -1;
        private int m_minLength = -1;

        public ValidateStringLengthAttribute() : base("ValidateStringLength", typeof(ValidationHelpers)){}

        /// <summary>
        /// With no class type the method is not treated as static, so PropertyValidationInfo keeps
        /// it as MethodInfo rather than binding a delegate.
        /// </summary>
        protected ValidateStringLengthAttribute(string methodName) : base(methodName) { }

        protected ValidateStringLengthAttribute(string methodName, Type classType) : base(methodName, classType) { }

        public bool IsMinLengthSet
        {
            get
            {
                return (m_minLength != -1);
            }
        }

        public int MinLength
        {
            get { return m_minLength; }
            set { m_minLength = value; }
        }

        public bool IsMaxLengthSet
        {
            get
            {
                return (m_maxLength != -1);
            }
        }

        public int MaxLength
        {
            get { return m_maxLength; }
            set { m_maxLength = value; }
        }
    }
}
