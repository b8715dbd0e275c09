#pragma warning disable 1591

namespace Sage.Zenvato.Common.PEPWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("WebServiceStudio", "0.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GetInternalListSoap", Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class GetInternalList : System.Web.Services.Protocols.SoapHttpClientProtocol {
                
        public GetInternalList() {
            this.Url = "http://localhost/ProductSurvey/GetInternalList.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInternalDomains", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInternalDomains() {
            return ((string)(this.Invoke("GetInternalDomains", new object[0])[0]));
        }
        
        public System.IAsyncResult BeginGetInternalDomains(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInternalDomains", new object[0], callback, asyncState);
        }
        
        public string EndGetInternalDomains(System.IAsyncResult asyncResult) {
            return ((string)(this.EndInvoke(asyncResult)[0]));
        }
    }
}

#pragma warning restore 1591
