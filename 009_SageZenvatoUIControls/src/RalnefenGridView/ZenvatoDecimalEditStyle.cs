namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// Decimal EditStyle with Zenvato number formatting and decimal position handling.
    /// </summary>
    public class ZenvatoDecimalEditStyle : SageDecimalEditStyle
    {
        /// <summary>
        /// Zenvato Default numeric field type.
        /// </summary>
        public const ZenvatoNumericFieldType DefaultZenvatoNumericFieldType = ZenvatoNumericFieldType.Standard;

        /// <summary>
        /// Zenvato NumericField Type.
        /// </summary>
        private ZenvatoNumericFieldType m_zenvatoNumericFieldType = ZenvatoNumericFieldType.SystemDefault;

        /// <summary>
        /// Default constructor.  Defaults to Standard.
        /// </summary>
        public ZenvatoDecimalEditStyle() : base()
        {
            // The field starts at SystemDefault, so assigning Standard here differs and applies
            // the Standard format providers.
            this.ZenvatoNumericFieldType = ZenvatoNumericFieldType.Standard;
        }

        /// <summary>
        /// Gets or Sets the type of Zenvato Numeric fields and provides nuance with the auto decimal settings.
        /// </summary>
        public ZenvatoNumericFieldType ZenvatoNumericFieldType
        {
            get
            {
                return this.m_zenvatoNumericFieldType;
            }

            set
            {
                // Settings are refreshed on every set, even an unchanged value, so
                // AutoDecimalPosition below reflects current number options.
                ZenvatoFormatProvider pfp = ZenvatoFormatProvider.Instance;

                pfp.RefreshSettings();
                // Providers are replaced only when the type changes; repeating the same value
                // keeps the existing providers.
                if (this.m_zenvatoNumericFieldType != value)
                {
                    this.m_zenvatoNumericFieldType = value;
                    if (value == ZenvatoNumericFieldType.SystemDefault)
                    {
                        // Null providers leave formatting to the base style's own defaults.
                        this.DisplayFormatProvider = null;
                        this.EditFormatProvider = null;
                    }
                    else
                    {
                        this.DisplayFormatProvider = pfp.GetDecimalFormatInfo(value);
                        this.EditFormatProvider = pfp.GetDecimalFormatInfo(value);
                    }
                }

                // AutoDecimalPosition should become ignored in the TextBox editing acceptance process.
                if (value == ZenvatoNumericFieldType.SystemDefault)
                {
                    // SystemDefault never applies auto decimals, so typed digits are taken as
                    // entered.
                    this.AutoDecimalPosition = 0;
                }
                else
                {
                    // With auto decimal on and a type showing 2 decimals, typing 1234 is accepted
                    // as 12.34; with it off, the position is 0.
                    this.AutoDecimalPosition = (uint)
                                               (pfp.AutoDecimal ? pfp.GetDecimalFormatInfo(value).NumberDecimalDigits : 0);
                }
            }
        }
    }
}
