using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{

    /// <summary>
    /// Since automatic event handler hookups can't be completed until after
    /// ValidatingComponent objects are created, we can't quite do an automatic
    /// event handler hookup.
    /// 
    /// ValidateAttribute is provided to tag property getter and setter methods
    /// as supporting validation, and listing the name of the function that
    /// should validate it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class ValidationMethodAttribute : MethodBaseAttribute
    {
        /// <summary>
        /// The default is very large, so validators without an explicit priority sort after the
        /// prioritised ones.
        /// </summary>
        private int m_priorityOrder = 999999999;

        public ValidationMethodAttribute(string methodName) : base(methodName) { }

        public ValidationMethodAttribute(string methodName, Type classType) : base(methodName, classType) { }

        public int PriorityOrder
        {
            get { return m_priorityOrder; }
            set { m_priorityOrder = value; }
        }
    }
}
