/*
 * Lets a data source load only the entities a predicate accepts.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
   public  interface   IPredicatedLoad<ENTITY_TYPE>
    {
        void    Load(Predicate<ENTITY_TYPE> includeMatches);
    }
}
