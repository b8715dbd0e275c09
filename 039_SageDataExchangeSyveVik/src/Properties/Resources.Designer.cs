namespace Sage.Data.Exchange.SyveVik.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sage.Data.Exchange.SyveVik.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CantFindRequiredProperty {
            get {
                return ResourceManager.GetString("CantFindRequiredProperty", resourceCulture);
            }
        }
        
        internal static string CouldNotOpenCompany {
            get {
                return ResourceManager.GetString("CouldNotOpenCompany", resourceCulture);
            }
        }
        
        internal static string IllegalTerm {
            get {
                return ResourceManager.GetString("IllegalTerm", resourceCulture);
            }
        }
        
        internal static string MissingList {
            get {
                return ResourceManager.GetString("MissingList", resourceCulture);
            }
        }
        
        internal static string MissingMethod {
            get {
                return ResourceManager.GetString("MissingMethod", resourceCulture);
            }
        }
        
        internal static string MissingProperty {
            get {
                return ResourceManager.GetString("MissingProperty", resourceCulture);
            }
        }
        
        internal static string MissingTermInExpression {
            get {
                return ResourceManager.GetString("MissingTermInExpression", resourceCulture);
            }
        }
        
        internal static string ValueNotSuppliedForKeyProperty {
            get {
                return ResourceManager.GetString("ValueNotSuppliedForKeyProperty", resourceCulture);
            }
        }
    }
}
