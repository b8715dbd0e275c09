using System.Collections.Generic;

using Sage.Zenvato.Domain.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// A container for the <see cref="CustomField"/> value of a <see cref="CustomFieldDefinition"/>
	/// </summary>
	/// <seealso cref="Domain.Entities.CustomField"/> <seealso cref="Domain.Entities.CustomFieldDefinition"/>
	public sealed class CustomFieldValue : IndexedItem<string>, IKeyedData<string>
	{
		// Private fields
		private string m_key;

		// Construction

		internal CustomFieldValue(IList<string> referencedCollection, int bindingIndex, string key)
			: base(referencedCollection as System.Collections.IList, bindingIndex)
		{
			this.m_key = key;
		}

		/// <summary>
		/// Gets the key for this instance.
		/// </summary>
		public string Key
		{
			get { return m_key; }
		}

		/// <summary>
		/// Gets or sets the text value.
		/// </summary>
		public string FieldValue
		{
			get { return Value; }
			set
			{
				// Comparing against the current value avoids writing to the shared list and
				// raising a change notification when the value is unchanged, so setting the same
				// text twice posts nothing.
				if (value != this.FieldValue)
				{
					this.Value = value;
					this.PostPropertySet("FieldValue", value);
				}
			}
		}
	}
}
