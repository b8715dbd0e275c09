/*
 * Extender component that gives each ZenvatoLabel four designer properties: Enabled, Destination,
 * Source and OriginationSource. Each property is kept in its own per-label dictionary. Setters
 * remove a label's entry when given the default value, so the maps hold only non-default settings
 * and getters return the default for any label that is missing. Enabling a label attaches
 * LaunchMarketingUrl to its HotSpotClicked event. A click then builds a query string from that
 * label's values, product details, customer ID and serial number, has it encrypted by the interop
 * string type, URL-encodes the result and opens a web address with it.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.InterOp.Managed;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// <see cref="ZenvatoLabel"/>:  Provides source tracking functionality for marketing links.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    [ProvideProperty("Enabled", typeof(ZenvatoLabel))]
    [ProvideProperty("Destination", typeof(ZenvatoLabel))]
    [ProvideProperty("Source", typeof(ZenvatoLabel))]
    [ProvideProperty("OriginationSource", typeof(ZenvatoLabel))]
    public class MarketingLinkInfoProvider : Component, System.ComponentModel.IExtenderProvider
    {
        /// <summary>
        /// Each map holds one extended property per label; a label is absent when its value is the
        /// default.
        /// </summary>
        private Dictionary<ZenvatoLabel, bool> m_enabled;
        private Dictionary<ZenvatoLabel, int> m_destination;
        private Dictionary<ZenvatoLabel, string> m_source;
        private Dictionary<ZenvatoLabel, string> m_originationSource;
        private System.ComponentModel.IContainer components;

        public MarketingLinkInfoProvider()
        {
            this.InitializeComponent();

            m_enabled = new Dictionary<ZenvatoLabel, bool>();
            m_destination = new Dictionary<ZenvatoLabel, int>();
            m_source = new Dictionary<ZenvatoLabel, string>();
            m_originationSource = new Dictionary<ZenvatoLabel, string>();
        }

        public MarketingLinkInfoProvider(IContainer container)
        {
            // Adding itself to the container lets the container dispose this provider together
            // with the form.
            container.Add(this);

            this.InitializeComponent();

            m_enabled = new Dictionary<ZenvatoLabel, bool>();
            m_destination = new Dictionary<ZenvatoLabel, int>();
            m_source = new Dictionary<ZenvatoLabel, string>();
            m_originationSource = new Dictionary<ZenvatoLabel, string>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is always set here because both constructors call
                // InitializeComponent.
                this.components.Dispose();

                // Clearing the maps releases the references held to the labels.
                m_enabled.Clear();
                m_destination.Clear();
                m_source.Clear();
                m_originationSource.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the designer offer the four properties only on ZenvatoLabel instances.
        /// </summary>
        bool IExtenderProvider.CanExtend(object target)
        {
            if (target is ZenvatoLabel)
            {
                return true;
            }
            return false;
        }

        [DefaultValue(false)]
        public bool GetEnabled(ZenvatoLabel zenvatoLabel)
        {
            // A label reads as enabled only when it also has a non-zero destination; Enabled true
            // with destination 0 returns false.
            return m_destination.ContainsKey(zenvatoLabel) && m_enabled.ContainsKey(zenvatoLabel) && m_enabled[zenvatoLabel];
        }

        public void SetEnabled(ZenvatoLabel zenvatoLabel, bool value)
        {
            if (value == true)
            {
                m_enabled[zenvatoLabel] = value;

                // Clicks reach LaunchMarketingUrl only while this handler is attached;
                // SetEnabled(false) detaches it.
                zenvatoLabel.HotSpotClicked += this.LaunchMarketingUrl;
            }
            else
            {
                m_enabled.Remove(zenvatoLabel);

                zenvatoLabel.HotSpotClicked -= this.LaunchMarketingUrl;
            }
        }

        [DefaultValue(0)]
        public int GetDestination(ZenvatoLabel zenvatoLabel)
        {
            if (m_destination.ContainsKey(zenvatoLabel))
            {
                return m_destination[zenvatoLabel];
            }
            return 0;
        }

        public void SetDestination(ZenvatoLabel zenvatoLabel, int value)
        {
            // Zero is the default, so it removes the entry and GetDestination returns 0 again.
            if (value == 0)
            {
                m_destination.Remove(zenvatoLabel);
            }
            else
            {
                m_destination[zenvatoLabel] = value;
            }
        }

        [DefaultValue("")]
        public string GetSource(ZenvatoLabel zenvatoLabel)
        {
            if (m_source.ContainsKey(zenvatoLabel))
            {
                return m_source[zenvatoLabel];
            }
            return string.Empty;
        }

        public void SetSource(ZenvatoLabel zenvatoLabel, string value)
        {
            // Only the empty string counts as the default; a null value is stored as given and
            // returned by GetSource.
            if (value == string.Empty)
            {
                m_source.Remove(zenvatoLabel);
            }
            else
            {
                m_source[zenvatoLabel] = value;
            }
        }

        [DefaultValue("")]
        public string GetOriginationSource(ZenvatoLabel zenvatoLabel)
        {
            if (m_originationSource.ContainsKey(zenvatoLabel))
            {
                return m_originationSource[zenvatoLabel];
            }
            return string.Empty;
        }

        public void SetOriginationSource(ZenvatoLabel zenvatoLabel, string value)
        {
            if (value == string.Empty)
            {
                m_originationSource.Remove(zenvatoLabel);
            }
            else
            {
                m_originationSource[zenvatoLabel] = value;
            }
        }

        private void LaunchMarketingUrl(object sender, HotSpotMouseEventArgs e)
        {
            // GetCustomerIDSerialNumber is called before m_CustomerID and m_SerialNumber are read
            // into the query string below.
            InterOpEncyptionString p = new InterOpEncyptionString(InterOpEncyptionString.InterOpGetEPW(17, 17));
            p.GetCustomerIDSerialNumber();

            // A sender that is not a ZenvatoLabel yields destination 0 and empty source values.
            ZenvatoLabel label = sender as ZenvatoLabel;

            // Example with destination 5, source "abc" and no origination source: the string holds
            // dst=5, src=abc and an empty osrc= between the product and customer fields.
            string encryptString = string.Format("dst={0}&productID={1}&versionName={2}&src={3}&osrc={4}&custID={5}&SN={6}",
                label != null ? GetDestination(label) : 0, 
                FlavorManager.GetProductID(),
                FlavorManager.GetMarketingProductNumber(), 
                label != null ? GetSource(label) : string.Empty, 
                label != null ? GetOriginationSource(label) : string.Empty, 
                p.m_CustomerID,
                p.m_SerialNumber);

            p.InterOpSetWithDecrypted(encryptString);

            // Only when encryption reports success is m_Result URL-encoded and appended as the
            // parm value; otherwise nothing is launched.
            if (p.InterOpGetEncrypted())
            {
                p.URLEncode(p.m_Result);
                WebUtility.LaunchURL("https://www.marketing.example/prd.cfm?parm=" + p.m_Result);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
