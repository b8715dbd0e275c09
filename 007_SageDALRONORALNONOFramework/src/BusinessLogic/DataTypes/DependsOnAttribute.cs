using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.DataTypes {
    /// <summary>
    /// Attribute indicates a calc field (property) is dependant on the value of a field
    /// When the dependant field is changed, then the calc fields attribute value is reset 
    /// so it can be recalculated during the next get.
    /// A circular dependancy check is implemented using the Attribute.  If invlid dependancy
    /// a CalcFieldDependancyException is thrown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class DependsOnAttribute : SageAttribute {
        protected string m_propertyName;

        /// <summary>
        /// With this constructor PropertyName stays null until set, as in named attribute syntax.
        /// </summary>
        public DependsOnAttribute() {
        }

        /// <summary>
        /// A property may carry several of these, one per field it depends on, since AllowMultiple
        /// is true.
        /// </summary>
        public DependsOnAttribute(string propertyName) {
            this.PropertyName = propertyName;
        }

        public string PropertyName {
            // DebuggerStepThrough keeps the debugger from stepping into this trivial accessor
            // during attribute scans.
            [DebuggerStepThrough]
            get { return m_propertyName; }
            [DebuggerStepThrough]
            set { m_propertyName = value; }
        }
    }
}
