using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	/* Summary
	 *  This class supports adding validation methods to ValidatingComponent
	 *    derived types
	 * 
	 * Comments
	 *  Validation consists of all property set methods which call PrePropertySet are validated.  The ValidatingPropertyEventArgs
	 *  class contains the information necessary to create validation methods and is passed to all functions which are registered
	 *  to the ValidatingProperty event.
	 */
	public sealed class ValidationProblemEventArgs : System.EventArgs
	{
        /// <summary>
        /// Carries a single problem to handlers together with the same context as
        /// ValidatingPropertyEventArgs, plus a flag they can set.
        /// </summary>
        private readonly ValidatingComponent m_targetObject;
        private readonly string m_propertyName;
        private readonly ValidatingComponent m_objectAfterPropertyIsSet;
        private ValidationProblemList m_problemList;
        private ValidationProblem m_problem;
		private bool m_CancelProblem;

		/// <summary>
		/// Creates an instance of ValidationProblemEventArgs
		/// </summary>
		/// <param name="targetObject">The object which raised the event</param>
		/// <param name="propertyName">The name of the property which triggered the event</param>
		/// <param name="objectAfterPropertyIsSet">An object which is identical to the targetObject,
		/// but which is in the state it should be after the property has been set.  This object
		/// can be created using the ValidatingComponent.Clone().CloneWithChangeValidation functions
		/// in a delegate which is registered to ValidatingComponent.ValidatingProperty.
		/// (see PrePropertySet)</param>
		/// <param name="problemList">A ValidationProblemList where any validation problems can be registered.</param>
		public ValidationProblemEventArgs(
			ValidatingComponent targetObject,
			string propertyName,
			ValidatingComponent objectAfterPropertyIsSet,
			ValidationProblemList problemList,
			ValidationProblem problem)
		{
			m_targetObject = targetObject;
			m_propertyName = propertyName;
			m_objectAfterPropertyIsSet = objectAfterPropertyIsSet;

			m_problemList = problemList;
			m_problem = problem;

			// Starts as false, so the problem stands unless some handler explicitly cancels it.
			m_CancelProblem = false;
		}

		//
		// The following set of readonly properties are set on intialization of
		// the ValidatingPropertyEventArgs
		//
		// NOTE that properties should ONLY read from.  The implementer should not
		// write additional data to the TargetObject, but to the ObjectAfterPropertySet.
		//

        /// <summary>
        /// The object the event is being fired for
        /// </summary>
        public ValidatingComponent TargetObject
        {
            get { return m_targetObject; }
        }

        /// <summary>
        /// The string identifier for the property which will change the object.
        /// Property identification is not type-safe, but is provided as a convenience
        /// for those implementing validation.
        /// </summary>
        public string PropertyName
        {
            get { return m_propertyName; }
        }

        /// <summary>
        /// A read-only version of TargetObject, but after a proposed property
        /// is put onto it.  This object can be created using the ValidatingComponent.Clone().CloneWithChangeValidation functions
        /// in a delegate which is registered to ValidatingComponent.ValidatingProperty.
        /// </summary>
        public ValidatingComponent ObjectAfterPropertyIsSet
        {
            get { return m_objectAfterPropertyIsSet; }
        }

        /// <summary>
        /// The validation problems which have been collected so far for all delegates
        /// invoked from the ValidatingProperty event.  Implementers of validation methods
        /// should add any validation problems to the ProblemList property.
        /// </summary>
        public ValidationProblemList ProblemList
        {
            get { return m_problemList; }
        }

		/// <summary>
		/// The problem this event was raised for. It is separate from ProblemList, which holds
		/// everything collected so far.
		/// </summary>
		public ValidationProblem Problem
		{
			get { return m_problem; }
		}

		/// <summary>
		/// Specifies whether or not further validation processing should continue
		/// for this problem
		/// </summary>
		public bool CancelProblem
		{
			// This is the only writable member, so a handler can only cancel the problem, not
			// change it. Any later handler can set the flag back.
			get { return m_CancelProblem; }
			set { m_CancelProblem = value; }
		}
	}
}
