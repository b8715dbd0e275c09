/*
 * Exposes a list of CustomFieldDefinition wrappers as read-only; only this assembly can build one,
 * and it wraps the list it is given rather than copying it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sage.Zenvato.Domain.Collections
{
    public class CustomFieldDefinitionCollection : ReadOnlyCollection<DataTypes.CustomFieldDefinition>
    {
        #region Constructors...
        internal CustomFieldDefinitionCollection(IList<DataTypes.CustomFieldDefinition> list) : base(list)
        {
        }
        #endregion
    }
}
