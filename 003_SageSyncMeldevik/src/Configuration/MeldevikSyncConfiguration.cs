using System.Configuration;

namespace Sage.Sync.Meldevik.Configuration
{
    /// <summary>The <see cref="MeldevikSyncConfiguration"/> class is used on the client side to contain binding configuration settings.</summary>
    public class MeldevikSyncConfiguration : ConfigurationSection
    {
        #region "Properties"

        /// <summary>Gets or sets the client close timeout</summary>
        [ConfigurationProperty("CloseTimeout", IsRequired = false, DefaultValue = "60")]
        public int CloseTimeout
        {
            // The string default is converted to int by the configuration system, so the attribute
            // value must stay a valid integer literal.
            get { return (int)this["CloseTimeout"]; }
            set { this["CloseTimeout"] = value; }
        }

        /// <summary>Gets or sets the client open timeout</summary>
        [ConfigurationProperty("OpenTimeout", IsRequired = false, DefaultValue = "60")]
        public int OpenTimeout
        {
            get { return (int)this["OpenTimeout"]; }
            set { this["OpenTimeout"] = value; }
        }

        /// <summary>Gets or sets the client receive timeout</summary>
        [ConfigurationProperty("ReceiveTimeout", IsRequired = false, DefaultValue = "600")]
        public int ReceiveTimeout
        {
            get { return (int)this["ReceiveTimeout"]; }
            set { this["ReceiveTimeout"] = value; }
        }

        /// <summary>Gets or sets the client send timeout</summary>
        [ConfigurationProperty("SendTimeout", IsRequired = false, DefaultValue = "600")]
        public int SendTimeout
        {
            get { return (int)this["SendTimeout"]; }
            set { this["SendTimeout"] = value; }
        }

        /// <summary>Gets or sets the client maximum buffer size</summary>
        [ConfigurationProperty("MaxBufferSize", IsRequired = false, DefaultValue = "524288")]
        public int MaxBufferSize
        {
            // 524288 bytes is 512 KB; this default matches MaxBufferPoolSize.
            get { return (int)this["MaxBufferSize"]; }
            set { this["MaxBufferSize"] = value; }
        }

        /// <summary>Gets or sets the client maximum buffer pool size</summary>
        [ConfigurationProperty("MaxBufferPoolSize", IsRequired = false, DefaultValue = "524288")]
        public int MaxBufferPoolSize
        {
            get { return (int)this["MaxBufferPoolSize"]; }
            set { this["MaxBufferPoolSize"] = value; }
        }

        /// <summary>Gets or sets the client maximum received message size</summary>
        [ConfigurationProperty("MaxReceivedMessageSize", IsRequired = false, DefaultValue = "2147483647")]
        public int MaxReceivedMessageSize
        {
            // 2147483647 is Int32.MaxValue, so no received-message size limit applies short of the
            // type's range.
            get { return (int)this["MaxReceivedMessageSize"]; }
            set { this["MaxReceivedMessageSize"] = value; }
        }

        /// <summary>Gets or sets the client reader quotas</summary>
        [ConfigurationProperty("ReaderQuota")]
        public ReaderQuotaElement ReaderQuota
        {
            // A nested element with no attributes still yields an element carrying the defaults
            // below.
            get { return (ReaderQuotaElement)this["ReaderQuota"]; }
            set { this["ReaderQuota"] = value; }
        }
        #endregion
    }

    /// <summary>Used to configure reader quotas.</summary>
    public class ReaderQuotaElement : ConfigurationElement
    {
        #region "Properties"
        /// <summary>Gets or sets the client maximum nested node depth</summary>
        [ConfigurationProperty("MaxDepth", IsRequired = false, DefaultValue = "32")]
        public int MaxDepth
        {
            // Default nesting depth is 32 levels unless configured.
            get { return (int)this["MaxDepth"]; }
            set { this["MaxDepth"] = value; }
        }

        /// <summary>Gets or sets the client maximum string content length</summary>
        [ConfigurationProperty("MaxStringContentLength", IsRequired = false, DefaultValue = "2147483647")]
        public int MaxStringContentLength
        {
            // Int32.MaxValue by default, so string content length is effectively unbounded.
            get { return (int)this["MaxStringContentLength"]; }
            set { this["MaxStringContentLength"] = value; }
        }

        /// <summary>Gets or sets the client maximum array length</summary>
        [ConfigurationProperty("MaxArrayLength", IsRequired = false, DefaultValue = "16384")]
        public int MaxArrayLength
        {
            // 16384 elements by default; larger arrays need this raised in configuration.
            get { return (int)this["MaxArrayLength"]; }
            set { this["MaxArrayLength"] = value; }
        }

        /// <summary>Gets or sets the client maximum bytes per read</summary>
        [ConfigurationProperty("MaxBytesPerRead", IsRequired = false, DefaultValue = "4096")]
        public int MaxBytesPerRead
        {
            get { return (int)this["MaxBytesPerRead"]; }
            set { this["MaxBytesPerRead"] = value; }
        }

        /// <summary>Gets or sets the client maximum name table character count</summary>
        [ConfigurationProperty("MaxNameTableCharCount", IsRequired = false, DefaultValue = "16384")]
        public int MaxNameTableCharCount
        {
            get { return (int)this["MaxNameTableCharCount"]; }
            set { this["MaxNameTableCharCount"] = value; }
        }
        #endregion
    }
}
