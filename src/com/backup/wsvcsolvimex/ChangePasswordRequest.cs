namespace Velbeza.Shared.com.backup.wsvcsolvimex
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    public class ChangePasswordRequest {
        
        private AuthPackage authPackageField;
        
        private int serviceIDField;
        
        private string referenceIDField;
        
        private string vendorIDField;
        
        private byte[] passKeyField;
        
        private byte[] newPassKeyField;
        
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        public int ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        public string VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PassKey {
            get {
                return this.passKeyField;
            }
            set {
                this.passKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] NewPassKey {
            get {
                return this.newPassKeyField;
            }
            set {
                this.newPassKeyField = value;
            }
        }
    }
}
