/*
 * Exception reporting a calculated property caught in a circular dependency; it keeps only the
 * property name and builds its message from that name each time the message is read.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.DataTypes {
    /// <summary>CalcFieldDependancyException</summary>
    [Serializable]
    public sealed class CalcFieldDependancyException : FrameworkException {
        private readonly string propertyName;
        /// <summary>Constructor</summary>
        public CalcFieldDependancyException(string propertyName) {
            this.propertyName = propertyName;
        }
        public override string Message {
            get {
                // A null name leaves the sentence without a leading name rather than throwing.
                return propertyName+" depends on a field that causes a circular dependancy.";
            }
        }
    }
}
