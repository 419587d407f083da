namespace Velbeza.Shared.com.backup.uswsvcdell {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://wsvc.example/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Service() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/ChangePassword", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ChangePasswordResponse ChangePassword([System.Xml.Serialization.XmlElementAttribute("ChangePasswordRequest")] ChangePasswordRequest req) {
            object[] results = this.Invoke("ChangePassword", new object[] {req});
            return ((ChangePasswordResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/GetLinks", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetLinksResponse GetLinks([System.Xml.Serialization.XmlElementAttribute("GetLinksRequest")] GetLinksRequest req) {
            object[] results = this.Invoke("GetLinks", new object[] {req});
            return ((GetLinksResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/GetInfo", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetInfoResponse GetInfo([System.Xml.Serialization.XmlElementAttribute("GetInfoRequest")] GetInfoRequest req) {
            object[] results = this.Invoke("GetInfo", new object[] {req});
            return ((GetInfoResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/GetCountries", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetCountriesResponse GetCountries([System.Xml.Serialization.XmlElementAttribute("GetCountriesRequest")] GetCountriesRequest req) {
            object[] results = this.Invoke("GetCountries", new object[] {req});
            return ((GetCountriesResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/GetTsandCs", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetTsandCsResponse GetTsandCs([System.Xml.Serialization.XmlElementAttribute("GetTsandCsRequest")] GetTsandCsRequest req) {
            object[] results = this.Invoke("GetTsandCs", new object[] {req});
            return ((GetTsandCsResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/ValidateReferenceID", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ValidateReferenceIDResponse ValidateReferenceID([System.Xml.Serialization.XmlElementAttribute("ValidateReferenceIDRequest")] ValidateReferenceIDRequest req) {
            object[] results = this.Invoke("ValidateReferenceID", new object[] {req});
            return ((ValidateReferenceIDResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/CreateAccount", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CreateAccountResponse CreateAccount([System.Xml.Serialization.XmlElementAttribute("CreateAccountRequest")] CreateAccountRequest req) {
            object[] results = this.Invoke("CreateAccount", new object[] {req});
            return ((CreateAccountResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/UpgradeAccount", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpgradeAccountResponse UpgradeAccount([System.Xml.Serialization.XmlElementAttribute("UpgradeAccountRequest")] UpgradeAccountRequest req) {
            object[] results = this.Invoke("UpgradeAccount", new object[] {req});
            return ((UpgradeAccountResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsvc.example/RenewAccount", RequestNamespace="http://wsvc.example/", ResponseNamespace="http://wsvc.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RenewAccountResponse RenewAccount([System.Xml.Serialization.XmlElementAttribute("RenewAccountRequest")] RenewAccountRequest req) {
            object[] results = this.Invoke("RenewAccount", new object[] {req});
            return ((RenewAccountResponse)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuthPackage {
        
        private string authDomainField;
        
        private string authUsernameField;
        
        private string authPasswordField;
        
        /// <remarks/>
        public string AuthDomain {
            get {
                return this.authDomainField;
            }
            set {
                this.authDomainField = value;
            }
        }
        
        /// <remarks/>
        public string AuthUsername {
            get {
                return this.authUsernameField;
            }
            set {
                this.authUsernameField = value;
            }
        }
        
        /// <remarks/>
        public string AuthPassword {
            get {
                return this.authPasswordField;
            }
            set {
                this.authPasswordField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChangePasswordRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private int serviceIDField;
        
        private string referenceIDField;
        
        private string vendorIDField;
        
        private byte[] passKeyField;
        
        private byte[] newPassKeyField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public int ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        /// <remarks/>
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <remarks/>
        public string VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PassKey {
            get {
                return this.passKeyField;
            }
            set {
                this.passKeyField = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChangePasswordResponse {
        
        private int returnCodeField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetLinksRequest {
        
        private AuthPackage authPackageField;
        
        private string cCodeField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string CCode {
            get {
                return this.cCodeField;
            }
            set {
                this.cCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetLinksResponse {
        
        private int returnCodeField;
        
        private string forgotPasswordLinkField;
        
        private string learnLinkField;
        
        private string privacyLinkField;
        
        private string activationLinkField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ForgotPasswordLink {
            get {
                return this.forgotPasswordLinkField;
            }
            set {
                this.forgotPasswordLinkField = value;
            }
        }
        
        /// <remarks/>
        public string LearnLink {
            get {
                return this.learnLinkField;
            }
            set {
                this.learnLinkField = value;
            }
        }
        
        /// <remarks/>
        public string PrivacyLink {
            get {
                return this.privacyLinkField;
            }
            set {
                this.privacyLinkField = value;
            }
        }
        
        /// <remarks/>
        public string ActivationLink {
            get {
                return this.activationLinkField;
            }
            set {
                this.activationLinkField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetInfoRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private string localeField;
        
        private int userTypeIDField;
        
        private int serviceIDField;
        
        private string dSOEField;
        
        private string serviceTagField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public string Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        /// <remarks/>
        public int UserTypeID {
            get {
                return this.userTypeIDField;
            }
            set {
                this.userTypeIDField = value;
            }
        }
        
        /// <remarks/>
        public int ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        /// <remarks/>
        public string DSOE {
            get {
                return this.dSOEField;
            }
            set {
                this.dSOEField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceTag {
            get {
                return this.serviceTagField;
            }
            set {
                this.serviceTagField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetInfoResponse {
        
        private int returnCodeField;
        
        private string returnStringField;
        
        private string transactionTypeField;
        
        private BillToPackage billInfoField;
        
        private CardPackage cardInfoField;
        
        private CulturePackage cultureField;
        
        private Card[] cardField;
        
        private Package[] packageField;
        
        private Package currentPackageField;
        
        private State[] stateField;
        
        private Country[] countryField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ReturnString {
            get {
                return this.returnStringField;
            }
            set {
                this.returnStringField = value;
            }
        }
        
        /// <remarks/>
        public string TransactionType {
            get {
                return this.transactionTypeField;
            }
            set {
                this.transactionTypeField = value;
            }
        }
        
        /// <remarks/>
        public BillToPackage BillInfo {
            get {
                return this.billInfoField;
            }
            set {
                this.billInfoField = value;
            }
        }
        
        /// <remarks/>
        public CardPackage CardInfo {
            get {
                return this.cardInfoField;
            }
            set {
                this.cardInfoField = value;
            }
        }
        
        /// <remarks/>
        public CulturePackage Culture {
            get {
                return this.cultureField;
            }
            set {
                this.cultureField = value;
            }
        }
        
        /// <remarks/>
        public Card[] Card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
            }
        }
        
        /// <remarks/>
        public Package[] Package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }
        
        /// <remarks/>
        public Package CurrentPackage {
            get {
                return this.currentPackageField;
            }
            set {
                this.currentPackageField = value;
            }
        }
        
        /// <remarks/>
        public State[] State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public Country[] Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCountriesRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCountriesResponse {
        
        private int returnCodeField;
        
        private Country[] countryField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public Country[] Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTsandCsRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private Package packageField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public Package Package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTsandCsResponse {
        
        private int returnCodeField;
        
        private string tsandCsField;
        
        private string sDEULAURLField;
        
        private string sDPrivacyURLField;
        
        private string sDTermsURLField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string TsandCs {
            get {
                return this.tsandCsField;
            }
            set {
                this.tsandCsField = value;
            }
        }
        
        /// <remarks/>
        public string SDEULAURL {
            get {
                return this.sDEULAURLField;
            }
            set {
                this.sDEULAURLField = value;
            }
        }
        
        /// <remarks/>
        public string SDPrivacyURL {
            get {
                return this.sDPrivacyURLField;
            }
            set {
                this.sDPrivacyURLField = value;
            }
        }
        
        /// <remarks/>
        public string SDTermsURL {
            get {
                return this.sDTermsURLField;
            }
            set {
                this.sDTermsURLField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ValidateReferenceIDRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private string referenceIDField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ValidateReferenceIDResponse {
        
        private int returnCodeField;
        
        private int userTypeIDField;
        
        private string[] suggestionsField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public int UserTypeID {
            get {
                return this.userTypeIDField;
            }
            set {
                this.userTypeIDField = value;
            }
        }
        
        /// <remarks/>
        public string[] Suggestions {
            get {
                return this.suggestionsField;
            }
            set {
                this.suggestionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateAccountRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private BillToPackage billToPackageField;
        
        private CardPackage cardPackageField;
        
        private CulturePackage culturePackageField;
        
        private Package packageSelectedField;
        
        private UserPackage userPackageField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public BillToPackage BillToPackage {
            get {
                return this.billToPackageField;
            }
            set {
                this.billToPackageField = value;
            }
        }
        
        /// <remarks/>
        public CardPackage CardPackage {
            get {
                return this.cardPackageField;
            }
            set {
                this.cardPackageField = value;
            }
        }
        
        /// <remarks/>
        public CulturePackage CulturePackage {
            get {
                return this.culturePackageField;
            }
            set {
                this.culturePackageField = value;
            }
        }
        
        /// <remarks/>
        public Package PackageSelected {
            get {
                return this.packageSelectedField;
            }
            set {
                this.packageSelectedField = value;
            }
        }
        
        /// <remarks/>
        public UserPackage UserPackage {
            get {
                return this.userPackageField;
            }
            set {
                this.userPackageField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateAccountResponse {
        
        private int returnCodeField;
        
        private string returnStringField;
        
        private string screenField;
        
        private string[] errorFieldField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ReturnString {
            get {
                return this.returnStringField;
            }
            set {
                this.returnStringField = value;
            }
        }
        
        /// <remarks/>
        public string Screen {
            get {
                return this.screenField;
            }
            set {
                this.screenField = value;
            }
        }
        
        /// <remarks/>
        public string[] ErrorField {
            get {
                return this.errorFieldField;
            }
            set {
                this.errorFieldField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpgradeAccountRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private BillToPackage billToPackageField;
        
        private CardPackage cardPackageField;
        
        private CulturePackage culturePackageField;
        
        private Package packageSelectedField;
        
        private UserPackage userPackageField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public BillToPackage BillToPackage {
            get {
                return this.billToPackageField;
            }
            set {
                this.billToPackageField = value;
            }
        }
        
        /// <remarks/>
        public CardPackage CardPackage {
            get {
                return this.cardPackageField;
            }
            set {
                this.cardPackageField = value;
            }
        }
        
        /// <remarks/>
        public CulturePackage CulturePackage {
            get {
                return this.culturePackageField;
            }
            set {
                this.culturePackageField = value;
            }
        }
        
        /// <remarks/>
        public Package PackageSelected {
            get {
                return this.packageSelectedField;
            }
            set {
                this.packageSelectedField = value;
            }
        }
        
        /// <remarks/>
        public UserPackage UserPackage {
            get {
                return this.userPackageField;
            }
            set {
                this.userPackageField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpgradeAccountResponse {
        
        private int returnCodeField;
        
        private string returnStringField;
        
        private string screenField;
        
        private string[] errorFieldField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ReturnString {
            get {
                return this.returnStringField;
            }
            set {
                this.returnStringField = value;
            }
        }
        
        /// <remarks/>
        public string Screen {
            get {
                return this.screenField;
            }
            set {
                this.screenField = value;
            }
        }
        
        /// <remarks/>
        public string[] ErrorField {
            get {
                return this.errorFieldField;
            }
            set {
                this.errorFieldField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RenewAccountRequest {
        
        private AuthPackage authPackageField;
        
        private string langField;
        
        private BillToPackage billToPackageField;
        
        private CardPackage cardPackageField;
        
        private CulturePackage culturePackageField;
        
        private Package packageSelectedField;
        
        private UserPackage userPackageField;
        
        /// <remarks/>
        public AuthPackage AuthPackage {
            get {
                return this.authPackageField;
            }
            set {
                this.authPackageField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public BillToPackage BillToPackage {
            get {
                return this.billToPackageField;
            }
            set {
                this.billToPackageField = value;
            }
        }
        
        /// <remarks/>
        public CardPackage CardPackage {
            get {
                return this.cardPackageField;
            }
            set {
                this.cardPackageField = value;
            }
        }
        
        /// <remarks/>
        public CulturePackage CulturePackage {
            get {
                return this.culturePackageField;
            }
            set {
                this.culturePackageField = value;
            }
        }
        
        /// <remarks/>
        public Package PackageSelected {
            get {
                return this.packageSelectedField;
            }
            set {
                this.packageSelectedField = value;
            }
        }
        
        /// <remarks/>
        public UserPackage UserPackage {
            get {
                return this.userPackageField;
            }
            set {
                this.userPackageField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RenewAccountResponse {
        
        private int returnCodeField;
        
        private string returnStringField;
        
        private string screenField;
        
        private string[] errorFieldField;
        
        /// <remarks/>
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ReturnString {
            get {
                return this.returnStringField;
            }
            set {
                this.returnStringField = value;
            }
        }
        
        /// <remarks/>
        public string Screen {
            get {
                return this.screenField;
            }
            set {
                this.screenField = value;
            }
        }
        
        /// <remarks/>
        public string[] ErrorField {
            get {
                return this.errorFieldField;
            }
            set {
                this.errorFieldField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UserPackage {
        
        private int serviceIDField;
        
        private string referenceIDField;
        
        private string vendorIDField;
        
        private string serviceTagField;
        
        private string dSOEField;
        
        /// <remarks/>
        public int ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        /// <remarks/>
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <remarks/>
        public string VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceTag {
            get {
                return this.serviceTagField;
            }
            set {
                this.serviceTagField = value;
            }
        }
        
        /// <remarks/>
        public string DSOE {
            get {
                return this.dSOEField;
            }
            set {
                this.dSOEField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CulturePackage {
        
        private string wSVCURLField;
        
        /// <remarks/>
        public string WSVCURL {
            get {
                return this.wSVCURLField;
            }
            set {
                this.wSVCURLField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Country {
        
        private string countryCodeField;
        
        /// <remarks/>
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Package {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Card {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class State {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BillToPackage {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsvc.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CardPackage {
    }
}
