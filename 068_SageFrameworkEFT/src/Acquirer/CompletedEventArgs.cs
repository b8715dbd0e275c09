namespace Sage.Framework.EFT.Acquirer
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class DELETE_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal DELETE_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class INSERT_BULK_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal INSERT_BULK_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class INSERT_CREDIT_CARD_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal INSERT_CREDIT_CARD_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class INSERT_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal INSERT_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class INSERT_VIRTUAL_CHECK_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal INSERT_VIRTUAL_CHECK_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class SELECT_BULK_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal SELECT_BULK_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class SELECT_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal SELECT_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class UPDATE_CREDIT_CARD_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal UPDATE_CREDIT_CARD_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class UPDATE_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal UPDATE_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class UPDATE_VIRTUAL_CHECK_DATACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal UPDATE_VIRTUAL_CHECK_DATACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class VERIFY_SERVICECompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal VERIFY_SERVICECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    /// <summary>
    /// One result row of the vault's bulk insert and select operations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://www.sagepayments.net/web_services/wsVault/wsVault")]
    public partial class BULK_RESULT
    {
    }
}
