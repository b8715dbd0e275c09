/*
 * Memoizes a lookup per argument: the first Get for a key calls the function and stores the
 * result, and later Gets with an equal key reuse it.
 */
using System;
using System.Collections.Generic;

namespace VelriNix
{
    public class DocumentValueCache<TParamType, TReturnType>
    {
        private Func<TParamType, TReturnType> m_getFunc;
        private Dictionary<TParamType, TReturnType> m_cache;

        public DocumentValueCache(Func<TParamType, TReturnType> getFunc)
        {
            m_getFunc = getFunc;
            m_cache = new Dictionary<TParamType, TReturnType>();
        }

        public TReturnType Get(TParamType param)
        {
            // Null or default results are cached like any other; a null key makes the dictionary
            // throw.
            if (!this.m_cache.ContainsKey(param))
            {
                m_cache[param] = m_getFunc(param);
            }
            return m_cache[param];
        }
    }
}
