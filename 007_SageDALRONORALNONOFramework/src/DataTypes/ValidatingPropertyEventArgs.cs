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
    public sealed class ValidatingPropertyEventArgs : System.EventArgs
    {
        /// <summary>
        /// All fields are fixed at construction. The problem list is shared with every handler
        /// raised for the same property set, which is how their findings accumulate.
        /// </summary>
        private readonly ValidatingComponent m_targetObject;
        private readonly string m_propertyName;
        private readonly ValidatingComponent m_objectAfterPropertyIsSet;
        private ValidationProblemList m_problemList;

        /// <summary>
        /// Creates an instance of ValidatingPropertyEventArgs
        /// </summary>
        /// <param name="targetObject">The object which raised the event</param>
        /// <param name="propertyName">The name of the property which triggered the event</param>
        /// <param name="objectAfterPropertyIsSet">An object which is identical to the targetObject,
         /// but which is in the state it should be after the property has been set.  This object
        /// can be created using the ValidatingComponent.Clone().CloneWithChangeValidation functions
        /// in a delegate which is registered to ValidatingComponent.ValidatingProperty.
        /// (see PrePropertySet)</param>
        /// <param name="problemList">A ValidationProblemList where any validation problems can be registered</param>
        public ValidatingPropertyEventArgs(
            ValidatingComponent targetObject,
            string propertyName,
            ValidatingComponent objectAfterPropertyIsSet,
            ValidationProblemList problemList)
        {
            // Stored exactly as given, with no copying or null checks, so handlers see the
            // caller's own list and objects.
            m_targetObject = targetObject;
            m_propertyName = propertyName;
            m_objectAfterPropertyIsSet = objectAfterPropertyIsSet;

            m_problemList = problemList;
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
            // Handlers are expected only to read this object, because the proposed state lives in
            // ObjectAfterPropertyIsSet.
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
        /// in a delegate which is registered to ValidatingComponent.ValidatingProperty
        /// </summary>
        public ValidatingComponent ObjectAfterPropertyIsSet
        {
            // This may be the same object as TargetObject or a clone, depending on the component's
            // CreateValidationClone override.
            get { return m_objectAfterPropertyIsSet; }
        }

        /// <summary>
        /// The validation problems which have been collected so far for all delegates
        /// invoked from the ValidatingProperty event.  Implementers of validation methods
        /// should add any validation problems to the ProblemList property.
        /// </summary>
        public ValidationProblemList ProblemList
        {
            // Handlers add to this list rather than returning a result, so the order in which they
            // run decides the order of the problems.
            get { return m_problemList; }
        }
    }
}
