/*
 * Represents one validation error as a WPF dependency object, keeping every field in a registered
 * dependency property so bindings see changes made through GetValue and SetValue. The constructor
 * fills all nine properties at once. Sorting and equality look only at EntityId, PropertyName and
 * Description, so errors that differ just in step, level, visual id, hover text or code count as
 * the same error. ToString pairs the quoted description with its step number.
 */
using System;
using System.Windows;

namespace VelriNix
{
    /// <summary>
    /// This class represents an entity validation error.
    /// </summary>
    public class EntityValidationError : DependencyObject, IComparable<EntityValidationError>, IEquatable<EntityValidationError>
    {
        /// <summary>
        /// Registered with no metadata, so until set, StepIndex reads 0 and each string property,
        /// such as EntityId, reads null. Each property name may be registered only once per owner
        /// type, which the static readonly fields ensure.
        /// </summary>
        public static readonly DependencyProperty StepIndexProperty = DependencyProperty.Register("StepIndex", typeof(int), typeof(EntityValidationError));
        public static readonly DependencyProperty EntityIdProperty = DependencyProperty.Register("EntityId", typeof(string), typeof(EntityValidationError));
        public int StepIndex
        {
            get { return (int)GetValue(StepIndexProperty); }
            set { SetValue(StepIndexProperty, value); }
        }

        public string EntityId
        {
            get { return (string)GetValue(EntityIdProperty); }
            set { SetValue(EntityIdProperty, value); }
        }

        public static readonly DependencyProperty VisualIdProperty = DependencyProperty.Register("VisualId", typeof(string), typeof(EntityValidationError));
        /// <summary>
        /// Whenever an input field that's bound to an entity property is loaded, it will
        /// attach itself to the error. This `visual id` property is used, along with the
        /// entity id, to map the error to the visual element.
        /// </summary>
        public string VisualId
        {
            get { return (string)GetValue(VisualIdProperty); }
            set { SetValue(VisualIdProperty, value); }
        }

        public static readonly DependencyProperty EntityNameProperty = DependencyProperty.Register("EntityName", typeof(string), typeof(EntityValidationError));
        public string EntityName
        {
            get { return (string)GetValue(EntityNameProperty); }
            set { SetValue(EntityNameProperty, value); }
        }

        /// <summary>
        /// Also registered without metadata, so Level reads Error, the enum's zero member, until
        /// the constructor assigns it.
        /// </summary>
        public static readonly DependencyProperty LevelProperty = DependencyProperty.Register("Level", typeof(ValidationLevels), typeof(EntityValidationError));


        public enum ValidationLevels
        {
            Error,
            /// <summary>
            /// Reserved for future use.
            /// </summary>
            Warning
        }

        public ValidationLevels Level
        {
            get { return (ValidationLevels)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }

        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register("PropertyName", typeof(string), typeof(EntityValidationError));

        /// <summary>
        /// Name of the property that generated that error.
        /// </summary>
        public string PropertyName
        {
            get { return (string)GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(EntityValidationError));

        /// <summary>
        /// Description of the error to display in a field error tooltip or a list of errors.
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public static readonly DependencyProperty HoverTextProperty = DependencyProperty.Register("HoverText", typeof(string), typeof(EntityValidationError));

        public string HoverText
        {
            get { return (string)GetValue(HoverTextProperty); }
            set { SetValue(HoverTextProperty, value); }
        }
        public static readonly DependencyProperty ErrorCodeProperty = DependencyProperty.Register("ErrorCode", typeof(string), typeof(EntityValidationError));

        public string ErrorCode
        {
            get { return (string)GetValue(ErrorCodeProperty); }
            set { SetValue(ErrorCodeProperty, value); }
        }

        /// <summary>
        /// DependencyObject ties the instance to the creating thread's dispatcher, so it must be
        /// built and later changed on that thread, since SetValue checks access.
        /// </summary>
        public EntityValidationError(string entityId, string visualId, string entityName, ValidationLevels level, string propertyName, string description, int stepIndex, string hoverText, string errorCode)
        {
            EntityId = entityId;
            VisualId = visualId;
            EntityName = entityName;
            Level = level;
            PropertyName = propertyName;
            Description = description;
            StepIndex = stepIndex;
            HoverText = hoverText;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Compares EntityId first, then PropertyName, then Description, each with
        /// culture-sensitive string ordering. Example: ids "A1" and "B2" decide the order alone;
        /// with equal ids and equal property names, Description decides. This instance's field at
        /// the deciding step must be non-null, while a null on the other side sorts first; other
        /// itself must not be null.
        /// </summary>
        public int CompareTo(EntityValidationError other)
        {
            if (EntityId == other.EntityId)
            {
                if (PropertyName == other.PropertyName)
                {
                    return Description.CompareTo(other.Description);
                }
                else
                {
                    return PropertyName.CompareTo(other.PropertyName);
                }
            }
            else
            {
                return EntityId.CompareTo(other.EntityId);
            }
        }
        /// <summary>
        /// Checks the same three keys as CompareTo with ordinal string equality; step, level and
        /// the display texts play no part, and other must not be null.
        /// </summary>
        public bool Equals(EntityValidationError other)
        {
            return EntityId == other.EntityId &&
                    PropertyName == other.PropertyName &&
                    Description == other.Description;
        }

        /// <summary>
        /// Example: Description "Required" and StepIndex 2 give "\"Required\", step 2".
        /// </summary>
        public override string ToString()
        {
            return $"\"{Description}\", step {StepIndex}";
        }


    }
}
