using System.Windows.Forms;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// A pattern belongs to one field subclass and handles that field's messages before and after
    /// the window procedure runs.
    /// </summary>
    abstract class UsagePattern
    {
        /// <summary>
        /// This method is abstract and each pattern needs to look into the
        /// Message's WParam value and see if it belongs to this field.  If it does
        /// then do what you need to do "pre-execution."  Each pattern has the latitude
        /// to do "pre-execution" differently.
        /// </summary>
        /// <param name="m"></param>
        abstract internal void PreWndMessage(Message m);

        /// <summary>
        /// This method is abstract and each pattern can implement it as they see fit.
        /// </summary>
        /// <param name="m"></param>
        abstract internal void PostWndMessage(Message m);

        /// <summary>
        /// This method is abstract and each pattern can implement it as they see fit.  It is
        /// used by Advisor to pass the pattern back to the user for information about the
        /// field.  This method is called when the user is querying for information to determin which
        /// rules to run.
        /// </summary>
        public abstract object GetControlValue();

        /// <summary>
        /// This constructor is internal, since pattern instances need to be tied to the
        /// AdvisorWindowSubclass class
        /// </summary>
        internal UsagePattern() { }

        internal UsagePattern(NativeWindowSubclass windowSubclass)
        {
            WindowSubclass = windowSubclass;
        }

        /// <summary>
        /// The owner of this pattern.  (or basically the field for the pattern)
        /// </summary>
        internal NativeWindowSubclass WindowSubclass { get; set; }


        /// <summary>
        /// Virtual method that can be called to force a set focus and
        /// cause the pre-initialized behavior patterns to resolve.
        /// </summary>
        public virtual void OnSetFocus()
        {
            // We do this initialization in all the virtual methods, so 
            // that we can keep our lazy state.  If we don't use it we
            // won't implicitly cause it to be created.
            this.SetInitialState();
        }

        /// <summary>
        /// This virtual method can be called to force the initialize state of the
        /// pattern instance to be captured.  Most patterns will never use this method.
        /// </summary>
        public virtual void SetInitialState()
        {
        }

        /// <summary>
        /// This virtual method can be called to set the initial value or state of 
        /// a field to that of previously held state on a destroyed window.
        /// </summary>
        /// <param name="sourceUsage"></param>
        public virtual void SetInitialValueFrom(UsagePattern sourceUsage)
        {
        }

        /// <summary>
        /// This virtual method is used to return the initial value or state of a
        /// valid pattern.  If the pattern is not applicable this method will simply
        /// return null.
        /// </summary>
        public virtual object GetInitialValue()
        {
            return null;
        }
    }
}
