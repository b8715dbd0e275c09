/*
 * Serves as the base for data objects that are WPF dependency objects, tracking per-property
 * edits, per-entity validation errors and a set of named states. When change tracking is on at
 * construction, each property returned by TypeSupport.GetProperties, minus a fixed exclusion list,
 * gets an EntityProperty holding its original and current value. Dependency properties created
 * through RegisterProperty route every change into those records and recompute AcdStatus.
 * LockOriginalValues takes a new baseline from the live values, name-based Get and Set reach
 * properties by reflection with value coercion, and equality rests on EntityId compared without
 * regard to case.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace VelriNix
{
    public abstract class Entity : DependencyObject, INotifyPropertyChanged, IEquatable<Entity>
    {
        /// <summary>
        /// Records the original and current value of one property; IsChanged is derived on each
        /// read from the two values and IsCorrectable, never stored.
        /// </summary>
        public class EntityProperty : INotifyPropertyChanged
        {
            private object _originalValue;
            private object _currentValue;

            public string PropertyName { get; set; }

            /// <summary>
            /// When false, GetIsChanged reports no change whatever the values are, so the property
            /// never counts toward IsChanged or the Corrected status.
            /// </summary>
            public bool IsCorrectable { get; set; }

            public object OriginalValue
            {
                get { return _originalValue; }
                // Both notifications are raised before the field is assigned, so a handler that
                // reads OriginalValue or IsChanged during the event still sees the previous state;
                // the first event is named "OriginalValue" through CallerMemberName.
                set
                {
                    FirePropertyChanged(_originalValue, value);
                    FirePropertyChanged(IsChanged, GetIsChanged(value, _currentValue, IsCorrectable), "IsChanged");

                    _originalValue = value;
                }
            }

            public object CurrentValue
            {
                get { return _currentValue; }
                // Same order as the OriginalValue setter: the "CurrentValue" and "IsChanged"
                // events carry old and new values computed before _currentValue is replaced.
                set
                {
                    FirePropertyChanged(_currentValue, value);
                    FirePropertyChanged(IsChanged, GetIsChanged(_originalValue, value, IsCorrectable), "IsChanged");

                    _currentValue = value;
                }
            }

            public bool IsChanged
            {
                get
                {
                    return GetIsChanged(OriginalValue, CurrentValue, IsCorrectable);
                }
            }

            public bool GetHasChanged()
            {
                return GetIsChanged(CurrentValue, OriginalValue, IsCorrectable);
            }

            /// <summary>
            /// Rules: both null gives false; exactly one null gives isCorrectable; otherwise
            /// isCorrectable and not Equals. Equals compares boxed values by type, so original 5
            /// (int) against current 5L (long) counts as changed, and a non-correctable property is
            /// never changed.
            /// </summary>
            public static bool GetIsChanged(object originalValue, object currentValue, bool isCorrectable)
            {
                if (originalValue == null)
                {
                    if (currentValue == null)
                    {
                        return false;
                    }

                    return isCorrectable;
                }

                if (currentValue == null)
                {
                    return isCorrectable;
                }

                return isCorrectable && !originalValue.Equals(currentValue);
            }

            public override string ToString()
            {
                // Yields for example "*Salary=100" when changed, or "Salary=null" when unchanged
                // with no current value.
                return $"{(IsChanged ? "*" : "")}{PropertyName}={(CurrentValue == null ? "null" : CurrentValue.ToString())}";
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public void FirePropertyChanged(object oldValue, object newValue, [CallerMemberName] string propertyName = null)
            {
                var ea = new AfterPropertyChangedEventArgs(propertyName, oldValue, newValue);

                PropertyChanged?.Invoke(this, ea);
            }
        }

        /// <summary>
        /// A new GUID string gives each instance a distinct EntityId, which drives equality and
        /// error deduplication. Both static switches are read only here, so IsInteractive and
        /// IsChangeTrackingEnabled must be set before construction to take effect; with tracking
        /// off, Properties stays null.
        /// </summary>
        public Entity()
        {
            EntityId = Guid.NewGuid().ToString();

            PropertyValidationErrors = new ObservableCollection<EntityValidationError>();
            States = new Dictionary<string, bool>();

            if (IsInteractive)
            {
                UiStateManager.Instance.SubscribeToEvents(this);
                EntityDefManager.Instance.SubscribeToEvents(this);
                ListManager.Instance.SubscribeToEvents(this);
            }

            if (IsChangeTrackingEnabled)
            {
                resetPropertyList();
            }
        }

        /// <summary>
        /// Name matching ignores case. Single throws InvalidOperationException for zero or several
        /// matches, and both cases are reported as a missing property; other exceptions are
        /// rethrown as they are. With throwOnError false, every failure yields null.
        /// </summary>
        public EntityProperty GetProperty(string propertyName, bool throwOnError = true)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                if (throwOnError)
                {
                    throw new ArgumentNullException("propertyName");
                }

                return null;
            }

            try
            {
                // Throws NullReferenceException when change tracking was off at construction,
                // since Properties is then null; with throwOnError false this also returns null.
                return Properties.Single(p => p.PropertyName.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase));
            }
            catch (Exception ex)
            {
                if (throwOnError)
                {
                    if (ex is InvalidOperationException)
                    {
                        throw new Exception($"The property {propertyName} does not exist.", ex);
                    }

                    throw;
                }

                return null;
            }
        }

        private void resetPropertyList()
        {
            var properties = TypeSupport.GetProperties(GetType());

            AcdStatus = AcdStatus.None;
            // Each record's OriginalValue is the value read at construction and CurrentValue
            // starts null, so a correctable property with a non-null initial value reads as
            // changed until LockOriginalValues sets both. The named properties are entity
            // bookkeeping and are excluded from tracking.
            Properties = new ObservableCollection<EntityProperty>(properties.Where(p => !new List<string>() { "DependencyObjectType", "IsSealed", "Dispatcher", "PropertyValidationErrors", "CoveredIndividuals", "AleMembers", "Employees", "States", "Properties", "HaveCoveredIndividualsChanged", "AcdStatus", "IsChangeNotificationDisabled", "StateText", "IsChanged", "EmployeeRegistry", "OriginalValueLockOverride" }.Contains(p.Name)).Select(p => new EntityProperty { PropertyName = p.Name, OriginalValue = p.GetValue(this), IsCorrectable = GetIsCorrectable(p.Name) }));
        }

        /// <summary>
        /// Reads a public static IgnoredProperties list from the runtime type by reflection;
        /// without such a property every name is correctable, otherwise names in the list are not.
        /// </summary>
        public bool GetIsCorrectable(string propertyName)
        {
            var type = GetType();
            var propertyInfo = type.GetProperty("IgnoredProperties", BindingFlags.Public | BindingFlags.Static);

            if (propertyInfo == null)
            {
                return true;
            }

            var value = (List<string>)propertyInfo.GetValue(null);

            return !value.Contains(propertyName);
        }

        /// <summary>
        /// An error text starting with "@" is handed to DataValidation.ExtractValues, which may
        /// rewrite error, stepIndex and validValue through ref; unformattedError keeps the text as
        /// passed in. An entry is added only when none with this EntityId and description exists,
        /// and SingleOrDefault throws if two already match.
        /// </summary>
        public void AddSummaryError(string property, string error, int stepIndex = 0)
        {
            string validValue = "";
            string unformattedError = error;

            if (error.StartsWith("@"))
            {
                DataValidation.ExtractValues(ref error, ref stepIndex, ref validValue);
            }

            if (AggregatedSummaryValidationErrors.Instance.Where(e => e.EntityId == EntityId && e.Description == error).SingleOrDefault() == null)
            {
                AggregatedSummaryValidationErrors.Instance.Add(new EntityValidationError(EntityId, VisualId, EntityName, EntityValidationError.ValidationLevels.Error, property, error, stepIndex, validValue, unformattedError));
            }
        }

        /// <summary>
        /// Same extraction and deduplication as AddSummaryError, but stored on this entity's
        /// PropertyValidationErrors and also keyed on the property name, so one message may appear
        /// once per property.
        /// </summary>
        public void AddPropertyError(string property, string error, int stepIndex = 0)
        {
            string validValue = "";
            string unformattedError = error;

            if (error.StartsWith("@"))
            {
                DataValidation.ExtractValues(ref error, ref stepIndex, ref validValue);
            }

            if(PropertyValidationErrors
                .Where(e => e.EntityId == EntityId && e.Description == error && e.PropertyName == property)
                .SingleOrDefault()  == null)
            { 
                PropertyValidationErrors.Add(new EntityValidationError(EntityId, VisualId, EntityName, EntityValidationError.ValidationLevels.Error, property, error, stepIndex, validValue, unformattedError));
            }
        }

        /// <summary>
        /// Removes matching entries for every entity, not only this one; ToList takes a snapshot so
        /// the shared collection is not modified while it is being enumerated.
        /// </summary>
        public void RemoveSummaryError(string error)
        {
            foreach (var errorItem in AggregatedSummaryValidationErrors.Instance.Where(e => e.Description == error).ToList())
            {
                AggregatedSummaryValidationErrors.Instance.Remove(errorItem);
            }
        }

        public bool IsChangeNotificationDisabled { get; set; }
        public ObservableCollection<EntityValidationError> PropertyValidationErrors { get; set; }
        public ObservableCollection<EntityProperty> Properties { get; set; }
        /// <summary>
        /// Registered without a change callback, so setting AcdStatus bypasses onPropertyChanged
        /// and change tracking.
        /// </summary>
        public static readonly DependencyProperty AcdStatusProperty = DependencyProperty.Register("AcdStatus", typeof(AcdStatus), typeof(Entity));
        public AcdStatus AcdStatus
        {
            get
            {
                return (AcdStatus)GetValue(AcdStatusProperty);
            }
            set
            {
                SetValue(AcdStatusProperty, value);
            }
        }
        public bool HasBeenSavedOnce { get; set; }
        public string EntityId { get; set; }
        public string EntityId2 { get; set; }
        /// <summary>
        /// Joins the state names with commas in dictionary enumeration order, e.g. "Locked,Dirty";
        /// with no states it is an empty string.
        /// </summary>
        public string StateText
        {
            get
            {
                bool first = false;
                string text = "";

                foreach (var kv in States)
                {
                    if (first)
                    {
                        text += ",";
                    }

                    first = true;

                    text += kv.Key;
                }

                return text;
            }
        }

        public static bool IsInteractive { get; set; } = false;

        public bool Has(string valueName)
        {
            var type = GetType();
            var propertyInfo = TypeSupport.GetPropertyInfo(type, valueName);

            return propertyInfo != null;
        }
        public object Get(string valueName)
        {
            var type = GetType();
            var propertyInfo = TypeSupport.GetPropertyInfo(type, valueName);

            if (propertyInfo == null)
            {
                throw new Exception($"Could not find property \"{valueName}\" for type {type.FullName}.");
            }

            return propertyInfo.GetValue(this);
        }

        /// <summary>
        /// Tries a direct cast first; unboxing an int property as long throws InvalidCastException,
        /// so that case falls through to ValueCoercion.Coerce. If coercion also fails, the
        /// exception is rethrown or default(T) is returned according to throwOnNullReference.
        /// </summary>
        public T Get<T>(string valueName, bool throwOnNullReference = true)
        {
            var type = GetType();
            var propertyInfo = TypeSupport.GetPropertyInfo(type, valueName);

            // Unlike Get, an unknown name is not checked, so propertyInfo is null here and a
            // NullReferenceException escapes.
            var value = propertyInfo.GetValue(this);

            try
            {
                return (T)value;
            }
            catch (Exception)
            {
                try
                {
                    return (T)ValueCoercion.Coerce(value, typeof(T));
                }
                catch (Exception)
                {
                    if (throwOnNullReference)
                    {
                        throw;
                    }

                    return default(T);
                }
            }
        }

        /// <summary>
        /// Missing or read-only properties are ignored without error.
        /// </summary>
        public void Set(string valueName, object value)
        {
            var type = GetType();
            var propertyInfo = TypeSupport.GetPropertyInfo(type, valueName);

            if (propertyInfo == null || propertyInfo.SetMethod == null)
            {
                return;
            }

            if (IsChangeTrackingEnabled)
            {
                var oldValue = propertyInfo.GetValue(this);

                bool isCorrectable = true;
                var ignoredPropertiesInfo = type.GetProperty("IgnoredProperties", BindingFlags.Public | BindingFlags.Static);
                var allowSetForIgnoredPropertiesInfo = type.GetProperty("AllowSetForIgnoredProperties", BindingFlags.Public | BindingFlags.Static);

                if (ignoredPropertiesInfo != null && allowSetForIgnoredPropertiesInfo != null)
                {
                    // A listed property is normally non-correctable, which makes GetIsChanged
                    // return false below and skips the write; listing it in
                    // AllowSetForIgnoredProperties too makes it settable again.
                    isCorrectable = !((List<string>)ignoredPropertiesInfo.GetValue(null)).Contains(valueName) || ((List<string>)allowSetForIgnoredPropertiesInfo.GetValue(null)).Contains(valueName);
                }
                else if (ignoredPropertiesInfo != null)
                {
                    isCorrectable = !((List<string>)ignoredPropertiesInfo.GetValue(null)).Contains(valueName);
                }

                // Compares the incoming value before coercion, so old int 5 against incoming
                // string "5" counts as a change and is written, while an equal value of the same
                // type returns without writing.
                if (!EntityProperty.GetIsChanged(oldValue, value, isCorrectable))
                {
                    return;
                }
            }

            var versionOverridePropertiesInfo = type.GetProperty("VersionOverrideProperties", BindingFlags.Public | BindingFlags.Static);

            if(versionOverridePropertiesInfo != null)
            {   
                var dict = (Dictionary<string, object>)versionOverridePropertiesInfo.GetValue(null);

                if (dict != null && dict.ContainsKey(valueName))
                {
                    // The override applies only when the stored value's runtime type equals the
                    // property type exactly; otherwise the caller's value is written as usual.
                    if(dict[valueName].GetType() == propertyInfo.PropertyType)
                    {
                        Logger.Log($"Overriding value of property {valueName} due to version override. Overridden value: \"{value}\"; New value: \"{dict[valueName].ToString()}\"");

                        propertyInfo.SetValue(this, ValueCoercion.Coerce(dict[valueName], propertyInfo.PropertyType));

                        return;
                    }
                }
            }

            propertyInfo.SetValue(this, ValueCoercion.Coerce(value, propertyInfo.PropertyType));
        }

        public Dictionary<string, object> OriginalValueLockOverride { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Takes the current values as the new baseline, then recomputes AcdStatus; company is used
        /// only for the employee corrections check.
        /// </summary>
        public void LockOriginalValues(Prototypes.Company company)
        {
            if (IsChangeTrackingEnabled)
            {
                foreach (var property in Properties)
                {
                    if (OriginalValueLockOverride.ContainsKey(property.PropertyName))
                    {
                        // Only the original value is replaced here and CurrentValue is left as is,
                        // so an overridden property can keep reporting IsChanged after locking.
                        property.OriginalValue = OriginalValueLockOverride[property.PropertyName];
                    }
                    else
                    {
                        property.OriginalValue = Get(property.PropertyName);
                        property.CurrentValue = property.OriginalValue;
                    }
                }

                // Added and Deleted statuses are kept as they are; only entities in other states
                // move between Corrected and None.
                if (AcdStatus == AcdStatus.Added || AcdStatus == AcdStatus.Deleted)
                {
                    return;
                }

                var thisEmployee = this as Prototypes.Employee;

                // Besides per-property changes, a Company or Employee becomes Corrected while the
                // global IsCompanySetupChanged flag is set, and an Employee also when
                // GetCompanyHasAllEmployeeCorrections holds for the company.
                if (Properties.Any(p => p.IsChanged) || (((this is Prototypes.Company) || (this is Prototypes.Employee)) && IsCompanySetupChanged) || (thisEmployee != null && thisEmployee.GetCompanyHasAllEmployeeCorrections(company)))
                {
                    AcdStatus = AcdStatus.Corrected;
                }
                else
                {
                    AcdStatus = AcdStatus.None;
                }
            }
        }

        public bool IsChanged 
        { 
            get
            {
                if (!IsChangeTrackingEnabled)
                {
                    return false;
                }

                if (Properties != null)
                {
                    return Properties.Where(p => p.IsChanged).Any();
                }

                return false;
            }
        }
        /// <summary>
        /// Static, so the switch applies to all entities and is read both at construction and in
        /// each Set and dependency-property callback.
        /// </summary>
        public static bool IsChangeTrackingEnabled { get; set; } = false;
        /// <summary>
        /// Static flag shared by all entities; while true every tracked entity that is not Added or
        /// Deleted becomes Corrected on its next tracked property change.
        /// </summary>
        public static bool IsCompanySetupChanged { get; set; } = false;
        public Dictionary<string, bool> States { get; private set; }

        public void AddState(string stateName)
        {
            alterStates(() =>
            {
                States[stateName] = true;
            });
        }

        /// <summary>
        /// Compares StateText before and after the action and notifies only when it differs, so
        /// adding an existing state or removing an absent one raises nothing. The event is raised
        /// directly, so IsChangeNotificationDisabled does not suppress it.
        /// </summary>
        private void alterStates(Action action)
        {
            var oldStateText = StateText;

            action();

            var newStateText = StateText;

            if (oldStateText == newStateText)
            {
                return;
            }

            var ea = new AfterPropertyChangedEventArgs("StateText", oldStateText, newStateText);

            PropertyChanged?.Invoke(this, ea);
        }

        public void RemoveState(string stateName)
        {
            alterStates(() =>
            {
                if (States.ContainsKey(stateName))
                {
                    States.Remove(stateName);
                }
            });
        }

        public void ResetStates()
        {
            alterStates(() =>
            {
                States.Clear();
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing while IsChangeNotificationDisabled is set; onPropertyChanged calls this for
        /// every registered dependency property change.
        /// </summary>
        public void FirePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if(IsChangeNotificationDisabled)
            {
                return;
            }

            var ea = new AfterPropertyChangedEventArgs(propertyName, oldValue, newValue);

            PropertyChanged?.Invoke(this, ea);
        }

        public event PropertyChangedEventHandler ForcePropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with a null old value and then ForcePropertyChanged, both skipped
        /// while notifications are disabled.
        /// </summary>
        public void FireForcePropertyChanged(string propertyName, object newValue)
        {
            if (IsChangeNotificationDisabled)
            {
                return;
            }

            var ea = new AfterPropertyChangedEventArgs(propertyName, null, newValue);
            var ea2 = new ForcePropertyChangedEventArgs(propertyName, newValue);

            PropertyChanged?.Invoke(this, ea);
            ForcePropertyChanged?.Invoke(this, ea2);
        }

        /// <summary>
        /// Detaches every PropertyChanged handler; ForcePropertyChanged subscribers stay attached.
        /// </summary>
        public void ClearEvents()
        {
            if(PropertyChanged != null)
            {
                foreach (var invocation in PropertyChanged.GetInvocationList())
                {
                    PropertyChanged -= (PropertyChangedEventHandler)invocation;
                }
            }
        }

        public class AfterPropertyChangedEventArgs : PropertyChangedEventArgs
        {
            public AfterPropertyChangedEventArgs(string propertyName, object oldValue, object newValue) : base(propertyName)
            {
                OldValue = oldValue;
                NewValue = newValue;
            }

            public object OldValue { get; set; }

            public object NewValue { get; set; }
        }

        public class ForcePropertyChangedEventArgs : PropertyChangedEventArgs
        {
            public ForcePropertyChangedEventArgs(string propertyName, object newValue) : base(propertyName)
            {
                NewValue = newValue;
            }

            public object NewValue { get; set; }
        }

        /// <summary>
        /// Derived entities register their dependency properties through this so each value change
        /// reaches onPropertyChanged.
        /// </summary>
        public static DependencyProperty RegisterProperty(string propertyName, Type dataType, Type declaringType)
        {
            return DependencyProperty.Register(propertyName, dataType, declaringType, new PropertyMetadata(onPropertyChanged));
        }

        /// <summary>
        /// Updates tracking first, so AcdStatus and the EntityProperty are current before
        /// PropertyChanged handlers run.
        /// </summary>
        private static void onPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var entity = (Entity)d;

            if (IsChangeTrackingEnabled)
            {
                logPropertyChange(entity, e.Property.Name, e.OldValue, e.NewValue);
            }

            entity.FirePropertyChanged(e.Property.Name, e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Looks up the record by exact, case-sensitive name, unlike GetProperty; untracked
        /// properties and entities built with tracking off are skipped. The status rule matches
        /// LockOriginalValues except that the employee corrections check is not applied here.
        /// </summary>
        private static void logPropertyChange(Entity entity, string name, object oldValue, object newValue)
        {
            if (entity.Properties == null)
            {
                return;
            }

            var property = entity.Properties.Where(p => p.PropertyName == name).SingleOrDefault();

            if (property == null)
            {
                return;
            }

            property.CurrentValue = newValue;

            if(entity.AcdStatus == AcdStatus.Added || entity.AcdStatus == AcdStatus.Deleted)
            {
                return;
            }

            if(entity.Properties.Any(p => p.IsChanged) || IsCompanySetupChanged)
            { 
                entity.AcdStatus = AcdStatus.Corrected;
            }
            else
            {
                entity.AcdStatus = AcdStatus.None;
            }
        }

        public override string ToString()
        {
            return EntityName;
        }

        public virtual bool GetIsDisabledField()
        {
            return false;
        }

        public virtual bool GetIsDisabledField(string property)
        {
            return false;
        }

        /// <summary>
        /// Two entities are equal when their EntityId strings match ignoring case; a null EntityId
        /// on other makes the result false.
        /// </summary>
        public bool Equals(Entity other)
        {
            if (other is null)
            {
                return false;
            }

            return other.EntityId?.Equals(EntityId, StringComparison.InvariantCultureIgnoreCase) == true;
        }

        /// <summary>
        /// Two nulls compare equal; a null left with a non-null right gives false through the
        /// null-conditional call.
        /// </summary>
        public static bool operator ==(Entity left, Entity right)
        {
            if (Equals(null, left) && Equals(null, right))
            {
                return true;
            }

            return left?.Equals(right) == true;
        }

        /// <summary>
        /// Mirrors ==: two nulls give false, and any pair == would reject gives true.
        /// </summary>
        public static bool operator !=(Entity left, Entity right)
        {
            if (Equals(null, left) && Equals(null, right))
            {
                return false;
            }

            return left?.Equals(right) != true;
        }

        public abstract string VisualId { get; }
        public abstract string EntityName { get; }

        public abstract void Clone(Entity original);
        public abstract void ClearData();
    }
}
