using System;

namespace Sage.Data.Exchange.Model
{
    /// <summary>How a property name is written in exchanged data.</summary>
    public enum NameNormalization
    {
        None,
        /// <summary>First letter lower case: "CustomerName" becomes "customerName".</summary>
        Camel,
    }

    /// <summary>One property of an exchanged object.</summary>
    public class PropertySchema
    {
        public PropertySchema(string name, Type type, NameNormalization normalization = NameNormalization.None)
        {
            Name = normalization == NameNormalization.Camel && !string.IsNullOrEmpty(name)
                ? char.ToLowerInvariant(name[0]) + name.Substring(1)
                : name;
            Type = type;
            SecurityCategory = SecurityCategory.Default;
        }

        public string Name { get; private set; }
        public Type Type { get; private set; }
        /// <summary>The name of the object this property refers to, if it is a reference.</summary>
        public string References { get; set; }
        public SecurityCategory SecurityCategory { get; set; }
    }

    /// <summary>The shape of the objects a query gives or a verb takes.</summary>
    public class ObjectSchema
    {
        public string Name { get; set; }
        public PropertySchema Key { get; set; }
        /// <summary>The property whose growing value marks changes (for delta reads).</summary>
        public PropertySchema DeltaKey { get; set; }
        public PropertySchema[] Properties { get; set; }
    }
}
