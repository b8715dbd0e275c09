/*
 * Projects each element of a non-generic ZenvatoEntityList into a new list, keeping the
 * enumeration order.
 */
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using System;
using System.Collections;
using System.Collections.Generic;

using PLAN = Sage.Zenvato.BusinessLogic.Collections;


namespace Sage.Zenvato.Network.DataCollector.Extensions
{
	static class ZenvatoEntityListExtensions
	{
        public static List<R> Select<I, R>(this PLAN.ZenvatoEntityList list, Func<I,R> predicate)
            where I : class
        {
            List<R> t = new List<R>();
            IEnumerator ie = list.GetEnumerator();
            while (ie.MoveNext())
            {
                I inst = ie.Current as I;
                t.Add(predicate(inst));
            }

            return t;
        }

    }
}
