/*
 * Immutable record that pairs a property name with its getter and setter MethodInfo and,
 * optionally, the validation entries for that property.
 */
using System.Reflection;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	public class PropertyBindingInfo
	{
		private readonly string m_propertyName;
    
		private readonly MethodInfo m_getter;
		private readonly MethodInfo m_setter;
        private readonly PropertyValidationInfo[] m_validationInfo;

		internal PropertyBindingInfo(
			string propertyName,
			MethodInfo getter,
			MethodInfo setter)
		{
			m_propertyName = propertyName;
			m_getter = getter;
			m_setter = setter;
		}

        /// <summary>
        /// Chains to the three-argument constructor and then adds the validation entries. With the
        /// shorter constructor, ValidationInfo stays null.
        /// </summary>
        internal PropertyBindingInfo(
            string propertyName,
            MethodInfo getter,
            MethodInfo setter,
            PropertyValidationInfo[] validationInfo) : this (propertyName, getter, setter)
        {
            m_validationInfo = validationInfo;
        }

		public string PropertyName
		{
			get { return m_propertyName; }
		}

		public MethodInfo Getter
		{
			get { return m_getter; }
		}

		public MethodInfo Setter
		{
			get { return m_setter; }
		}

        public PropertyValidationInfo [] ValidationInfo
        {
            get { return m_validationInfo; }
        }
    }
}
