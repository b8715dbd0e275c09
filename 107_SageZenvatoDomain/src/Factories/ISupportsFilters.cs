/*
 * Contract for translating domain-level filtering and sorting: it maps property paths, transforms
 * values for a path, and converts sort and property-filter expressions into the expressions the
 * implementer returns.
 */
namespace Sage.Zenvato.Domain.Factories
{
    public interface ISupportsFilters
    {
        string MapPropertyPath(string propertyPath);

        object TransformPropertyValue(string propertyPath, object value);

        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateSorter(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression domainSort);

        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslatePropertyFilterExpression(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, string propertyPath);
    }
}
