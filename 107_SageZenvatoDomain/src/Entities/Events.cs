using System;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using dataTypes  = Sage.Zenvato.Domain.DataTypes;
using collection = Sage.Zenvato.Domain.Collections;
using bllTypes   = Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.DataAccess;

using Sage.Zenvato.Common;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Event data raised after an entity has been saved in a batch sequence.
    /// </summary>
    public class SavedEventArgs : EntityPersistenceEventArgs
    {
        #region Protected Members
        /// <summary>
        /// A boolean value indicating whether or not the entity was added to the database before this event was fired.
        /// If true then the entity was edited (existing entity), if false then the entity was added.
        /// </summary>
        protected bool          m_wasAdded;
        #endregion

        #region Construction
        /// <summary>
        /// Creates an instance of the SavedEventArgs class.
        /// </summary>
        /// <param name="wasAdded">
        /// <para>Indicates whether or not the entity was added to the database before this event was fired.</para>
        /// <para>If true then the entity was edited (it was already in the database).</para>
        /// <para>If false then the entity was added (it was not previously in the database).</para>
        /// </param>
        /// <param name="entity">The entity that has been saved to the database</param>
        /// <param name="sequence">The batch sequence used for saving the entity.</param>
        public SavedEventArgs(bool wasAdded, BaseDomainEntity entity, BatchSequence sequence)
            : base(entity, sequence)
        {
            m_wasAdded = wasAdded;
        }

        /// <summary>
        /// Lets the event be raised with only the reference and class names when the entity
        /// instance itself is not at hand.
        /// </summary>
        public SavedEventArgs(bool wasAdded, EntityReference key, string className, string fullClassName, BatchSequence sequence)
            : base(key, className, fullClassName, sequence)
        {
            m_wasAdded = wasAdded;
        }
        #endregion

        #region Public interface


        #region WasAdded
        /// <summary>
        /// A boolean value indicating whether or not the entity was added to the database before this event was fired.
        /// If true then the entity was edited (it was already in the database).
        /// If false then the entity was added (it was not previously in the database).
        /// </summary>
        public bool WasAdded
        {
            get { return m_wasAdded; }
        }
        #endregion

        #endregion
    }




    /// <summary>
    /// Carries the component being validated together with the list that collects its validation
    /// problems.
    /// </summary>
    public sealed class ValidationEventArgs : EventArgs
    {
        #region private members...
        private readonly ValidatingComponent m_targetObject;
        private ValidationProblemList        m_problemList;
        #endregion


        #region constructors...
        public ValidationEventArgs(ValidatingComponent targetObject, ValidationProblemList problemList)
        {
            m_targetObject = targetObject;
            // The list is stored as given, so handlers add problems to the caller's list rather
            // than to a copy.
            m_problemList  = problemList;
        }
        #endregion






        public ValidatingComponent TargetObject
        { get { return m_targetObject; } }

        public ValidationProblemList ProblemList
        {
            get { return m_problemList; }
        }

    }
}
