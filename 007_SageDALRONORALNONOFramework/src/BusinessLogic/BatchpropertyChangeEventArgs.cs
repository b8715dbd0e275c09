/*
 * Event data that carries a list of changed property names; the constructor stores the caller's
 * list as given and ChangedPropertyList returns that same list object.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public class BatchPropertyChangeEventArgs
    {
        public BatchPropertyChangeEventArgs(List<string> changes)
        {
            m_changes = changes;
        }

        public List<string> ChangedPropertyList
        {
            [DebuggerStepThroughAttribute()]
            get
            {
                return m_changes;
            }
        }

        private List<string> m_changes;
    }
}
