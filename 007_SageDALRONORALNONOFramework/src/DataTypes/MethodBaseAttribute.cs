/*
 * Abstract attribute base that names a method and, optionally, the class declaring it. A class
 * type marks the method as static, to be looked up on that class.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public abstract class MethodBaseAttribute : SageAttribute
    {
        protected string _methodName;
        protected Type _classType;

        protected MethodBaseAttribute(string methodName)
        {
            _methodName = methodName;
        }

        protected MethodBaseAttribute(string methodName, Type classType)
        {
            _methodName = methodName;
            _classType = classType;
        }

        /// <summary>
        /// This is true whenever ClassType is non-null, whether set through the constructor or
        /// through the setter.
        /// </summary>
        public bool IsStaticMethod
        {
            get { return (null != _classType); }
        }

        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public Type ClassType
        {
            get { return _classType; }
            set { _classType = value; }
        }
    }           
}
