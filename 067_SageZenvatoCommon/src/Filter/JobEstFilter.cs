/*
 * Defines an abstract base for job estimate selections and an entity filter that carries one such
 * selection.
 */
namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Has no members and only a protected constructor, so only derived selection classes can be
    /// created.
    /// </summary>
    public abstract class JobEstSelection
    {
        protected JobEstSelection()
        {}
    }
    public class JobEstFilter : Sage.DALRONO.RALNONO.Framework.Common.EntityFilter
    {
        private JobEstSelection m_jobEstsToInclude;

        /// <summary>
        /// Constructor used by client serializer.
        /// </summary>
        public JobEstFilter()
        {
        }

        /// <summary>
        /// Stays null until it is assigned, because the constructor leaves it unset.
        /// </summary>
        public JobEstSelection JobEstsToInclude
        {
            get { return m_jobEstsToInclude; }
            set { m_jobEstsToInclude = value; }
        }



    }

}
