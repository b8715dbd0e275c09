/*
 * Immutable description of one validation rule for a property: the attribute, the property's
 * getter and setter, and how to call the validation method. Static validation methods are bound
 * once into a ValidationHandler delegate. Other methods are kept as MethodInfo. Entries compare by
 * the attribute's PriorityOrder.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	public class PropertyValidationInfo : IComparable<PropertyValidationInfo>
	{
		protected readonly string m_propertyName;
		protected readonly ValidationMethodAttribute m_attribute;
		protected readonly MethodInfo m_validationMethodInfo;
		protected readonly MethodInfo m_getMethodInfo;
		protected readonly MethodInfo m_setMethodInfo;
		protected readonly ValidationHandler m_validationDelegate;

		public PropertyValidationInfo(
			string propName,
			ValidationMethodAttribute attribute,
			MethodInfo getMethodInfo,
			MethodInfo setMethodInfo,
			MethodInfo validationMethodInfo)
		{
			this.m_propertyName = propName;
			this.m_getMethodInfo = getMethodInfo;
			this.m_setMethodInfo = setMethodInfo;
			this.m_attribute = attribute;

			// Exactly one of ValidationDelegate and ValidationMethod is set. When ClassType is
			// set, the method is bound as a delegate and ValidationMethod stays null. Otherwise
			// the delegate stays null. Delegate.CreateDelegate throws if the static method's
			// signature does not match ValidationHandler.
			if (attribute.IsStaticMethod == true)
			{
				// The attribute is just a class name and a function name.
				// This other delegate can be used directly.
				m_validationDelegate = ((ValidationHandler)Delegate.CreateDelegate(typeof(ValidationHandler), validationMethodInfo));
			}
			else
			{
				this.m_validationMethodInfo = validationMethodInfo;
			}
		}

		//
		// Allow read-only access to the above member variables

		public string PropertyName
		{
			[DebuggerStepThrough]
			get { return m_propertyName; }
		}

        public ValidationMethodAttribute ValidationAttribute
        {
            [DebuggerStepThrough]
            get { return m_attribute; }
        }

		public MethodInfo ValidationMethod
		{
			[DebuggerStepThrough]
			get { return m_validationMethodInfo; }
		}

		public MethodInfo Getter
		{
			[DebuggerStepThrough]
			get { return m_getMethodInfo; }
		}

		public MethodInfo Setter
		{
			[DebuggerStepThrough]
			get { return m_setMethodInfo; }
		}

		public ValidationHandler ValidationDelegate
		{
			[DebuggerStepThrough]
			get { return m_validationDelegate; }
		}
		#region IComparable<PropertyValidationInfo> Members

		/// <summary>
		/// A lower PriorityOrder sorts first. For example, 10 against the default 999999999 gives a
		/// negative result, so the entry with 10 comes first.
		/// </summary>
		int IComparable<PropertyValidationInfo>.CompareTo(PropertyValidationInfo other)
		{
			return this.ValidationAttribute.PriorityOrder - other.ValidationAttribute.PriorityOrder;
		}
		#endregion
	}
}
