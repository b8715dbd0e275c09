/*
 * Builds a payee from an import data object by following binding paths through the payee's object
 * graph with reflection. Convert reads each binding's value by its BindTo name and hands the
 * PropertyExpr path to _getTarget. _getTarget walks every segment but the last, entering plain
 * properties or picking, and if needed creating, a collection item that matches a Name[Prop=Value]
 * query. ConvertOtherValues runs last.
 */
using System;
using System.Linq;
using Bratalin.NuForms.Interfaces.Payees;
using System.Reflection;

namespace Bratalin.NuForms.Payees
{
    public abstract class PayeeImportConverter<T1, T2, T3, T4, T5, T6>:IPayeeImportConverter<T1, T3, T4, T5, T6>
        where T1 : IPayee, new()
        where T2 : IValueResolver<T3, T6>, new()
        where T3 : IDataObject
        where T4 : IPropertyImportBindingDefinitions<T5, T6>
        where T5 : IPropertyImportBindingDefinition<T6>
    {
        public abstract void ConvertOtherValues(T1 payee, T3 importData, T4 propertySources);

        /// <summary>
        /// Makes a new payee and sets each bound property path to the value the resolver reads
        /// from the import data; a path whose last segment names no property is skipped.
        /// </summary>
        public T1 Convert(T3 importData, T4 propertySources)
        {
            T1 payee = new T1();
            T2 resolver = new T2();

            foreach (T5 binding in propertySources)
            {
                string value = resolver.GetValue(importData, binding.BindTo);

                object targetObject;
                PropertyInfo targetProperty;
                _getTarget(payee, binding.PropertyExpr, out targetObject, out targetProperty);

                if (targetProperty != null)
                    targetProperty.SetValueFromStringImportSource(targetObject, value);
            }

            // Runs after all bindings, so anything it sets replaces bound values on the same
            // properties.
            ConvertOtherValues(payee, importData, propertySources);

            return payee;
        }

        /// <summary>
        /// Example: the path Items[Code=A]/Amount walks to the Items entry whose Code formats as A.
        /// It then returns that entry together with its Amount property.
        /// </summary>
        private void _getTarget(object target, string propertyPath, out object targetObject, out PropertyInfo targetProperty)
        {
            string[] propertyPathNames = propertyPath.Split("/".ToCharArray());
            object currentTarget = target;

            // Stops one segment short of the end, because the last segment names the property to
            // set rather than an object to enter.
            for (int i=0; i<(propertyPathNames.Length-1); i++)
            {
                string propertyName = propertyPathNames[i];
                string objectQuery = "";

                // Items[Code=A] becomes the property name Items and the query Code=A; only the
                // text after the first bracket is used as the query.
                if (propertyName.Contains("["))
                {
                    string[] parts = propertyName.Split("[".ToCharArray());
                    propertyName = parts[0];
                    objectQuery = parts[1].Replace("]", "");
                }

                if (objectQuery == "")
                {
                    PropertyInfo prop = currentTarget.GetType().GetProperty(propertyName);
                    currentTarget = prop.GetValue(currentTarget, null);
                }
                else
                {
                    PropertyInfo prop = currentTarget.GetType().GetProperty(propertyName);
                    object collection = prop.GetValue(currentTarget, null);
                    // Entries are reached by position: the Count property bounds the loop, and the
                    // indexer, named through DefaultMemberAttribute, reads each entry.
                    PropertyInfo countProp = collection.GetType().GetProperty("Count");
                    int count = (int)countProp.GetValue(collection, null);
                    string indexerPropertyName = ((DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
                    PropertyInfo indexerProp = collection.GetType().GetProperty(indexerPropertyName);

                    // The query must contain exactly one '=' or the import stops with an
                    // exception; Code=A gives the path Code and the value A.
                    string[] qparts = objectQuery.Split("=".ToCharArray());

                    if (qparts.Length != 2)
                        throw new Exception("Invalid object query");

                    string queryPath = qparts[0];
                    string queryVal = qparts[1];
                    bool found = false;

                    for (int j = 0; j < count; j++)
                    {
                        object item = indexerProp.GetValue(collection, new object[] { j });
                        PropertyInfo indexerItemProp = item.GetType().GetProperty(queryPath);
                        // Compares the entry's formatted string for the query property with the
                        // query text; the first equal entry wins.
                        if (indexerItemProp.GetValueAsNuFormFormattedString(item) == queryVal)
                        {
                            currentTarget = item;
                            found = true;
                            break;
                        }
                    }

                    // With no match, an entry of the indexer's type is built through its
                    // parameterless constructor and given the query value. It is then added
                    // through the collection's Add method and entered.
                    if (!found)
                    {
                        currentTarget = Activator.CreateInstance(indexerProp.PropertyType);
                        PropertyInfo indexerItemProp = currentTarget.GetType().GetProperty(queryPath);
                        indexerItemProp.SetValueFromStringImportSource(currentTarget, queryVal);

                        MethodInfo collectionAdd = collection.GetType().GetMethod("Add");
                        collectionAdd.Invoke(collection, new object[] { currentTarget });
                    }
                }
            }

            targetObject = currentTarget;
            targetProperty = currentTarget.GetType().GetProperty(propertyPathNames[propertyPathNames.Length - 1]);
        }
    }
}
