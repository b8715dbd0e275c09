/*
 * Runs a pluggable method that fills a fresh string list from a dynamic entity, then returns that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace VelriNix
{
    public class ListHandler
    {
        public class MyList : List<string>
        {
            public void AddAll(dynamic items)
            {
                // Resolved at runtime, so items must expose a lowercase length member and an
                // indexer yielding strings.
                for (int i = 0; i < items.length; i++)
                    this.Add(items[i]);
            }
        }

        public List List { get; set; }

        public IPluggableMethod Method { get; set; }

        public ListHandler(List list, IPluggableMethod method)
        {
            Method = method;
            List = list;
        }

        public List<string> Run(dynamic entity)
        {
            MyList newList = new MyList();

            // The argument array order is new list first, then entity; the delegate fills newList
            // in place.
            Method.Delegate(new object[] { newList, entity });

            return newList;
        }
    }
}
