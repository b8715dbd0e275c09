#pragma warning disable 1591

namespace Sage.Framework.EFT.Acquirer {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="wsVaultSoap", Namespace="https://www.sagepayments.net/web_services/wsVault/wsVault")]
    public class wsVault : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback INSERT_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback UPDATE_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback SELECT_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback DELETE_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback VERIFY_SERVICEOperationCompleted;
        
        private System.Threading.SendOrPostCallback INSERT_CREDIT_CARD_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback UPDATE_CREDIT_CARD_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback UPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted;
        
        private System.Threading.SendOrPostCallback INSERT_BULK_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback SELECT_BULK_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback INSERT_VIRTUAL_CHECK_DATAOperationCompleted;
        
        private System.Threading.SendOrPostCallback UPDATE_VIRTUAL_CHECK_DATAOperationCompleted;
        
        public wsVault() {
            // The service address comes from the EFT configuration (wsVault.Url) when it is set.
            this.Url = new ComponentConfiguration().GetValue("wsVault.Url") ?? "https://www.sagepayments.net/web_services/wsvault/wsvault.asmx";
        }
        
        public event INSERT_DATACompletedEventHandler INSERT_DATACompleted;
        
        public event UPDATE_DATACompletedEventHandler UPDATE_DATACompleted;
        
        public event SELECT_DATACompletedEventHandler SELECT_DATACompleted;
        
        public event DELETE_DATACompletedEventHandler DELETE_DATACompleted;
        
        public event VERIFY_SERVICECompletedEventHandler VERIFY_SERVICECompleted;
        
        public event INSERT_CREDIT_CARD_DATACompletedEventHandler INSERT_CREDIT_CARD_DATACompleted;
        
        public event UPDATE_CREDIT_CARD_DATACompletedEventHandler UPDATE_CREDIT_CARD_DATACompleted;
        
        public event UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventHandler UPDATE_CREDIT_CARD_EXPIRATION_DATECompleted;
        
        public event INSERT_BULK_DATACompletedEventHandler INSERT_BULK_DATACompleted;
        
        public event SELECT_BULK_DATACompletedEventHandler SELECT_BULK_DATACompleted;
        
        public event INSERT_VIRTUAL_CHECK_DATACompletedEventHandler INSERT_VIRTUAL_CHECK_DATACompleted;
        
        public event UPDATE_VIRTUAL_CHECK_DATACompletedEventHandler UPDATE_VIRTUAL_CHECK_DATACompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/INSERT_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string INSERT_DATA(string M_ID, string M_KEY, string DATA) {
            object[] results = this.Invoke("INSERT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginINSERT_DATA(string M_ID, string M_KEY, string DATA, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("INSERT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA}, callback, asyncState);
        }
        
        public string EndINSERT_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void INSERT_DATAAsync(string M_ID, string M_KEY, string DATA) {
            this.INSERT_DATAAsync(M_ID, M_KEY, DATA, null);
        }
        
        public void INSERT_DATAAsync(string M_ID, string M_KEY, string DATA, object userState) {
            if ((this.INSERT_DATAOperationCompleted == null)) {
                this.INSERT_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnINSERT_DATAOperationCompleted);
            }
            this.InvokeAsync("INSERT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA}, this.INSERT_DATAOperationCompleted, userState);
        }
        
        private void OnINSERT_DATAOperationCompleted(object arg) {
            if ((this.INSERT_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.INSERT_DATACompleted(this, new INSERT_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/UPDATE_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UPDATE_DATA(string M_ID, string M_KEY, string GUID, string DATA) {
            object[] results = this.Invoke("UPDATE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        DATA});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginUPDATE_DATA(string M_ID, string M_KEY, string GUID, string DATA, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UPDATE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        DATA}, callback, asyncState);
        }
        
        public bool EndUPDATE_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void UPDATE_DATAAsync(string M_ID, string M_KEY, string GUID, string DATA) {
            this.UPDATE_DATAAsync(M_ID, M_KEY, GUID, DATA, null);
        }
        
        public void UPDATE_DATAAsync(string M_ID, string M_KEY, string GUID, string DATA, object userState) {
            if ((this.UPDATE_DATAOperationCompleted == null)) {
                this.UPDATE_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUPDATE_DATAOperationCompleted);
            }
            this.InvokeAsync("UPDATE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        DATA}, this.UPDATE_DATAOperationCompleted, userState);
        }
        
        private void OnUPDATE_DATAOperationCompleted(object arg) {
            if ((this.UPDATE_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UPDATE_DATACompleted(this, new UPDATE_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/SELECT_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SELECT_DATA(string M_ID, string M_KEY, string GUID) {
            object[] results = this.Invoke("SELECT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSELECT_DATA(string M_ID, string M_KEY, string GUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SELECT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, callback, asyncState);
        }
        
        public string EndSELECT_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SELECT_DATAAsync(string M_ID, string M_KEY, string GUID) {
            this.SELECT_DATAAsync(M_ID, M_KEY, GUID, null);
        }
        
        public void SELECT_DATAAsync(string M_ID, string M_KEY, string GUID, object userState) {
            if ((this.SELECT_DATAOperationCompleted == null)) {
                this.SELECT_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSELECT_DATAOperationCompleted);
            }
            this.InvokeAsync("SELECT_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, this.SELECT_DATAOperationCompleted, userState);
        }
        
        private void OnSELECT_DATAOperationCompleted(object arg) {
            if ((this.SELECT_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SELECT_DATACompleted(this, new SELECT_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/DELETE_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DELETE_DATA(string M_ID, string M_KEY, string GUID) {
            object[] results = this.Invoke("DELETE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginDELETE_DATA(string M_ID, string M_KEY, string GUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DELETE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, callback, asyncState);
        }
        
        public bool EndDELETE_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void DELETE_DATAAsync(string M_ID, string M_KEY, string GUID) {
            this.DELETE_DATAAsync(M_ID, M_KEY, GUID, null);
        }
        
        public void DELETE_DATAAsync(string M_ID, string M_KEY, string GUID, object userState) {
            if ((this.DELETE_DATAOperationCompleted == null)) {
                this.DELETE_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDELETE_DATAOperationCompleted);
            }
            this.InvokeAsync("DELETE_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, this.DELETE_DATAOperationCompleted, userState);
        }
        
        private void OnDELETE_DATAOperationCompleted(object arg) {
            if ((this.DELETE_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DELETE_DATACompleted(this, new DELETE_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/VERIFY_SERVICE", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VERIFY_SERVICE(string M_ID, string M_KEY) {
            object[] results = this.Invoke("VERIFY_SERVICE", new object[] {
                        M_ID,
                        M_KEY});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginVERIFY_SERVICE(string M_ID, string M_KEY, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VERIFY_SERVICE", new object[] {
                        M_ID,
                        M_KEY}, callback, asyncState);
        }
        
        public bool EndVERIFY_SERVICE(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void VERIFY_SERVICEAsync(string M_ID, string M_KEY) {
            this.VERIFY_SERVICEAsync(M_ID, M_KEY, null);
        }
        
        public void VERIFY_SERVICEAsync(string M_ID, string M_KEY, object userState) {
            if ((this.VERIFY_SERVICEOperationCompleted == null)) {
                this.VERIFY_SERVICEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVERIFY_SERVICEOperationCompleted);
            }
            this.InvokeAsync("VERIFY_SERVICE", new object[] {
                        M_ID,
                        M_KEY}, this.VERIFY_SERVICEOperationCompleted, userState);
        }
        
        private void OnVERIFY_SERVICEOperationCompleted(object arg) {
            if ((this.VERIFY_SERVICECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VERIFY_SERVICECompleted(this, new VERIFY_SERVICECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/INSERT_CREDIT_CARD_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet INSERT_CREDIT_CARD_DATA(string M_ID, string M_KEY, string CARDNUMBER, string EXPIRATION_DATE) {
            object[] results = this.Invoke("INSERT_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        CARDNUMBER,
                        EXPIRATION_DATE});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginINSERT_CREDIT_CARD_DATA(string M_ID, string M_KEY, string CARDNUMBER, string EXPIRATION_DATE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("INSERT_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        CARDNUMBER,
                        EXPIRATION_DATE}, callback, asyncState);
        }
        
        public System.Data.DataSet EndINSERT_CREDIT_CARD_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void INSERT_CREDIT_CARD_DATAAsync(string M_ID, string M_KEY, string CARDNUMBER, string EXPIRATION_DATE) {
            this.INSERT_CREDIT_CARD_DATAAsync(M_ID, M_KEY, CARDNUMBER, EXPIRATION_DATE, null);
        }
        
        public void INSERT_CREDIT_CARD_DATAAsync(string M_ID, string M_KEY, string CARDNUMBER, string EXPIRATION_DATE, object userState) {
            if ((this.INSERT_CREDIT_CARD_DATAOperationCompleted == null)) {
                this.INSERT_CREDIT_CARD_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnINSERT_CREDIT_CARD_DATAOperationCompleted);
            }
            this.InvokeAsync("INSERT_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        CARDNUMBER,
                        EXPIRATION_DATE}, this.INSERT_CREDIT_CARD_DATAOperationCompleted, userState);
        }
        
        private void OnINSERT_CREDIT_CARD_DATAOperationCompleted(object arg) {
            if ((this.INSERT_CREDIT_CARD_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.INSERT_CREDIT_CARD_DATACompleted(this, new INSERT_CREDIT_CARD_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/UPDATE_CREDIT_CARD_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UPDATE_CREDIT_CARD_DATA(string M_ID, string M_KEY, string GUID, string CARDNUMBER, string EXPIRATION_DATE) {
            object[] results = this.Invoke("UPDATE_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        CARDNUMBER,
                        EXPIRATION_DATE});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginUPDATE_CREDIT_CARD_DATA(string M_ID, string M_KEY, string GUID, string CARDNUMBER, string EXPIRATION_DATE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UPDATE_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        CARDNUMBER,
                        EXPIRATION_DATE}, callback, asyncState);
        }
        
        public System.Data.DataSet EndUPDATE_CREDIT_CARD_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void UPDATE_CREDIT_CARD_DATAAsync(string M_ID, string M_KEY, string GUID, string CARDNUMBER, string EXPIRATION_DATE) {
            this.UPDATE_CREDIT_CARD_DATAAsync(M_ID, M_KEY, GUID, CARDNUMBER, EXPIRATION_DATE, null);
        }
        
        public void UPDATE_CREDIT_CARD_DATAAsync(string M_ID, string M_KEY, string GUID, string CARDNUMBER, string EXPIRATION_DATE, object userState) {
            if ((this.UPDATE_CREDIT_CARD_DATAOperationCompleted == null)) {
                this.UPDATE_CREDIT_CARD_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUPDATE_CREDIT_CARD_DATAOperationCompleted);
            }
            this.InvokeAsync("UPDATE_CREDIT_CARD_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        CARDNUMBER,
                        EXPIRATION_DATE}, this.UPDATE_CREDIT_CARD_DATAOperationCompleted, userState);
        }
        
        private void OnUPDATE_CREDIT_CARD_DATAOperationCompleted(object arg) {
            if ((this.UPDATE_CREDIT_CARD_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UPDATE_CREDIT_CARD_DATACompleted(this, new UPDATE_CREDIT_CARD_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/UPDATE_CREDIT_CARD_EXPIRATION_DATE" +
            "", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UPDATE_CREDIT_CARD_EXPIRATION_DATE(string M_ID, string M_KEY, string GUID, string EXPIRATION_DATE) {
            object[] results = this.Invoke("UPDATE_CREDIT_CARD_EXPIRATION_DATE", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        EXPIRATION_DATE});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginUPDATE_CREDIT_CARD_EXPIRATION_DATE(string M_ID, string M_KEY, string GUID, string EXPIRATION_DATE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UPDATE_CREDIT_CARD_EXPIRATION_DATE", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        EXPIRATION_DATE}, callback, asyncState);
        }
        
        public System.Data.DataSet EndUPDATE_CREDIT_CARD_EXPIRATION_DATE(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void UPDATE_CREDIT_CARD_EXPIRATION_DATEAsync(string M_ID, string M_KEY, string GUID, string EXPIRATION_DATE) {
            this.UPDATE_CREDIT_CARD_EXPIRATION_DATEAsync(M_ID, M_KEY, GUID, EXPIRATION_DATE, null);
        }
        
        public void UPDATE_CREDIT_CARD_EXPIRATION_DATEAsync(string M_ID, string M_KEY, string GUID, string EXPIRATION_DATE, object userState) {
            if ((this.UPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted == null)) {
                this.UPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted);
            }
            this.InvokeAsync("UPDATE_CREDIT_CARD_EXPIRATION_DATE", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        EXPIRATION_DATE}, this.UPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted, userState);
        }
        
        private void OnUPDATE_CREDIT_CARD_EXPIRATION_DATEOperationCompleted(object arg) {
            if ((this.UPDATE_CREDIT_CARD_EXPIRATION_DATECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UPDATE_CREDIT_CARD_EXPIRATION_DATECompleted(this, new UPDATE_CREDIT_CARD_EXPIRATION_DATECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/INSERT_BULK_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public BULK_RESULT[] INSERT_BULK_DATA(string M_ID, string M_KEY, string[] DATA) {
            object[] results = this.Invoke("INSERT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA});
            return ((BULK_RESULT[])(results[0]));
        }
        
        public System.IAsyncResult BeginINSERT_BULK_DATA(string M_ID, string M_KEY, string[] DATA, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("INSERT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA}, callback, asyncState);
        }
        
        public BULK_RESULT[] EndINSERT_BULK_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BULK_RESULT[])(results[0]));
        }
        
        public void INSERT_BULK_DATAAsync(string M_ID, string M_KEY, string[] DATA) {
            this.INSERT_BULK_DATAAsync(M_ID, M_KEY, DATA, null);
        }
        
        public void INSERT_BULK_DATAAsync(string M_ID, string M_KEY, string[] DATA, object userState) {
            if ((this.INSERT_BULK_DATAOperationCompleted == null)) {
                this.INSERT_BULK_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnINSERT_BULK_DATAOperationCompleted);
            }
            this.InvokeAsync("INSERT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        DATA}, this.INSERT_BULK_DATAOperationCompleted, userState);
        }
        
        private void OnINSERT_BULK_DATAOperationCompleted(object arg) {
            if ((this.INSERT_BULK_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.INSERT_BULK_DATACompleted(this, new INSERT_BULK_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/SELECT_BULK_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public BULK_RESULT[] SELECT_BULK_DATA(string M_ID, string M_KEY, string[] GUID) {
            object[] results = this.Invoke("SELECT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID});
            return ((BULK_RESULT[])(results[0]));
        }
        
        public System.IAsyncResult BeginSELECT_BULK_DATA(string M_ID, string M_KEY, string[] GUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SELECT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, callback, asyncState);
        }
        
        public BULK_RESULT[] EndSELECT_BULK_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BULK_RESULT[])(results[0]));
        }
        
        public void SELECT_BULK_DATAAsync(string M_ID, string M_KEY, string[] GUID) {
            this.SELECT_BULK_DATAAsync(M_ID, M_KEY, GUID, null);
        }
        
        public void SELECT_BULK_DATAAsync(string M_ID, string M_KEY, string[] GUID, object userState) {
            if ((this.SELECT_BULK_DATAOperationCompleted == null)) {
                this.SELECT_BULK_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSELECT_BULK_DATAOperationCompleted);
            }
            this.InvokeAsync("SELECT_BULK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID}, this.SELECT_BULK_DATAOperationCompleted, userState);
        }
        
        private void OnSELECT_BULK_DATAOperationCompleted(object arg) {
            if ((this.SELECT_BULK_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SELECT_BULK_DATACompleted(this, new SELECT_BULK_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/INSERT_VIRTUAL_CHECK_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet INSERT_VIRTUAL_CHECK_DATA(string M_ID, string M_KEY, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE) {
            object[] results = this.Invoke("INSERT_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginINSERT_VIRTUAL_CHECK_DATA(string M_ID, string M_KEY, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("INSERT_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE}, callback, asyncState);
        }
        
        public System.Data.DataSet EndINSERT_VIRTUAL_CHECK_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void INSERT_VIRTUAL_CHECK_DATAAsync(string M_ID, string M_KEY, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE) {
            this.INSERT_VIRTUAL_CHECK_DATAAsync(M_ID, M_KEY, ROUTING_NUMBER, ACCOUNT_NUMBER, C_ACCT_TYPE, null);
        }
        
        public void INSERT_VIRTUAL_CHECK_DATAAsync(string M_ID, string M_KEY, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE, object userState) {
            if ((this.INSERT_VIRTUAL_CHECK_DATAOperationCompleted == null)) {
                this.INSERT_VIRTUAL_CHECK_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnINSERT_VIRTUAL_CHECK_DATAOperationCompleted);
            }
            this.InvokeAsync("INSERT_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE}, this.INSERT_VIRTUAL_CHECK_DATAOperationCompleted, userState);
        }
        
        private void OnINSERT_VIRTUAL_CHECK_DATAOperationCompleted(object arg) {
            if ((this.INSERT_VIRTUAL_CHECK_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.INSERT_VIRTUAL_CHECK_DATACompleted(this, new INSERT_VIRTUAL_CHECK_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVault/UPDATE_VIRTUAL_CHECK_DATA", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVault", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UPDATE_VIRTUAL_CHECK_DATA(string M_ID, string M_KEY, string GUID, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE) {
            object[] results = this.Invoke("UPDATE_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginUPDATE_VIRTUAL_CHECK_DATA(string M_ID, string M_KEY, string GUID, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UPDATE_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE}, callback, asyncState);
        }
        
        public System.Data.DataSet EndUPDATE_VIRTUAL_CHECK_DATA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void UPDATE_VIRTUAL_CHECK_DATAAsync(string M_ID, string M_KEY, string GUID, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE) {
            this.UPDATE_VIRTUAL_CHECK_DATAAsync(M_ID, M_KEY, GUID, ROUTING_NUMBER, ACCOUNT_NUMBER, C_ACCT_TYPE, null);
        }
        
        public void UPDATE_VIRTUAL_CHECK_DATAAsync(string M_ID, string M_KEY, string GUID, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE, object userState) {
            if ((this.UPDATE_VIRTUAL_CHECK_DATAOperationCompleted == null)) {
                this.UPDATE_VIRTUAL_CHECK_DATAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUPDATE_VIRTUAL_CHECK_DATAOperationCompleted);
            }
            this.InvokeAsync("UPDATE_VIRTUAL_CHECK_DATA", new object[] {
                        M_ID,
                        M_KEY,
                        GUID,
                        ROUTING_NUMBER,
                        ACCOUNT_NUMBER,
                        C_ACCT_TYPE}, this.UPDATE_VIRTUAL_CHECK_DATAOperationCompleted, userState);
        }
        
        private void OnUPDATE_VIRTUAL_CHECK_DATAOperationCompleted(object arg) {
            if ((this.UPDATE_VIRTUAL_CHECK_DATACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UPDATE_VIRTUAL_CHECK_DATACompleted(this, new UPDATE_VIRTUAL_CHECK_DATACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
