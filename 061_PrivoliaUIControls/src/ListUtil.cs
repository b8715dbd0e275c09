using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// For class ListItemCollectionBase and related Controls List items
    /// </summary>
    public static class ListUtil
    {
        /// <summary>Determine whether an item is the last one in the list. Such as Should we assign a new record row in grid?</summary>
        /// <returns>True if positioned on the last record in the list, false otherwise.</returns>
        /// <param name="list">The list that contain the target object.</param>
        /// <param name="o">Target object to check on.</param>
        /// <remarks></remarks>
        public static bool IsLastRecordInCollection(IList list, object o)
        {
            // On an empty list, IndexOf and Count - 1 are both -1, so any object counts as last.
            return list.IndexOf(o) == list.Count - 1;
        }

        public static IBasicList CreateBasicListWithType(Type listType)
        {
            // There is a BasicList<> under Common.Collections namespace for code simplification.
            // But the project won't compile with it if we just get reference to Common.dll into C# list library
            // To achieve the same goal, create the BasicList<> using generic Type.MakeGenericType method
            Type[] typeArgs = { listType };
            // For example, typeof(ListItemBase) yields BasicList<ListItemBase>.
            Type makeme = typeof(BasicList<>);
            Type constructed = makeme.MakeGenericType(typeArgs);
            // The result is null if the constructed type does not implement IBasicList.
            return Activator.CreateInstance(constructed) as IBasicList; // IBasicList implements Add,  IList Item methods
        }

        public static IBasicList CreateBasicListWithObject(object listObject)
        {
            // Uses the runtime type of the object, so a ListItemBilingual instance yields
            // BasicList<ListItemBilingual>.
            return CreateBasicListWithType(listObject.GetType());
        }
        /// <summary>just create a bare List that has the same element type of the parameter.</summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IList CreateAnotherGenericList(IList list)
        {
            // Creates an empty list of the same concrete type, which needs a public parameterless
            // constructor.
            object abc = Activator.CreateInstance(list.GetType());
            return abc as IList;
        }
        /// <summary>just create a bare BasicList that has the same element type of the parameter.</summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static IBasicList CreateAnotherBasicList(IBasicList list)
        {
            return Activator.CreateInstance(list.GetType()) as IBasicList;
        }

        public static IBasicList CreateAnotherBasicListAndAddRange(IBasicList list)
        {
            // The copy has the same runtime type as the source, so the cast back to IBasicList
            // holds.
            return CreateAnotherGenericListAndAddRange(list) as IBasicList;
        }
        /// <summary>Create a GenericList containing copy of all the items in the parameter (a GenericList)
        /// Use: call this function to clone a grid item source before row selections.</summary>
        public static IList CreateAnotherGenericListAndAddRange(IList list)
        {
            IList abc = CreateAnotherGenericList(list);
            // Shallow copy: both lists share the same item objects.
            foreach (object o in list)
                abc.Add(o);
            return abc;
        }

    }
}
