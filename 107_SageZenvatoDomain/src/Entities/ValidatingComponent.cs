using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>Definition for the ValidatingComponent Entity.</para>
    /// </summary>
    public abstract class ValidatingComponent : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Creates the domain component around its wrapped business logic component.
        /// </summary>
        /// <param name="wrappedComponent">The wrapped business logic component</param>
        internal ValidatingComponent(Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent wrappedComponent)
        {
            // A null wrappedComponent is not rejected here. It would fail later, the first time
            // any property or Validate reads from it.
            WrappedComponent = wrappedComponent;
        }

        #endregion Constructor

        #region Properties

        #region WrappedComponent

        /// <summary>
        /// Gets the corresponding wrapped business logic component for this domain component.
        /// </summary>
        protected Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent WrappedComponent { get; set; }

        #endregion WrappedComponent

        #region SkipPropertyLevelValidation

        /// <summary>
        /// <para>Gets or sets whether validation should skip property level checks or not.</para>
        /// <para>Normally this value should be false since changing it to true means
        /// user control will not get instant validation feedback on invalid data.</para>
        /// <para>Somewhat dangerous to set to true since it means that you must always use
        /// the <code>Validate</code> method. Simply calling IsModified will not ensure
        /// all values are valid.</para>
        /// </summary>
        public virtual bool SkipPropertyLevelValidation
        {
            get { return WrappedComponent.SkipPropertyLevelValidation; }
            set { WrappedComponent.SkipPropertyLevelValidation = value; }
        }

        #endregion SkipPropertyLevelValidation


        #region IsUpdateAllowed

        /// <summary>
        /// Gets whether this component can currently be modified. You will not be permitted to
        /// modify a component that is read-only or an archived company.
        /// </summary>
        public virtual bool IsUpdateAllowed
        {
            get
            {
                // This result depends only on the global company state and not on this entity.
                // While the company is archived or expired, every component reports false.
                return !Zenvato.BusinessLogic.Company.Instance.IsArchivedCoOrExpired;
            }
        }

        #endregion

        #region IsModified

        /// <summary>
        /// Gets whether this entity has changed since being loaded.
        /// </summary>
        /// <value>True if something was changed; otherwise false</value>
        /// <tag version="7.2.2">Added IsModified and IsUnchanged properties to the root Domain component</tag>
        public virtual bool IsModified
        {
            get { return WrappedComponent.IsModified; }
        }

        #endregion IsModified

        #region IsUnchanged

        /// <summary>
        /// Is the entity unchanged, ie still in the same state as it was when loaded.
        /// </summary>
        /// <value>True if the entity is literally identical to what it was originall loaded as;
        /// otherwise, false</value>
        /// <tag version="7.2.2">Added IsModified and IsUnchanged properties to the root Domain component</tag>
        public bool IsUnchanged
        {
            // This is always the inverse of IsModified. That includes any override of IsModified
            // in a derived class.
            get { return !IsModified; }
        }

        #endregion IsUnchanged
        #endregion Properties

        #region Property Changed Notification

        /// <summary>
        /// Notify, via event handlers, of changes to a property.
        /// </summary>
        [NonSerialized]
        private SafeDelegate m_propertyChangedEventHandler;

        /// <summary>
        /// Event raised when a value on a domain entity (or subordinate of one) changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                Helpers.CheckForNullReference(value, "value");
                // CombineUnique means that adding the same handler twice leaves it registered
                // once, so a single remove detaches it completely.
                m_propertyChangedEventHandler = SafeDelegate.CombineUnique(m_propertyChangedEventHandler, value);
            }

            remove
            {
                Helpers.CheckForNullReference(value, "value");
                // Removing a handler that was never added is passed straight to
                // SafeDelegate.Remove. A null handler throws before anything changes.
                m_propertyChangedEventHandler = SafeDelegate.Remove(m_propertyChangedEventHandler, value);
            }
        }

        #region PostPropertySet

        /// <summary>
        /// <para>Routine to notify the entity that a property has changed.</para>
        /// <para>The entity uses this notification to raise a property changed event.</para>
        /// <para>Normally derived classes should call the helper overload but this method
        /// is provided in cases where you don't want to load the string with reflection.</para>
        /// </summary>
        /// <param name="propertyName">Name of the property that changed</param>
        /// <param name="changedValue">The new value for the property</param>
        /// <tag version="7.2.2">Added IsModified and IsUnchanged properties to the root Domain component</tag>
        protected internal void PostPropertySet(string propertyName, object changedValue)
        {
            // changedValue is not used. Only the property name reaches listeners.
            OnPropertyChanged(propertyName);
        }
        #endregion PostPropertySet

        #region OnPropertyChanged

        /// <summary>
        /// Routine to notify the entity that a property has changed and to raise the
        /// <code>PropertyChanged</code> event.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Default behavior is to forward this to own notification handler routine.
            NotifyPropertyChanged(propertyName);
        }
        #endregion OnPropertyChanged

        #region NotifyPropertyChanged

        /// <summary>
        /// Notification method called to cause changes to a property to
        /// be notified.
        /// </summary>
        /// <param name="propertyName">Property that has changed</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so that a concurrent remove between the null
            // check and the call cannot leave it null.
            var handler = m_propertyChangedEventHandler;

            if (handler != null)
            {
                // The argument array matches the PropertyChangedEventHandler signature: the
                // sender, then the event arguments.
                handler.InvokeSafe(new object[] { this,
                        new System.ComponentModel.PropertyChangedEventArgs(propertyName) });
            }
        }
        #endregion NotifyPropertyChanged

        #region GetPropertyFromWrappedProperty

        /// <summary>
        /// Given a property on the wrapped entity, will find the same property in the external set of domain
        /// properties.  This external domain property will be used as a property path from the domain context to follow from the collection
        /// of domain entities in the transaction to the specific entity that contains the property.
        /// </summary>
        /// <param name="wrappedPropertyName">A single property (NOT a property path) of the wrapped entity to find its external
        /// mapping from.</param>
        /// <returns>The external property path from the domain context to follow to arrive at the appropriate
        /// entity so that the owning entity can route property set notifications to it.
        /// </returns>
        /// <tag version="7.2.2">Added IsModified and IsUnchanged properties to the root Domain component</tag>
        internal virtual string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            // Only the two change-state properties are resolved at this level. Every other name
            // falls through to the alternate lookup, and that lookup returns null in this base
            // class.
            switch (wrappedPropertyName)
            {
                case "IsModified":
                    return "IsModified";
                case "IsUnchanged":
                    return "IsUnchanged";
                default:
                    return GetAlternatePropertyFromWrappedProperty(wrappedPropertyName);
            }
        }
        #endregion GetPropertyFromWrappedProperty

        #region GetAlternatePropertyFromWrappedProperty

        /// <summary>
        /// Called as a last chance to find a domain property that maps to the passed in
        /// wrapped property name. Usually intended for when the wrapped property name doesn't
        /// map to something at the base layer due to some unusual circumstances
        /// (eg the wrapped property is DebitsAMountLessCredits but the property
        /// we want to notify on is ExpenseAmount).
        /// </summary>
        /// <param name="propertyName">Wrapped property name we're trying to resolve</param>
        /// <returns>The alternate property to notify domain changes on or null if nothing should be notified (eg the corresponding BLL sub-component does not have a corresponding domain entity).</returns>
        internal virtual string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // A null result means no domain property is notified for this wrapped change.
            return null;
        }
        #endregion GetAlternatePropertyFromWrappedProperty

        #endregion Property Changed Notification
        
        #region Validation

        #region Validate
        /// <summary>
        /// Validation routine that validates all properties of the entity. This routine throws if invalid properties are encountered.
        /// </summary>
        public bool Validate()
        {
            // Problems are thrown as a ValidationException rather than returned as false.
            return Validate(true);
        }

        /// <summary>
        /// Validation overload that performs validation on all properties of the entity, including those in subcomponents.
        /// </summary>
        /// <remarks>
        /// This overload allows the routine to throw a <typeparamref name="ValidationException"/> when invalid properties are encountered instead of the default
        /// return of false.
        /// </remarks>
        /// <param name="throwWhenInvalid">true if you want us to throw an exception when invalid property values are encountered; otherwise false to just return false</param>
        public bool Validate(bool throwWhenInvalid)
        {
            ValidationProblemList vl = new ValidationProblemList();

            // The problem list is local to this call, so the exception is the only way a caller
            // gets to see the problems.
            if (!Validate(vl))
            {
                if (throwWhenInvalid)
                {
                    throw new Sage.Zenvato.Domain.Exceptions.ValidationException(vl);
                }

                return false;
            }

            return true;
        }

        protected void ValidateLayer()
        {
            // Only ValidateInternal runs here. The wrapped component, the pre- and post-validation
            // steps and the validation events are all skipped.
            var problemList = new ValidationProblemList();
            if (!ValidateInternal(problemList))
            {
                throw new Sage.Zenvato.Domain.Exceptions.ValidationException(problemList);
            }
        }

        #endregion Validate

        #region ValidateInternal

        /// <summary>
        /// Main validation routine that validates all data in this entity
        /// and populates a problem list if any are found.
        /// </summary>
        /// <param name="problemList">List of problems to populate if problems
        /// are encountered while validating.
        /// </param>
        /// <remarks>
        /// Derived classes usually override this method to provide validation and
        /// then function this base method first to ensure all existing wrapped entity validation is also performed.
        /// </remarks>
        protected virtual void PreValidate(ValidationProblemList problemList)
        {
            OnValidating(problemList);
        }

        /// <summary>
        /// Main validation routine that performs validation of all properties in this entity.
        /// </summary>
        /// <param name="problemList">Populated with any validation problems found during validation</param>
        /// <returns>True if all data passes validation; otherwise false and problemList is properly populated</returns>
        public virtual bool Validate(ValidationProblemList problemList)
        {
            // Checked before any event fires, so a null list leaves the entity untouched.
            Helpers.CheckForNullReference(problemList, "problemList");

            // The Validating event fires first, so its handlers can add problems before any other
            // checks run.
            PreValidate(problemList);

            // Business-layer problems are converted into the list before ValidateInternal runs.
            // This is why the base ValidateInternal already returns false when the wrapped
            // component had errors.
            ValidateWrappedComponent(problemList);
            // The return value only decides whether Validated fires. The final result is taken
            // from the list, not from this value.
            bool wasValidated = ValidateInternal(problemList);

            // Post-validation runs whether or not ValidateInternal passed. Any problems it adds
            // still affect the returned result.
            PostValidate(problemList);

            // Validated fires only when ValidateInternal passed, even if PostValidate added errors
            // afterwards.
            if (wasValidated)
            {
                OnValidated(problemList);
            }

            // ValidationComplete always fires, whether validation passed or failed, and it fires
            // last.
            OnValidationComplete(problemList);

            // The result is taken from the list as it stands after every step and every handler
            // has had its chance to add problems.
            return problemList.HadNoErrors;
        }

        /// <summary>
        /// Validates the wrapped entity, which performs all business logic related validation and stores problems in a BLL problem list.
        /// </summary>
        /// <param name="problemList">Populated with any validation problems found during validation</param>
        private void ValidateWrappedComponent(ValidationProblemList problemList)
        {
            Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList wrappedComponentProblemList =
                new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();

            // The business layer fills its own problem type, which cannot be placed directly into
            // the domain list.
            WrappedComponent.Validate(wrappedComponentProblemList);

            ConvertWrappedProblemList(wrappedComponentProblemList, problemList);
        }

        /// <summary>
        /// Performs validation of all properties on this entity.
        /// </summary>
        /// <param name="problemList">Populated with any validation problems found during validation</param>
        /// <returns>True if we passed validation</returns>
        /// <remarks>Derived classes should override and call this base class routine as well when handling business logic and this implementation is called automatically as part of property validation logic.</remarks>
        protected virtual bool ValidateInternal(ValidationProblemList problemList)
        {
            // The base version adds no checks of its own and only reports the problems gathered so
            // far. An override that does not call it has to report earlier errors itself.
            return problemList.HadNoErrors;
        }

        /// <summary>
        /// Performs any post validation that might be needed, ie performs sub-entity validation and
        /// collection validation.
        /// </summary>
        /// <param name="problemList">Populated with any validation problems found during validation</param>
        /// <remarks>
        /// Derived classes should override and call this base class routine as well when handling business logic and this implementation is called automatically as part of property validation logic.
        /// </remarks>
        protected virtual void PostValidate(ValidationProblemList problemList)
        {
        }

        #endregion ValidateInternal

        #region Validation Events

        /// <summary>
        /// Notify, via event handlers, that a validation is about to occur.
        /// </summary>
        [NonSerialized]
        private SafeDelegate m_validatingEventHandler;

        /// <summary>
        /// Notify, via event handlers, that a validation has just occurred.
        /// </summary>
        [NonSerialized]
        private SafeDelegate m_validatedEventHandler;

        /// <summary>
        /// Notify, via event handlers, that a validation workflow has just completed.
        /// </summary>
        [NonSerialized]
        private SafeDelegate m_validationCompleteEventHandler;

        #region Validating
        /// <summary>
        /// A validation is about to occur.
        /// </summary>
        public event ValidationEventHandler Validating
        {
            add
            {
                Helpers.CheckForNullReference(value, "value");
                m_validatingEventHandler = SafeDelegate.CombineUnique(m_validatingEventHandler, value);
            }

            remove
            {
                Helpers.CheckForNullReference(value, "value");
                m_validatingEventHandler = SafeDelegate.Remove(m_validatingEventHandler, value);
            }
        }

        protected virtual void OnValidating(ValidationProblemList problemList)
        {
            // The handler is read once into a local so that concurrent unsubscription cannot null
            // it mid-call. The same pattern is used in the other two event raisers.
            SafeDelegate handler = m_validatingEventHandler;
            if (handler != null)
            {
                handler.InvokeSafe(new object[] { this, new ValidationEventArgs(this, problemList) });
            }
        }
        #endregion Validating

        #region Validated
        /// <summary>
        /// A validation has just occurred.
        /// </summary>
        public event ValidationEventHandler Validated
        {
            add
            {
                Helpers.CheckForNullReference(value, "value");
                m_validatedEventHandler = SafeDelegate.CombineUnique(m_validatedEventHandler, value);
            }

            remove
            {
                Helpers.CheckForNullReference(value, "value");
                m_validatedEventHandler = SafeDelegate.Remove(m_validatedEventHandler, value);
            }
        }

        protected virtual void OnValidated(ValidationProblemList problemList)
        {
            SafeDelegate handler = m_validatedEventHandler;
            if (handler != null)
            {
                handler.InvokeSafe(new object[] { this, new ValidationEventArgs(this, problemList) });
            }
        }
        #endregion Validated

        #region ValidationComplete
        /// <summary>
        /// A validation workflow has just completed.
        /// </summary>
        public event ValidationEventHandler ValidationComplete
        {
            add
            {
                Helpers.CheckForNullReference(value, "value");
                m_validationCompleteEventHandler = SafeDelegate.CombineUnique(m_validationCompleteEventHandler, value);
            }

            remove
            {
                Helpers.CheckForNullReference(value, "value");
                m_validationCompleteEventHandler = SafeDelegate.Remove(m_validationCompleteEventHandler, value);
            }
        }
        protected virtual void OnValidationComplete(ValidationProblemList problemList)
        {
            SafeDelegate handler = m_validationCompleteEventHandler;
            if (handler != null)
            {
                handler.InvokeSafe(new object[] { this, new ValidationEventArgs(this, problemList) });
            }
        }
        #endregion ValidationComplete

        #endregion Validation Events

        #region ConvertWrappedProblemList

        /// <summary>
        /// Wrapper for actual conversion routine that converts the problems from a wrapped entity's validation into domain validation problems.
        /// </summary>
        /// <param name="bllProblemList">The BLL problem list that contains problems raised from the underlying wrapped entity.</param>
        /// <param name="domainProblemList">The domain problem list that should be populated with converted applicable problems.
        /// It should be noted that many problems that would otherwise be relevant will not be added to this problem list due to them being watching-only
        /// entities that users don't need to worry about the validation status them.</param>
        private void ConvertWrappedProblemList(Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList bllProblemList,
                                               ValidationProblemList domainProblemList)
        {
            ConvertWrappedProblemList(this, bllProblemList, domainProblemList);
        }

        /// <summary>
        /// Convert the problems from a wrapped entity's validation into domain validation problems.
        /// </summary>
        /// <param name="targetEntity">The entity that the validation occurred on</param>
        /// <param name="bllProblemList">The BLL problem list that contains problems raised from the underlying wrapped entity.</param>
        /// <param name="domainProblemList">The domain problem list that should be populated with converted applicable problems.
        /// It should be noted that many problems that would otherwise be relevant will not be added to this problem list due to them being watching-only
        /// entities that users don't need to worry about the validation status them.</param>
        internal static void ConvertWrappedProblemList(ValidatingComponent targetEntity,
                                                       Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList bllProblemList,
                                                       ValidationProblemList domainProblemList)
        {
            // The order of the business-layer problems is preserved in the domain list. An empty
            // list adds nothing.
            foreach (Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem problem in bllProblemList)
            {
                var validationProblem = Validations.ValidationConversion.ConvertWrappedProblem(targetEntity, problem);

                // The converter returns null for problems that have no domain counterpart. Those
                // are dropped, so the domain list can hold fewer problems than the business layer
                // reported.
                if (validationProblem != null)
                {
                    domainProblemList.Add(validationProblem);
                }
            }
        }

        #endregion ConvertWrappedProblemList

        #endregion Validation
    }
}
