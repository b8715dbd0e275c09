using System;

namespace Sage.Data.Exchange.Model
{
    [Flags]
    public enum VerbTypeCapabilities
    {
        None = 0,
    }

    /// <summary>Where a verb is applied: the dataset (company) it changes.</summary>
    public class VerbDataContext : DataContext
    {
        public VerbDataContext(string dataset)
            : base(dataset)
        {
        }
    }

    /// <summary>A change (create, update, ...) an application adapter accepts for one kind of object.</summary>
    public abstract class VerbType
    {
        public IAppAdapter Adapter { get; set; }

        public string Name { get { return OnGetName(); } }
        /// <summary>The verb itself, e.g. "create".</summary>
        public string Verb { get { return OnGetVerb(); } }
        public string Description { get { return OnGetDescription(); } }
        public bool Hidden { get { return OnGetHidden(); } }
        public ObjectSchema Schema { get { return OnGetSchema(); } }
        public VerbTypeCapabilities Capabilities { get { return OnGetCapabilities(); } }

        /// <summary>Applies the verb to one object given as JSON.</summary>
        public void ApplyVerb(VerbDataContext context, string jsonObject)
        {
            OnApplyVerb(context, jsonObject);
        }

        protected abstract void OnApplyVerb(VerbDataContext context, string jsonObject);
        protected abstract VerbTypeCapabilities OnGetCapabilities();
        protected abstract string OnGetName();
        protected abstract ObjectSchema OnGetSchema();
        protected abstract string OnGetVerb();
        protected abstract string OnGetDescription();
        protected abstract bool OnGetHidden();
    }

    /// <summary>
    /// An application's side of the exchange (e.g. "Sage.Data.Exchange.SyveVik.AppAdapter"): the
    /// queries that read its data and the verbs that change it.
    /// </summary>
    public interface IAppAdapter
    {
        DataQuery[] GetQueries();
        VerbType[] GetVerbs();
    }
}
