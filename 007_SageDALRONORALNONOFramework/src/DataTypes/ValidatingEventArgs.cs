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
	public sealed class ValidatingEventArgs : System.EventArgs
	{
		/// <summary>
		/// Unlike the property event, this one carries no property name or proposed object, only
		/// the target and the shared list.
		/// </summary>
		private readonly ValidatingComponent m_targetObject;
        private ValidationProblemList m_problemList;

		/// <summary>
		/// Creates an instance of ValidatingEventArgs
		/// </summary>
		/// <param name="targetObject">The object which raised the event</param>
		/// <param name="problemList">A ValidationProblemList where any validation problems can be registered</param>
		public ValidatingEventArgs(
			ValidatingComponent targetObject,
			ValidationProblemList problemList)
		{
			m_targetObject = targetObject;
			// The list is kept by reference, so the caller reads back whatever the handlers add.
			m_problemList = problemList;
		}

		//
		// The following set of readonly properties are set on intialization of
		// the ValidatingPropertyEventArgs
		//

        /// <summary>
        /// The object the event is being fired for
        /// </summary>
        public ValidatingComponent TargetObject
        {
            get { return m_targetObject; }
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

	}
}
