namespace Sage.Framework.EFT.Acquirer
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void DELETE_DATACompletedEventHandler(object sender, DELETE_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void INSERT_BULK_DATACompletedEventHandler(object sender, INSERT_BULK_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void INSERT_CREDIT_CARD_DATACompletedEventHandler(object sender, INSERT_CREDIT_CARD_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void INSERT_DATACompletedEventHandler(object sender, INSERT_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void INSERT_VIRTUAL_CHECK_DATACompletedEventHandler(object sender, INSERT_VIRTUAL_CHECK_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void SELECT_BULK_DATACompletedEventHandler(object sender, SELECT_BULK_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void SELECT_DATACompletedEventHandler(object sender, SELECT_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void UPDATE_CREDIT_CARD_DATACompletedEventHandler(object sender, UPDATE_CREDIT_CARD_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventHandler(object sender, UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void UPDATE_DATACompletedEventHandler(object sender, UPDATE_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void UPDATE_VIRTUAL_CHECK_DATACompletedEventHandler(object sender, UPDATE_VIRTUAL_CHECK_DATACompletedEventArgs e);

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void VERIFY_SERVICECompletedEventHandler(object sender, VERIFY_SERVICECompletedEventArgs e);
}
