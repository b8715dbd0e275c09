/*
 * Wraps a pluggable method so it can be called either with a whole row of field values or with a
 * single value, casting its return to a string.
 */
using System.Collections.Generic;

namespace VelriNix
{
    public class AufImportTranslateHandler
    {
        public IPluggableMethod Method { get; set; }

        public AufImportTranslateHandler(IPluggableMethod method)
        {
            this.Method = method;
        }

        public class AufImportTranslateAllFieldsHandler : AufImportTranslateHandler
        {
            public AufImportTranslateAllFieldsHandler(IPluggableMethod method) : base(method)
            {
                this.Method = method;
            }

            public string Run(List<string> fields)
            {
                // The list goes in as the only argument; a non-string return throws
                // InvalidCastException, while null comes back as null.
                return (string)this.Method.Delegate.Invoke(new object[] { fields });
            }
        }

        public class AufImportTranslateSingleFieldHandler : AufImportTranslateHandler
        {
            public AufImportTranslateSingleFieldHandler(IPluggableMethod method) : base(method)
            {

            }

            public string Run(string field)
            {
                return (string)this.Method.Delegate.Invoke(new object[] { field });
            }
        }
    }
}
