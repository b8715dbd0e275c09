// Stands in for the part of WPF's property system (WindowsBase: System.Windows.DependencyObject,
// DependencyProperty, PropertyMetadata, PropertyChangedCallback, DependencyPropertyChangedEventArgs)
// that VelriNix's entities are built on. Mono's WindowsBase stores values but never calls the
// change callbacks and throws NotImplementedException from DependencyObject.Equals/GetHashCode, so
// the entities cannot run on it. Only the members VelriNix calls are here, with WPF's behaviour:
// registered defaults, a callback only when the value really changes, reference equality.
using System;
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) { PropertyChangedCallback = propertyChangedCallback; }

        public object DefaultValue { get; }

        public PropertyChangedCallback PropertyChangedCallback { get; }
    }

    public struct DependencyPropertyChangedEventArgs
    {
        public DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public DependencyProperty Property { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public sealed class DependencyProperty
    {
        private static readonly HashSet<string> registered = new HashSet<string>();

        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            Name = name;
            PropertyType = propertyType;
            OwnerType = ownerType;
            var defaultValue = metadata?.DefaultValue;
            if (defaultValue == null && propertyType.IsValueType)
                defaultValue = Activator.CreateInstance(propertyType);
            DefaultValue = defaultValue;
            Callback = metadata?.PropertyChangedCallback;
        }

        public string Name { get; }
        public Type PropertyType { get; }
        public Type OwnerType { get; }
        internal object DefaultValue { get; }
        internal PropertyChangedCallback Callback { get; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return Register(name, propertyType, ownerType, null);
        }

        /// <summary>As in WPF, one name may be registered only once per owner type.</summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            lock (registered)
            {
                if (!registered.Add(ownerType.FullName + "." + name))
                    throw new ArgumentException($"'{name}' property was already registered by '{ownerType.Name}'.");
            }
            return new DependencyProperty(name, propertyType, ownerType, typeMetadata);
        }

        public override string ToString() => Name;
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            return values.TryGetValue(dp, out var value) ? value : dp.DefaultValue;
        }

        /// <summary>
        /// The value must suit the property's type; the property's callback runs after the store,
        /// and only when the new value differs from the old one.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            if (value == null ? dp.PropertyType.IsValueType && Nullable.GetUnderlyingType(dp.PropertyType) == null : !dp.PropertyType.IsInstanceOfType(value))
                throw new ArgumentException($"'{value}' is not a valid value for property '{dp.Name}'.");

            var oldValue = GetValue(dp);
            values[dp] = value;
            if (!Equals(oldValue, value))
                dp.Callback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, oldValue, value));
        }

        public sealed override bool Equals(object obj) => base.Equals(obj);

        public sealed override int GetHashCode() => base.GetHashCode();
    }
}
