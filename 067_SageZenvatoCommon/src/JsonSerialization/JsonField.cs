using System;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// To define output json serialization mapping
    /// </summary>
    public class JsonField
    {
        #region Public Methods and Properties

        /// <summary>
        /// Lets mapping tables use plain strings as values.
        /// </summary>
        public static implicit operator JsonField(string fieldName)
        {
            return new JsonField(fieldName);
        }

        public JsonField(string fieldName)
        {
            Name = fieldName;
            ConverterType = null;
        }

        public JsonField(string fieldName, Type converterType)
        {
            Name = fieldName;
            ConverterType = converterType;
        }

        /// <summary>
        /// An empty or null alternateName means no alternate, and the field behaves like a
        /// single-name field.
        /// </summary>
        public JsonField(string fieldName, string alternateName, Type converterType = null)
        {
            PrimaryName = fieldName;
            AlternateName = alternateName;
            HasAlternate = !String.IsNullOrEmpty(alternateName);
            ResetName();

            ConverterType = converterType;
        }

        /// <summary>
        /// Name of field within resulting json string
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Explicit converter type used for converting .NET types to a desired json formatted representation
        /// </summary>
        public Type ConverterType { get; protected set; }

        /// <summary>
        /// Flag to determine if there is an Alternate name that should be used during (re)submission
        /// </summary>
        public bool HasAlternate { get; protected set; }

        /// <summary>
        /// Flips between the Primary and Alternate name to be used for actual mapping
        /// </summary>
        public void Alternate()
        {
            // Calling this twice returns a field to its primary name. Fields are shared by the
            // mapping dictionary, so the current name depends on how many properties have been
            // created.
            if (HasAlternate)
            {
                if (UsingAlternate)
                {
                    ResetName();
                    return;
                }
                else
                {
                    Name = AlternateName;
                    UsingAlternate = true;
                }
            }
        }
        #endregion Public Methods and Properties

        #region Protected Methods and Properties

        protected string PrimaryName { get; set; }
        protected string AlternateName { get; set; }
        protected bool UsingAlternate { get; set; }

        protected void ResetName()
        {
            Name = PrimaryName;
            UsingAlternate = false;
        }
        #endregion Protected Methods and Properties
    }
}
