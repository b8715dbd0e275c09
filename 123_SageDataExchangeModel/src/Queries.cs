using System;
using System.ComponentModel;
using System.Globalization;

namespace Sage.Data.Exchange.Model
{
    [Flags]
    public enum DataQueryCapabilities
    {
        None = 0,
        /// <summary>The query can give only what changed since a state it gave before.</summary>
        Delta = 1,
    }

    /// <summary>Where a query or verb runs: the dataset (company) it works on.</summary>
    public class DataContext
    {
        public DataContext(string dataset)
        {
            Dataset = dataset;
        }

        public string Dataset { get; private set; }
    }

    /// <summary>The delta key value a read ended at, kept as text with its type name.</summary>
    public class QueryDeltaState
    {
        public string TypeValue { get; set; }
        public string Value { get; set; }

        public object GetValue()
        {
            if (Value == null)
                return null;
            Type type = string.IsNullOrEmpty(TypeValue) ? typeof(string) : Type.GetType(TypeValue, true);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(Value);
        }
    }

    /// <summary>The rows a query gives, one Read at a time, values in schema property order.</summary>
    public interface IDataReader : IDisposable
    {
        ObjectSchema GetSchema();
        bool Read();
        object[] GetValues();
        /// <summary>The delta state after the rows read so far.</summary>
        QueryDeltaState GetState();
    }

    /// <summary>A list of objects an application adapter offers for export.</summary>
    public abstract class DataQuery
    {
        public IAppAdapter Adapter { get; set; }

        public string Name
        {
            get { return OnGetName(); }
        }

        /// <summary>Not offered to users by name.</summary>
        public bool Hidden
        {
            get { return OnGetHidden(); }
        }

        /// <summary>Runs only under a parent query, never on its own.</summary>
        public bool IsSubQueryOnly
        {
            get { return OnGetIsSubQueryOnly(); }
        }

        public DataQueryCapabilities Capabilities
        {
            get { return OnGetCapabilities(); }
        }

        public IDataReader Run(DataContext context, QueryDeltaState stateBefore)
        {
            return OnRun(context, stateBefore);
        }

        protected virtual DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.None;
        }

        protected abstract string OnGetName();

        protected virtual bool OnGetHidden()
        {
            return false;
        }

        protected virtual bool OnGetIsSubQueryOnly()
        {
            return false;
        }

        protected abstract IDataReader OnRun(DataContext context, QueryDeltaState stateBefore);
    }
}
