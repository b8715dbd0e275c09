namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Reflection;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using System.Collections.Generic;


    /// <summary>
    /// Provides a context for an individual control that has been bound to a Business Object
    /// </summary>
    public class ControlBinding
    {
        #region Member Variable Declarations

        private object m_control;

        EntityPropertyManager m_propertyManager;
        private BindingAgent m_controller;

        string m_controlPropertyName;
        System.Type m_controlPropertyType;
        private bool m_isForDisplayOnly = false;
        
        MethodInfo m_controlGetMethod, m_controlSetMethod;
        
        MethodInfo m_convertForControl;
        ConvertForControlHandler m_convertForControlDelegate;
        MethodInfo m_convertForBoundObject;
        ConvertForBoundObjectHandler m_convertForBoundObjectDelegate;
        MethodInfo m_originalConvertForControl;
        MethodInfo m_originalConvertForBoundObject;
        bool m_originalIsForDisplayOnly = false;
        UserValidationMethod m_formValidationMethod;
        bool m_isOKToPushData = false;
        bool m_pushingValueToControl = false;

        ValidateAndPushEvent m_controlActionEvent;
        
        ISageControlValidation m_sageValidationControl;
        int m_maxLength = 0;

        System.Type m_boundObjectType;
        string m_boundObjectPropertyName;
        bool m_negateBoundObjectBoolProperty;
        System.Type m_boundObjectPropertyType;
        List<MethodInfo> m_validationMethods;
        List<ValidationMethodAttribute> m_validationAttributes;
        List<BoundObjectData> m_boundObjectMethodChain;
        MethodInfo m_boundObjectSetMethod;

        #endregion Member Variable Declarations

        #region BoundObjectData Class

        /// <summary>
        /// Helper class used to store data for "Property Chaining"
        /// </summary>
        private class BoundObjectData
        {
            //The "Get" method required to return a reference to the "parent" object.
            MethodInfo m_boundObjectGetMethod;
            //The index (if required) to pass to the "get" method to return the correct "child" object
            int m_boundObjectGetMethodIndex;

            /// <summary>
            /// Construct a Bound Object Data object using the given "Get" method and index
            /// </summary>
            /// <param name="boundObjectGetMethod">The method used to get this object property</param>
            /// <param name="boundObjectGetMethodIndex">The index to pass to this method to get the object. -1 indicates NO index.</param>
            public BoundObjectData(MethodInfo boundObjectGetMethod, int boundObjectGetMethodIndex)
            {
                m_boundObjectGetMethod = boundObjectGetMethod;
                m_boundObjectGetMethodIndex = boundObjectGetMethodIndex;
            }

            /// <summary>
            /// Construct a Bound Object Data object using the given "Get" method
            /// </summary>
            /// <param name="boundObjectGetMethod">The method used to get this object property</param>
            public BoundObjectData(MethodInfo boundObjectGetMethod) : this(boundObjectGetMethod, -1) { }

            /// <summary>
            /// Get the "Get" method.
            /// </summary>
            public MethodInfo BoundObjectGetMethod
            {
                get { return m_boundObjectGetMethod; }
            }

            /// <summary>
            /// Get the "Get" index.
            /// </summary>
            public int BoundObjectGetMethodIndex
            {
                get { return m_boundObjectGetMethodIndex; }
            }
        }

        #endregion BoundObjectData Class

        #region Public Properties, Methods and Types

        /// <summary>
        /// Creates a new <see cref="ControlBinding"/> instance, and associates the given control to the given object property.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> object to bind to.</param>
        /// <param name="controlPropertyName">The name of the property in the given control to work with.</param>
        /// <param name="boundObjectType">The type of object to bind to.</param>
        /// <param name="boundObjectProperty">The name of the property in the object, which to associate the control.</param>
        public ControlBinding(object control, string controlPropertyName, System.Type boundObjectType, string boundObjectProperty)
            : this(control, controlPropertyName, boundObjectType, boundObjectProperty, ControlBinding.DefaultActionEventFor(control)) { }

        /// <summary>
        /// Creates a new <see cref="ControlBinding"/> instance, and associates the given control to the given object property.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> object to bind to.</param>
        /// <param name="controlPropertyName">The name of the property in the given control to work with.</param>
        /// <param name="boundObjectType">The type of object to bind to.</param>
        /// <param name="boundObjectProperty">The name of the property in the object, which to associate the control.</param>
        /// <param name="performActionOn">The event, which will cause this binding to process the updates from this control to the object.</param>
        public ControlBinding(object control, string controlPropertyName, System.Type boundObjectType, string boundObjectProperty, ValidateAndPushEvent performActionOn)
        {
            m_controlActionEvent = performActionOn;

            m_control = control;
            m_sageValidationControl = control as ISageControlValidation;

            m_controlPropertyName = controlPropertyName;

            m_boundObjectType = boundObjectType;
            // A leading "!" marks an inverted boolean binding. "!IsClosed" binds to the IsClosed
            // property, and the value is negated in both directions: in SetControlProperty and in
            // GetControlProperty.
            if (!boundObjectProperty.StartsWith("!"))
            {
                m_boundObjectPropertyName = boundObjectProperty;
                m_negateBoundObjectBoolProperty = false;
            }
            else
            {
                m_boundObjectPropertyName = boundObjectProperty.Substring(1);
                m_negateBoundObjectBoolProperty = true;
            }
            // The control property must exist, or construction fails. Its getter and setter are
            // cached here and are used for every later read and write of the control.
            PropertyInfo controlPropertyInfo = m_control.GetType().GetProperty(controlPropertyName);
            if (null == controlPropertyInfo)
            {
                throw new ApplicationException(string.Format("Property {0} on {1} was not found.", controlPropertyName, m_control.GetType().Name));
            }
            m_controlPropertyType = controlPropertyInfo.PropertyType;
            m_controlGetMethod = controlPropertyInfo.GetGetMethod();
            m_controlSetMethod = controlPropertyInfo.GetSetMethod();

            // The handler is attached at construction time, so the binding reacts to control
            // events from now on. Detach must be called with the same event to remove it.
            this.AddOrRemoveActionHandler(true, control, performActionOn);
        }

        /// <summary>
        /// The control this associated with this Binding instance.
        /// </summary>
        public object Control
        {
            [DebuggerStepThrough]
            get { return m_control; }
        }
        /// <summary>
        /// The property of the control, which is bound.
        /// </summary>
        public string ControlPropertyName
        {
            [DebuggerStepThrough]
            get { return m_controlPropertyName; }
        }

        /// <summary>
        /// The BO, which this control is attached to.
        /// </summary>
        public ValidatingComponent BoundObject
        {
            get { return this.PropertyManager.CurrentObject; }
        }

        /// <summary>
        /// The name of the property on the BO, which this control is bound.
        /// </summary>
        public string BoundObjectPropertyName
        {
            [DebuggerStepThrough]
            get { return m_boundObjectPropertyName; }
        }

        /// <summary>
        /// Sets or gets whether a control will take data from a BO.
        /// </summary>
        public bool IsForDisplayOnly
        {
            [DebuggerStepThrough]
            get { return m_isForDisplayOnly; }
            set
            {
                m_isForDisplayOnly = value;
                // Changing display-only state updates the control immediately, as well as the push
                // and validation checks.
                this.SetReadOnlyOnControl(value);
            }
        }

        /// <summary>
        /// The converter which will take the properties value on the BO
        /// and convert it to something consumable by the control.
        /// </summary>
        /// <remarks>The method must have the following signature:
        /// <c>public object ConvertForControl(object value, System.Type controlPropertyType)</c>
        /// </remarks>
        public MethodInfo ConvertForControl
        {
            [DebuggerStepThrough]
            get { return m_convertForControl; }
            set
            {
                // The two converter forms exclude each other. Setting one clears the other.
                m_convertForControl = value;
                m_convertForControlDelegate = null;
            }
        }
        /// <summary>
        /// The converter which will take the properties value on the BO
        /// and convert it to something consumable by the control.
        /// </summary>
        public ConvertForControlHandler ConvertForControlDelegate
        {
            [DebuggerStepThrough]
            get { return m_convertForControlDelegate; }
            set
            {
                m_convertForControlDelegate = value;
                m_convertForControl = null;
            }
            
        }
        /// <summary>
        /// The converter which will take the data in the control
        /// and convert it to something consumable by the BO.
        /// </summary>
        /// <remarks>The method must have the following signature:
        /// <c>public object ConvertForBoundObject(object value, System.Type boundObjectPropType)</c>
        /// </remarks>
        public MethodInfo ConvertForBoundObject
        {
            [DebuggerStepThrough]
            get { return m_convertForBoundObject; }
            set
            {
                m_convertForBoundObject = value;
                m_convertForBoundObjectDelegate = null;
            }
        }
        /// <summary>
        /// The converter which will take the data in the control
        /// and convert it to something consumable by the BO.
        /// </summary>
        public ConvertForBoundObjectHandler ConvertForBoundObjectDelegate
        {
            [DebuggerStepThrough]
            get { return m_convertForBoundObjectDelegate; }
            set
            {
                m_convertForBoundObjectDelegate = value;
                m_convertForBoundObject = null;
            }
        }

        /// <summary>
        /// Gets or sets a delegate that will be called with the bound object, property name and current binding
        /// when validation occurs.
        /// If validation fails, the SetPropertyNameInError will be called with the
        /// property and appropriate arguments (property name, display name, message).
        /// </summary>
        public UserValidationMethod FormValidationMethod
        {
            get { return m_formValidationMethod; }
            set { m_formValidationMethod = value; }
        }

        /// <summary>
        /// Gets or sets the controller object for this binding.
        /// </summary>
        internal BindingAgent Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        /// <summary>
        /// Gets or sets the specialized PropertyManager to use for this binding.
        /// </summary>
        internal EntityPropertyManager PropertyManager
        {
            get { return m_propertyManager; }
            set { m_propertyManager = value; }
        }

        /// <summary>
        /// Gets or sets the type of the object property bound to this control.
        /// </summary>
        internal System.Type BoundObjectPropertyType
        {
            get { return m_boundObjectPropertyType; }
        }

        /// <summary>
        /// Properly detaches this control from any events it had attached to it.
        /// </summary>
        public void Detach()
        {
            AddOrRemoveActionHandler(false, this.Control, m_controlActionEvent);
        }

        /// <summary>
        /// Gets a string representation of this Control Binding object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} property {1} bound to {2} on {3}", this.m_control.GetType().Name, this.m_controlPropertyName, this.m_boundObjectType.Name, this.m_boundObjectPropertyName);
        }

        /// <summary>
        /// Validates the associated control, and if required the associated control with the event chosen for the action event.
        /// </summary>
        public bool ValidateControl()
        {
            bool validationPassed = true;

            // This is reset on every call, so only the current validation result decides whether
            // data may be pushed.
            m_isOKToPushData = true;
            //validate.
            if (!(this.IsForDisplayOnly) && null != m_boundObjectSetMethod)
            {
                //if validating, go to the control and get its value, verify it and if ok, put it in the field.
                object valueToValidate = this.GetControlProperty();
                ValidationProblem vp = null;
                if (m_validationMethods != null && m_validationMethods.Count > 0)
                {
                    // The validators run in attribute order, and the loop stops at the first one
                    // that returns a problem. The form-level method runs only if all attribute
                    // validators passed.
                    for (int i = 0; null == vp && i < m_validationMethods.Count; i++)
                    {
                        vp = (ValidationProblem)m_validationMethods[i].Invoke(this.PropertyManager.CurrentObject, new object[] { this.BoundObject, this.BoundObjectPropertyName, valueToValidate, m_validationAttributes[i] });
                    }
                }
                if (null == vp && null != this.FormValidationMethod)
                {
                    vp = this.FormValidationMethod(this.BoundObject, this.BoundObjectPropertyName, valueToValidate);
                }
                if (null != vp)
                {
                    // Problems returned without an object or a property name are completed with
                    // this binding's values before they are reported.
                    if (null == vp.Object) vp.Object = this.BoundObject;
                    if (null == vp.PropertyName) vp.PropertyName = this.BoundObjectPropertyName;
                }
                if (null != vp && vp.HadAnError)
                {
                    // On an error, pushing is still allowed if the controller is set to store
                    // invalid values.
                    m_isOKToPushData = this.Controller.SetPropertyEvenIfInvalid;
                    // A control that validates itself receives the problem directly. Otherwise the
                    // controller is told about the failure.
                    if (null != m_sageValidationControl)
                        m_sageValidationControl.YourValidationProblem = vp;
                    else
                        this.Controller.OnValidationFailure(this, vp);
                    validationPassed = false;
                }
                else if (null != m_sageValidationControl)
                {
                    // For a self-validating control, success is not reported here. It comes from
                    // its ValidationComplete event, handled in SageControlValidationComplete.
                    if (null != vp && vp.HadAWarning)
                        m_sageValidationControl.YourValidationProblem = vp;
                }
                else if (null != vp && vp.HadAWarning)
                {
                    // A warning alone does not fail validation. It is still reported through
                    // OnValidationFailure, and the method returns true.
                    this.Controller.OnValidationFailure(this, vp);
                }
                else
                {
                    this.Controller.OnValidationSuccess(this);
                }
            }
            //if validating is ok, then pushdata.
            return validationPassed;
        }




        /// <summary>
        /// This method formats the output value based on the ConvertForControl method.
        /// </summary>
        protected object FormatOutput(object value)
        {
            // A delegate converter takes precedence over a MethodInfo converter. The two setters
            // clear each other, so normally only one is set.
            if (null != this.ConvertForControlDelegate)
            {
                value = this.ConvertForControlDelegate(value, m_controlPropertyType);
            }
            else if (null != this.ConvertForControl)
            {
                // The instance converter is invoked on the current bound object. For a static
                // method the target is ignored.
                value = this.ConvertForControl.Invoke(this.PropertyManager.CurrentObject, new object[] { value, m_controlPropertyType });
            }
            else
            {
                System.Type controlType = m_controlPropertyType;
                // For a Nullable control property such as int?, null passes straight through, and
                // other values are changed to the underlying type, such as Int32.
                if (controlType.IsGenericType && controlType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    if (null == value) return null;
                    // Which type is it?
                    NullableConverter nc = new NullableConverter (controlType);
                    controlType = nc.UnderlyingType;
                }
                // Without a converter, the value must be convertible by Convert.ChangeType to the
                // control property type, or this throws.
                value = Convert.ChangeType(value, controlType);
            }

            return value;
        }

        /// <summary>
        /// This helper method parses the values going into the BO based on the ConvertForBoundObject method.
        /// </summary>
        protected object ParseInput(object inputObj)
        {
            // Without a converter, the control value is returned unchanged and must already suit
            // the object's property.
            object retval = inputObj;
            if (null != this.ConvertForBoundObjectDelegate)
            {
                retval = this.ConvertForBoundObjectDelegate(inputObj,m_boundObjectPropertyType);
            }
            else if (null != this.ConvertForBoundObject)
            {
                retval = this.ConvertForBoundObject.Invoke(this.PropertyManager.CurrentObject, new object[] { inputObj, m_boundObjectPropertyType });
            }
            return retval;
        }

        /// <summary>
        /// Gets the method info for a method specified by the <see cref="MethodBaseAttribute"/> given, using the given object type in the attribute doesn't specify which class type.
        /// </summary>
        internal MethodInfo GetMethodInfo(MethodBaseAttribute methodAttr, System.Type boundObjectType, System.Type[] paramTypes)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public;
            MethodInfo retval = null;
            
            // Static converters and validators are searched on the attribute's ClassType, and
            // instance ones on the bound object type. Both public and non-public methods with the
            // exact parameter types are found. If none matches, the result is null.
            if (methodAttr.IsStaticMethod)
            {
                retval = methodAttr.ClassType.GetMethod(methodAttr.MethodName, flags | BindingFlags.Static, null, paramTypes, null);
            }
            else
            {
                retval = boundObjectType.GetMethod(methodAttr.MethodName, flags | BindingFlags.Instance, null, paramTypes, null);
            }
            return retval;
        }

        /// <summary>
        /// Pulls the value from the BoundObject, runs it through the ConvertForControl method if applicable, then puts the value into the control.
        /// </summary>
        public void PullValueFromBoundObject()
        {
            // If there is nothing in the chain, we're pulling it from an enumeration list of properties
            //  in the BO. This happens when this value is optional (IE: May not always exist in it).
            // In this case we'll not push data into it.
            if (null == m_boundObjectMethodChain)
                return;

            try
            {
                //run through the bound object method chain
                object ourBoundObj = this.PropertyManager.CurrentObject;
                for (int i = 0; i < m_boundObjectMethodChain.Count; i++)
                {
                    object[] args = null;
                    //determine if the method requires an index
                    if (m_boundObjectMethodChain[i].BoundObjectGetMethodIndex != -1)
                    {
                        args = new object[] { m_boundObjectMethodChain[i].BoundObjectGetMethodIndex };
                    }
                    //get the bound object
                    ourBoundObj = m_boundObjectMethodChain[i].BoundObjectGetMethod.Invoke(ourBoundObj, args);
                }
                //get the property on the bound object
                this.SetControlProperty(ourBoundObj);
            }
            catch (TargetInvocationException ex)
            {
                //we unwrap the property invocation exception to get the real cause of the error
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Pulls the value from the given control, runs it through the ConvertForBoundObject method if applicable, then puts the value into the BoundObject.
        /// </summary>
        internal void PushValueToBoundObject(object ctrlToPullFrom)
        {
            // Display-only bindings and bindings without a setter never write to the object.
            if (!(this.IsForDisplayOnly) && null != m_boundObjectSetMethod)
            {
                //get the control property
                object[] valArray = new object[] { this.GetControlProperty() };

                try
                {
                    // Run through the BO method chain ONE LESS than count, as the last one is actually
                    //  the property we need to set.
                    object ourBoundObj = this.PropertyManager.CurrentObject;
                    // Only the first Count - 1 getters are walked, because the last chain entry
                    // reads the final value. The setter is called on the object that is reached
                    // here. For "Address.City" the chain is [get_Address, get_City]: only
                    // get_Address runs, and then set_City is invoked on the Address.
                    for (int i = 0; i < (m_boundObjectMethodChain.Count - 1); i++)
                    {
                        object[] args = null;
                        //determine if the method requires an index
                        if (m_boundObjectMethodChain[i].BoundObjectGetMethodIndex != -1)
                        {
                            args = new object[] { m_boundObjectMethodChain[i].BoundObjectGetMethodIndex };
                        }
                        //get the bound object
                        ourBoundObj = m_boundObjectMethodChain[i].BoundObjectGetMethod.Invoke(ourBoundObj, args);
                    }

                    // An indexer setter takes (index, value). For "Lines[2]" the chain is
                    // [get_Lines, get_Item(2)]. The loop leaves ourBoundObj holding the Lines
                    // collection, and set_Item(2, value) is invoked on it. The index comes from
                    // the last chain entry.
                    if (m_boundObjectSetMethod.GetParameters().Length > 1)
                    {
                        // THis means that we've retrieved an object from a collection, and we need
                        //  to call the set_Item method, which also has an extra parameter for the index
                        // value we're trying to set.
                        object[] setArgs = new object[]{ 
                            m_boundObjectMethodChain[m_boundObjectMethodChain.Count - 1].BoundObjectGetMethodIndex,
                            valArray[0]
                        };
                        m_boundObjectSetMethod.Invoke(ourBoundObj, setArgs);
                    }
                    else
                    {
                        m_boundObjectSetMethod.Invoke(ourBoundObj, valArray);
                    }
                }
                catch (TargetInvocationException ex)
                {
                    // Only an exception of exactly the ValidationException type is swallowed.
                    // Derived types and all other exceptions are rethrown.
                    if (typeof(ValidationException) != ex.InnerException.GetType())
                        throw ex.InnerException;
                    //else we know it is a validation exception already!
                    //if we wish to have the control not have the property pushed onto it, it would be done here with a flag, else the default is: the bound object has what was given, right or wrong.
                }
            }
        }

        /// <summary>
        /// Tries to set the <see cref="ConvertForControl"/> method to the given value specified.  This method checks only the Bound Object specified by the Property-name given, methodName is not null
        /// </summary>
        /// <param name="methodName">The name of the method in the BO to use as the convert for control method. Cannot be <b>null</b>.</param>
        /// <returns>The <see cref="MethodInfo"/> object, for the given <see cref="methodName"/></returns>
        public MethodInfo SetConvertForControl(string methodName)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            System.Type[] convFuncParamTypes = new System.Type[] { typeof(object), typeof(System.Type) };
            // The instance overloads search the bound object type for a method taking
            // (object, Type).
            this.ConvertForControl = m_boundObjectType.GetMethod(methodName, flags, null, convFuncParamTypes, null);
            return this.ConvertForControl;
        }
        /// <summary>
        /// Tries to set the <see cref="ConvertForControl"/> method to the given value specified. methodName is not null, this method assumes the function is a static function, and that this method will only look for static class methods.
        /// </summary>
        /// <param name="methodName">The name of the method in the BO to use as the convert for control method. Cannot be <b>null</b>.</param>
        /// <param name="classType">The class to look for the static method on.</param>
        /// <returns>The <see cref="MethodInfo"/> object, for the given <see cref="methodName"/></returns>
        public MethodInfo SetConvertForControl(System.Type classType, string methodName)
        {
            BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            System.Type[] convFuncParamTypes = new System.Type[] { typeof(object), typeof(System.Type) };
            // The static overloads search the given class. Assigning through the property clears
            // any delegate converter.
            this.ConvertForControl = classType.GetMethod(methodName, flags | BindingFlags.Static, null, convFuncParamTypes, null);
            return this.ConvertForControl;
        }
        /// <summary>
        /// Tries to set the <see cref="ConvertForBoundObject"/> method to the given value specified.  This method checks only the Bound Object specified by the Property-name given, methodName is not null
        /// </summary>
        /// <param name="methodName">The name of the method in the BO to use as the convert for bound object method. Cannot be <b>null</b>.</param>
        /// <returns>The <see cref="MethodInfo"/> object, for the given <see cref="methodName"/></returns>
        public MethodInfo SetConvertForBoundObject(string methodName)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            System.Type[] convFuncParamTypes = new System.Type[] { typeof(object), typeof(System.Type) };
            this.ConvertForBoundObject = m_boundObjectType.GetMethod(methodName, flags, null, convFuncParamTypes, null);
            return ConvertForBoundObject;
        }
        /// <summary>
        /// Tries to set the <see cref="ConvertForBoundObject"/> method to the given value specified. methodName is not null, this method assumes the function is a static function, and that this method will only look for static class methods.
        /// </summary>
        /// <param name="methodName">The name of the method in the BO to use as the convert for bound object method. Cannot be <b>null</b>.</param>
        /// <param name="classType">The class to look for the static method on.</param>
        /// <returns>The <see cref="MethodInfo"/> object, for the given <see cref="methodName"/></returns>
        public MethodInfo SetConvertForBoundObject(System.Type classType, string methodName)
        {
            BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            System.Type[] convFuncParamTypes = new System.Type[] { typeof(object), typeof(System.Type) };
            this.ConvertForBoundObject = classType.GetMethod(methodName, flags | BindingFlags.Static, null, convFuncParamTypes, null);
            return this.ConvertForBoundObject;
        }
        #endregion Public Properties and Methods

        #region non-public methods

        /// <summary>
        /// Sets up all required properties on the control for the initial Control binding
        /// </summary>
        internal void SetInitialControlProperties()
        {
            // When the controller does not set control properties, the binding only moves data.
            // Read-only state and length limits are left alone.
            if (this.Controller.BindingSetsControlProperties)
            {
                if (this.IsForDisplayOnly)
                    SetReadOnlyOnControl(true);
                // Set Max Length if given, and can be set...
                if (this.Control is TextBox)
                {
                    TextBox ctrlToLimit = (TextBox)this.Control;
                    //only set if we have found a max_length, and the MaxLength is set to default
                    if (this.m_maxLength != 0 && ctrlToLimit.MaxLength == 32767)
                        ctrlToLimit.MaxLength = this.m_maxLength;
                } else if (this.Control is ComboBox)
                {
                    ComboBox ctrlToLimit = (ComboBox)this.Control;
                    //only set if we have found a max_length, and the MaxLength is set to default
                    if (this.m_maxLength != 0 && ctrlToLimit.MaxLength == 32767)
                        ctrlToLimit.MaxLength = this.m_maxLength;
                } else if (this.Control is ISageBindableComboBoxEx)
                {
                    ISageBindableComboBoxEx ctrlToLimit = (ISageBindableComboBoxEx)this.Control;
                    //only set if we have found a max_length, and the MaxLength is set to default
                    if (this.m_maxLength != 0 && ctrlToLimit.MaxLength == 32767)
                        ctrlToLimit.MaxLength = this.m_maxLength;
                }
            }//else, we don't set any properties on the control. This allows us to just bind data.

        }

        /// <summary>
        /// This helper sets the appropriate ReadOnly property on the control to the value given.
        /// </summary>
        /// <param name="isReadOnly">Determines if the control should be set to not allow updates.</param>
        private void SetReadOnlyOnControl(bool isReadOnly)
        {
            // This means we know for sure that it has the property, and to trust that there is data,
            // being held here, that we'll take it, and we're not going to take anything from the Control
            // other than the value.
            if (this.Control.GetType() == typeof(TextBox))
            {
                ((TextBox)this.Control).ReadOnly = isReadOnly;
            }
            else if (this.Control is Control)
            {
                ((Control)this.Control).Enabled = !isReadOnly;
            }
        }

        /// <summary>
        /// This method will add or remove the attached events, for this control, that push the data from the control to the businessobject.
        /// </summary>
        /// <param name="addHandler">Whether to add or remove the event handler</param>
        /// <param name="control">The specific control to remove the event from.</param>
        /// <param name="validateOn">Determines when the validation should occur. <see cref="ValidateAndPushEvent"/>.</param>
        /// <exception cref="InvalidCastException">The the <paramref name="control"/> given does not
        /// support the event specified with the given <paramref name="validateOn"/> enum.
        /// An example of this is if the <paramref name="control"/> refers to a TextBox and the
        /// <paramref name="validateOn"/> refers to the <see cref="ValidateAndPushEvent.SelectionChanged"/>.
        /// </exception>
        protected virtual void AddOrRemoveActionHandler(bool addHandler, object control, ValidateAndPushEvent validateOn)
        {
            // just do a general Control cast in case a derivitive
            // needs to override this method
            Control objAsControl = control as Control;

            // Each event maps to a specific control type. An unsupported pairing, such as a
            // TextBox with SelectionChanged, throws rather than silently binding nothing. None
            // attaches no action handler.
            switch (validateOn)
            {
                case ValidateAndPushEvent.None:
                    break;
                // Validating goes through the cancelable handler, so a failed validation can
                // cancel the event and keep focus in the control.
                case ValidateAndPushEvent.Validating:
                    if (null != objAsControl)
                    {
                        if (addHandler)
                            objAsControl.Validating += new CancelEventHandler(this.CancelableValidatingControlHandler);
                        else
                            objAsControl.Validating -= new CancelEventHandler(this.CancelableValidatingControlHandler);
                    }
                    break;
                case ValidateAndPushEvent.SelectionChanged:
                    if (control is ComboBox)
                    {
                        ComboBox objCbAsControl = control as ComboBox;
                        if (null != objCbAsControl)
                        {
                            if (addHandler)
                                objCbAsControl.SelectedIndexChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objCbAsControl.SelectedIndexChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else if (control is ListBox)
                    {
                        ListBox objLsAsControl = control as ListBox;
                        if (null != objLsAsControl)
                        {
                            if (addHandler)
                                objLsAsControl.SelectedIndexChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objLsAsControl.SelectedIndexChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else if (control is TrackBar)
                    {
                        // A TrackBar has no selection, so SelectionChanged is mapped to its
                        // ValueChanged event.
                        TrackBar objTrackBarAsControl = control as TrackBar;
                        if (null != objTrackBarAsControl)
                        {
                            if (addHandler)
                                objTrackBarAsControl.ValueChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objTrackBarAsControl.ValueChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else if (control is ISageBindableComboBoxEx)
                    {
                        ISageBindableComboBoxEx objSageEnhancedCombobox = control as ISageBindableComboBoxEx;
                        if (null != objSageEnhancedCombobox)
                        {
                            if (addHandler)
                                objSageEnhancedCombobox.SelectedIndexChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objSageEnhancedCombobox.SelectedIndexChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else
                    {
                        throw new InvalidCastException("Control does not support given ValidateAndPushEvent setting.");
                    }
                    break;
                case ValidateAndPushEvent.Leave:
                    if (null != objAsControl)
                    {
                        if (addHandler)
                            objAsControl.Leave += new EventHandler(this.ControlActionHandler);
                        else
                            objAsControl.Leave -= new EventHandler(this.ControlActionHandler);
                    }
                    break;
                case ValidateAndPushEvent.LostFocus:
                    if (null != objAsControl)
                    {
                        if (addHandler)
                            objAsControl.LostFocus += new EventHandler(this.ControlActionHandler);
                        else
                            objAsControl.LostFocus -= new EventHandler(this.ControlActionHandler);
                    }
                    break;
                case ValidateAndPushEvent.Click:
                    if (null != objAsControl)
                    {
                        if (addHandler)
                            objAsControl.Click += new EventHandler(this.ControlActionHandler);
                        else
                            objAsControl.Click -= new EventHandler(this.ControlActionHandler);
                    }
                    break;
                case ValidateAndPushEvent.CheckedChanged:
                    if (control is CheckBox)
                    {
                        CheckBox objCtrlAsControl = (CheckBox)control;
                        if (addHandler)
                            objCtrlAsControl.CheckedChanged += new EventHandler(this.ControlActionHandler);
                        else
                            objCtrlAsControl.CheckedChanged -= new EventHandler(this.ControlActionHandler);
                    }
                    else if (control is RadioButton)
                    {
                        RadioButton objCtrlAsControl = (RadioButton)control;
                        if (addHandler)
                            objCtrlAsControl.CheckedChanged += new EventHandler(this.ControlActionHandler);
                        else
                            objCtrlAsControl.CheckedChanged -= new EventHandler(this.ControlActionHandler);
                    }
                    else if (control is RadioButtonGroupBase)
                    {
                        RadioButtonGroupBase objCtrlAsControl = (RadioButtonGroupBase)control;
                        if (addHandler)
                            objCtrlAsControl.CheckedChanged += new EventHandler(this.ControlActionHandler);
                        else
                            objCtrlAsControl.CheckedChanged -= new EventHandler(this.ControlActionHandler);
                    }
                    else
                    {
                        throw new InvalidCastException("Control does not support given ValidateAndPushEvent setting.");
                    }
                    break;
                case ValidateAndPushEvent.TextChanged:
                    if (control is TextBox)
                    {
                        TextBox objTextBoxAsControl = control as TextBox;
                        if (null != objTextBoxAsControl)
                        {
                            if (addHandler)
                                objTextBoxAsControl.TextChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objTextBoxAsControl.TextChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else if (control is ComboBox)
                    {
                        ComboBox objComboBoxAsControl = control as ComboBox;
                        if (null != objComboBoxAsControl)
                        {
                            if (addHandler)
                                objComboBoxAsControl.TextChanged += new EventHandler(this.ControlActionHandler);
                            else
                                objComboBoxAsControl.TextChanged -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else if (control is ISageBindableComboBoxEx)
                    {
                        ISageBindableComboBoxEx objCombo = control as ISageBindableComboBoxEx;
                        if (null != objCombo)
                        {
                            if (addHandler)
                                objCombo.TextUpdate += new EventHandler(this.ControlActionHandler);
                            else
                                objCombo.TextUpdate -= new EventHandler(this.ControlActionHandler);
                        }
                    }
                    else
                    {
                        throw new InvalidCastException("Control does not support given ValidateAndPushEvent setting.");
                    }
                    break;
                default:
                    throw new InvalidEnumArgumentException("Unknown value for ValidateAndPushEvent enum.");
            }

            // Controls that validate themselves always report their validation result.
            if (m_sageValidationControl != null)
            {
                if (addHandler)
                    m_sageValidationControl.ValidationComplete += new CancelEventHandler(this.SageControlValidationComplete);
                else
                    m_sageValidationControl.ValidationComplete -= new CancelEventHandler(this.SageControlValidationComplete);
            }
        }

        void SageControlValidationComplete(object sender, CancelEventArgs args)
        {
            // A canceled completion counts as a failure. If the control supplied no problem, a
            // generic Strange problem is reported so the failure is never silent.
            if (args.Cancel)
            {
                ValidationProblem vp = m_sageValidationControl.YourValidationProblem;
                if (null == vp)
                    vp = new ValidationProblem(ValidationResult.Strange, this.BoundObject, this.BoundObjectPropertyName, "Unknown Error Occurred");
                else
                {
                    if (null == vp.Object) vp.Object = this.BoundObject;
                    if (null == vp.PropertyName) vp.PropertyName = this.BoundObjectPropertyName;
                }
                Controller.OnValidationFailure(this, vp);
            }
            else
                Controller.OnValidationSuccess(this);
        }

        /// <summary>
        /// Given an existing binding for the same property, this skips the reflection walk and
        /// reuses its results. The chain and validation lists are the same List instances, not
        /// copies, so they are shared between both bindings.
        /// </summary>
        internal void SetUpMethodPointers(ControlBinding existingBinding)
        {
            if (null != existingBinding)
            {
                // This will retrieve the "hard to find" things...
                m_boundObjectType = existingBinding.m_boundObjectType;
                m_boundObjectPropertyType = existingBinding.m_boundObjectPropertyType;
                m_boundObjectMethodChain = existingBinding.m_boundObjectMethodChain;
                m_boundObjectSetMethod = existingBinding.m_boundObjectSetMethod;
                // A converter already set on this binding is kept. Otherwise the existing
                // binding's attribute-derived converter is used, rather than any converter
                // assigned to it by hand.
                if (null == m_convertForControl)
                    m_convertForControl = existingBinding.m_originalConvertForControl;
                m_originalConvertForControl = existingBinding.m_originalConvertForControl;
                if (null == m_convertForBoundObject)
                    m_convertForBoundObject = existingBinding.m_originalConvertForBoundObject;
                m_originalConvertForBoundObject = existingBinding.m_originalConvertForBoundObject;
                m_validationAttributes = existingBinding.m_validationAttributes;
                m_validationMethods = existingBinding.m_validationMethods;
                m_maxLength = existingBinding.m_maxLength;
                // Only the display-only state that the property itself gives (no setter, or
                // ReadOnlyInUI) is inherited, not one set on the existing binding by hand.
                m_originalIsForDisplayOnly = existingBinding.m_originalIsForDisplayOnly;
                if (m_originalIsForDisplayOnly)
                    this.IsForDisplayOnly = true;
            }
            else
            {
                string[] boPropList = this.BoundObjectPropertyName.Split(new char[] { '.' });
                m_boundObjectMethodChain = new List<BoundObjectData>();
                PropertyInfo pi = null;
                System.Type lastType = m_boundObjectType;
                bool hasIndex = false;
                bool lastBoundObjectPropIsCollectionItem = false;
                // propIndex is only used when a bracket was seen in the current segment. Otherwise
                // the hasIndex flag keeps it out of the chain.
                string propIndex = "-1";
                for (int i = 0; i < boPropList.Length; i++)
                {
                    // This is reset for every segment, so only a bracket in the final segment
                    // makes the setter the collection's set_Item.
                    lastBoundObjectPropIsCollectionItem = false;
                    string currProp = boPropList[i];

                    // Check for an object reference (IE: BO Chaining to an
                    // object in a collection).
                    if (currProp.Contains("["))
                    {
                        // Locate the property index, and then
                        // Strip the index out of the "current property"
                        // leaving us with just the name of the property
                        // value...
                        int idxOfStartBracket = currProp.IndexOf('[');
                        // Need to make sure we only take the first character
                        // of the index, so we don't allow indexes to be > 9
                        propIndex = currProp.Substring(idxOfStartBracket + 1, 1);
                        currProp = currProp.Substring(0, idxOfStartBracket);
                        
                        // Set up a flag, so we will be able to map to the "get_Item" method...
                        hasIndex = true;
                    }

                    // This retrieves our property, no matter if it is an array, or not. 
                    // If the index is set, it won't matter, we'll retrieve the overall
                    // Collection object, and will be able to retrieve the method later 
                    // to return a value from it.
                    pi = lastType.GetProperty(currProp);
                    // Each segment is looked up on the type returned by the previous one. A wrong
                    // name anywhere in the path fails here and names the segment and the type it
                    // was searched on.
                    if (null == pi)
                    {
                        throw new ApplicationException(string.Format("BO property {0} on {1} was not found.", boPropList[i], lastType.Name));
                    }
                    lastType = pi.PropertyType;

                    // Add our BO Property, and values into the Chain.
                    m_boundObjectMethodChain.Add(new BoundObjectData(pi.GetGetMethod()));

                    // IF we found the Index Chain, then we need to set the Method to [], with the Index (String) supplied.
                    // This tells what type of object is being returned, and 
                    if (hasIndex)
                    {
                        // The BO is a collection, we need to set the Get Method for the element, and to
                        // mark the object as an index property so we know down the road how to find the
                        // "set" item to push for validation...

                        // Find the "Item" model
                        MethodInfo MethodInfoItem = lastType.GetMethod("get_Item");
                        // and Add it to the collection, indicating the index passed as an argument,
                        m_boundObjectMethodChain.Add(new BoundObjectData(MethodInfoItem, int.Parse(propIndex)));

                        // Change lastType = to the return type of the MethodInfoItem returned
                        lastType = MethodInfoItem.ReturnType;

                        // Reset the "Index" Boolean Flag so we know who we are searching for later!
                        hasIndex = false;

                        lastBoundObjectPropIsCollectionItem = true;
                    }
                }
                if (null != pi)
                {
                    // For an indexed final segment, pi is still the collection property. This type
                    // is the collection type, and set_Item is searched on it.
                    m_boundObjectPropertyType = pi.PropertyType;
                    if (!lastBoundObjectPropIsCollectionItem)
                    {
                    
                        m_boundObjectSetMethod = pi.GetSetMethod();
                    }
                    else
                    {
                        // This means that we have handled an item in a collection, and need to find the 
                        // setter for the item as well...
                        m_boundObjectSetMethod = m_boundObjectPropertyType.GetMethod("set_Item");
                    }
                    // A property without a setter becomes display only. Through IsForDisplayOnly
                    // this also makes the control read-only or disabled, and validation and
                    // pushing are skipped for it.
                    if (null == m_boundObjectSetMethod)
                    {
                        //This means it is read only for display purposes, and we won't try to do anything with validation and such.
                        m_originalIsForDisplayOnly = true;
                        this.IsForDisplayOnly = true;
                    }
                    // This retrieves the "Attributes" set and decorated
                    // on the returned (desired) BO Object.
                    object[] piAttribs = System.Attribute.GetCustomAttributes(pi);

                    // Loop through the attributes, and grab the ones we want.
                    foreach (Attribute attr in piAttribs)
                    {
                        // If it is FOR the control, then set the convert for control...
                        if (attr.GetType() == typeof(ConvertForBoundControlAttribute))
                        {
                            // A converter assigned before this method runs wins over the
                            // attribute. Only an attribute-derived converter is recorded as the
                            // "original" that later bindings can inherit.
                            if (null == m_convertForControl)
                            {
                                ConvertForBoundControlAttribute cbca = attr as ConvertForBoundControlAttribute;
                                m_convertForControl = this.GetMethodInfo(cbca, m_boundObjectType, new System.Type[] { typeof(object), typeof(System.Type) });
                                m_originalConvertForControl = m_convertForControl;
                            }
                        }
                        // If it is FOR the bound object, then set the convert for object...
                        else if (attr.GetType() == typeof(ConvertForBoundObjectAttribute))
                        {
                            if (null == m_convertForBoundObject)
                            {
                                ConvertForBoundObjectAttribute cbca = attr as ConvertForBoundObjectAttribute;
                                m_convertForBoundObject = this.GetMethodInfo(cbca, m_boundObjectType, new System.Type[] { typeof(object), typeof(System.Type) });
                                m_originalConvertForBoundObject = m_convertForBoundObject;
                            }
                        }
                        else if (attr is ValidationMethodAttribute)
                        {
                            // If this is a validation attribute, then assign the attribute to the 
                            // validation array, so we can find it at "validation-time", and then,
                            // run it "then" to find the "MethodInfo" so we validate as quickly as possible.
                            ValidationMethodAttribute vma = attr as ValidationMethodAttribute;
                            // Attributes and methods are appended together, so index i in both
                            // lists belongs to the same attribute. ValidateControl relies on this
                            // pairing.
                            if (null == m_validationAttributes)
                                m_validationAttributes = new List<ValidationMethodAttribute>();
                            m_validationAttributes.Add(vma);
                            if (null == m_validationMethods)
                                m_validationMethods = new List<MethodInfo>();
                            // Validation methods must take (ValidatingComponent, string, object,
                            // ValidationMethodAttribute) and return a ValidationProblem or null.
                            m_validationMethods.Add(GetMethodInfo(vma, m_boundObjectType,
                                new System.Type[] { typeof(ValidatingComponent), typeof(string), typeof(object), typeof(ValidationMethodAttribute) }));

                            // Attempt to find a "ValidateStringLength" attribute
                            ValidateStringLengthAttribute vla = attr as ValidateStringLengthAttribute;
                            // Only a string-length validation attribute supplies the MaxLength
                            // that SetInitialControlProperties later applies to text-entry
                            // controls.
                            if (null != vla)
                                m_maxLength = vla.MaxLength;
                        } else if (attr is ReadOnlyInUIAttribute)
                        {
                            // This is a read-only field.
                            m_originalIsForDisplayOnly = true;
                            this.IsForDisplayOnly = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This helper method sets the property on the control.
        /// </summary>
        internal void SetControlProperty(object value)
        {
            // With "!" binding, any non-bool value, including null, throws instead of being shown.
            if (m_negateBoundObjectBoolProperty)
            {
                // Verify the value is boolean, if so, !value it.
                if (value is bool)
                {
                    value = !((bool)value);
                }
                else
                {
                    throw new InvalidCastException("Cannot use '!' with a non-boolean type");
                }
            }

            // The parameter array for the invocation is used a lot so cache here.
            object[] ctrlSetMethParams = new object[] { this.FormatOutput(value) };

            // Writing the control property can raise the control's own change events, such as
            // TextChanged or CheckedChanged. While this flag is set, ControlActionHandler ignores
            // those events. Without it, the value just loaded from the object would be validated
            // and pushed straight back.
            m_pushingValueToControl = true;
            try
            {
                m_controlSetMethod.Invoke(m_control, ctrlSetMethParams );
            }
            finally
            {
                m_pushingValueToControl = false;
            }
        }

        /// <summary>
        /// This helper method retrieves the current control property value from the control it is associated with.
        /// </summary>
        /// <returns>The data for the control to validate.</returns>
        internal object GetControlProperty()
        {
            // The control value is converted first and negated second, which mirrors
            // SetControlProperty, where negation happens before FormatOutput. The converter
            // therefore sees the object-side meaning of the value.
            object retVal = this.ParseInput(m_controlGetMethod.Invoke(m_control, null));
            if (m_negateBoundObjectBoolProperty)
            {
                // Verify the value is boolean, if so, !value it.
                if (retVal is bool)
                {
                    retVal = !((bool)retVal);
                }
                else
                {
                    throw new InvalidCastException("Cannot use '!' with a non-boolean type");
                }
            }
            return retVal;
        }
        
#endregion non-public methods

        #region Event Handlers

        /// <summary>
        /// This is a helper method which will determine whether to use the ControlActionHandler, if the validation
        /// the CancelableEventArgs-based event did not cancel.
        /// </summary>
        protected void CancelableValidatingControlHandler(object sender, CancelEventArgs args)
        {
            // Nothing is processed if an earlier Validating handler already canceled the event.
            if (!args.Cancel)
            {
                ControlActionHandler(sender, args);
            }
        }

        /// <summary>
        /// This is a helper method, that finds needed information and handles any controls registered with the EntityManager.
        /// </summary>
        protected void ControlActionHandler(object sender, EventArgs args)
        {
            // Nothing happens while the controller suspends binding, or while this binding is
            // itself writing into the control.
            if (!(this.Controller.IsBindingSuspended) && !(m_pushingValueToControl))
            {
                //grab the "self-pointer" to the binding object for the control
                object ctrlToPullFrom = sender;
                m_isOKToPushData = true;
                //if it isn't FOR display only (which typically means it will never be pushed to, and will be read-only on the form)
                if (null != m_boundObjectSetMethod && !(this.IsForDisplayOnly))
                {
                    //Check to see what author wanted for this event? Did the author want validation?
                    if (0 != (this.Controller.ActionsForEachControl & BindingAgentControlActions.Validate))
                    {
                        // Validation runs only if the controller asks for it. Otherwise
                        // m_isOKToPushData stays true and the value is pushed unchecked.
                        if (!(this.ValidateControl()))
                        {
                            // we set these in cases where the validation failed and no-one signaled in their event
                            // that the data was ok to push.
                            CancelEventArgs cea = args as CancelEventArgs;
                            // Only cancelable events can be canceled, such as Validating. For
                            // Leave or TextChanged the failure is reported but the event
                            // continues.
                            if (cea != null)
                            {
                                // we're here because some originating event was set to validate.
                                // control event handlers may pass back a cancelable event here
                                // which we set to cancel because we are still invalid.
                                cea.Cancel = true;
                            }
                        }
                    }
                    // Pushing still needs the controller's PushData action. With
                    // SetPropertyEvenIfInvalid, invalid values reach the object too.
                    if (m_isOKToPushData || this.Controller.SetPropertyEvenIfInvalid)
                    {
                        //Check to see if the author of the entity binding manager wants the controlbinding to handle pushing the data.
                        if (0 != (this.Controller.ActionsForEachControl & BindingAgentControlActions.PushData))
                        {
                            this.PushValueToBoundObject(ctrlToPullFrom);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This handles the basic event chosen / defaulted for each control in this <see cref="EntityBindingManager"/>
        /// </summary>
        /// <param name="control">The control to find a proper validation event to fire.</param>
        /// <returns>The Action event <see cref="ValidateAndPushEvent"/> to use, and return.</returns>
        protected static ValidateAndPushEvent DefaultActionEventFor(object control)
        {
            // Validating is the fallback for any control not listed. ComboBox and ListBox are
            // ListControls, so they get SelectionChanged.
            ValidateAndPushEvent retval = ValidateAndPushEvent.Validating;

            if (control is ListControl)
                retval = ValidateAndPushEvent.SelectionChanged;
            else if (control is ISageBindableComboBoxEx)
                retval = ValidateAndPushEvent.TextChanged;
            else if ((control is CheckBox) || (control is RadioButton) || (control is RadioButtonGroupBase))
                retval = ValidateAndPushEvent.CheckedChanged;
            else if (control is TrackBar)
                retval = ValidateAndPushEvent.SelectionChanged;
            return retval;
        }
        #endregion Event Handlers
    }
}
