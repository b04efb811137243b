namespace meldanix.models.sysinfo.custom {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="eDAPortBinding", Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/binding/20041013")]
    public partial class EvritraProductNameService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getDescriptorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBrandFamilyOperationCompleted;

        private getDescriptorsCompletedEventHandler getDescriptorsCompletedHandler;
        
        private getBrandFamilyCompletedEventHandler getBrandFamilyCompletedHandler;

        public EvritraProductNameService() {
            this.Url = "http://www-03.ibm.com:80/pc/support/services/questquery/pc_support_service" +
                "s_questquery_viewer_EDAPortBindingImpl.wss";
        }
        
        /// <remarks/>
        public event getDescriptorsCompletedEventHandler getDescriptorsCompleted {
            add
            {
                lock(this)
                {
                    getDescriptorsCompletedHandler += value;
                }
            }
            remove
            {
                lock(this)
                {
                    getDescriptorsCompletedHandler -= value;
                }
            }
        }
        
        /// <remarks/>
        public event getBrandFamilyCompletedEventHandler getBrandFamilyCompleted
        {
            add
            {
                lock (this)
                {
                    getBrandFamilyCompletedHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    getBrandFamilyCompletedHandler -= value;
                }
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://www.ibm.com/xmlns/prod/pc/esupportda/binding/20041013", ResponseNamespace="http://www.ibm.com/xmlns/prod/pc/esupportda/binding/20041013", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("descriptorQueryReturn")]
        public descriptorQueryResult getDescriptors(string agent, string queryValue, string os, string osLanguage) {
            object[] results = this.Invoke("getDescriptors", new object[] {
                        agent,
                        queryValue,
                        os,
                        osLanguage});
            return ((descriptorQueryResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetDescriptors(string agent, string queryValue, string os, string osLanguage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDescriptors", new object[] {
                        agent,
                        queryValue,
                        os,
                        osLanguage}, callback, asyncState);
        }
        
        /// <remarks/>
        public descriptorQueryResult EndgetDescriptors(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((descriptorQueryResult)(results[0]));
        }
        
        /// <remarks/>
        public void getDescriptorsAsync(string agent, string queryValue, string os, string osLanguage) {
            this.getDescriptorsAsync(agent, queryValue, os, osLanguage, null);
        }
        
        /// <remarks/>
        public void getDescriptorsAsync(string agent, string queryValue, string os, string osLanguage, object userState) {
            if ((this.getDescriptorsOperationCompleted == null)) {
                this.getDescriptorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDescriptorsOperationCompleted);
            }
            this.InvokeAsync("getDescriptors", new object[] {
                        agent,
                        queryValue,
                        os,
                        osLanguage}, this.getDescriptorsOperationCompleted, userState);
        }
        
        private void OngetDescriptorsOperationCompleted(object arg) {
            if ((this.getDescriptorsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDescriptorsCompletedHandler(this, new getDescriptorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://www.ibm.com/xmlns/prod/pc/esupportda/binding/20041013", ResponseNamespace="http://www.ibm.com/xmlns/prod/pc/esupportda/binding/20041013", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("brandFamilyQueryReturn")]
        public brandFamilyQueryResult getBrandFamily(string agent, string mtm) {
            object[] results = this.Invoke("getBrandFamily", new object[] {
                        agent,
                        mtm});
            return ((brandFamilyQueryResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetBrandFamily(string agent, string mtm, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getBrandFamily", new object[] {
                        agent,
                        mtm}, callback, asyncState);
        }
        
        /// <remarks/>
        public brandFamilyQueryResult EndgetBrandFamily(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((brandFamilyQueryResult)(results[0]));
        }
        
        /// <remarks/>
        public void getBrandFamilyAsync(string agent, string mtm) {
            this.getBrandFamilyAsync(agent, mtm, null);
        }
        
        /// <remarks/>
        public void getBrandFamilyAsync(string agent, string mtm, object userState) {
            if ((this.getBrandFamilyOperationCompleted == null)) {
                this.getBrandFamilyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBrandFamilyOperationCompleted);
            }
            this.InvokeAsync("getBrandFamily", new object[] {
                        agent,
                        mtm}, this.getBrandFamilyOperationCompleted, userState);
        }
        
        private void OngetBrandFamilyOperationCompleted(object arg) {
            if ((this.getBrandFamilyCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBrandFamilyCompletedHandler(this, new getBrandFamilyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/portType/20041013")]
    public partial class descriptorQueryResult {
        
        private int resultCodeField;
        
        private string resultDescriptionField;
        
        private string tequilaPortField;
        
        private string tequilaFamilyField;
        
        private string tequilaServerField;
        
        private descriptorFile[] descriptorFileListField;
        
        /// <remarks/>
        public int resultCode {
            get {
                return this.resultCodeField;
            }
            set {
                this.resultCodeField = value;
            }
        }
        
        /// <remarks/>
        public string resultDescription {
            get {
                return this.resultDescriptionField;
            }
            set {
                this.resultDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string tequilaPort {
            get {
                return this.tequilaPortField;
            }
            set {
                this.tequilaPortField = value;
            }
        }
        
        /// <remarks/>
        public string tequilaFamily {
            get {
                return this.tequilaFamilyField;
            }
            set {
                this.tequilaFamilyField = value;
            }
        }
        
        /// <remarks/>
        public string tequilaServer {
            get {
                return this.tequilaServerField;
            }
            set {
                this.tequilaServerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public descriptorFile[] descriptorFileList {
            get {
                return this.descriptorFileListField;
            }
            set {
                this.descriptorFileListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/portType/20041013")]
    public partial class descriptorFile {
        
        private string fileNameField;
        
        private string fileDescriptionField;
        
        private string versionField;
        
        private string releaseDateField;
        
        private int sizeField;
        
        private string urlField;
        
        private string modeField;
        
        private categoryBrandFamily[] categoriesField;
        
        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public string fileDescription {
            get {
                return this.fileDescriptionField;
            }
            set {
                this.fileDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string releaseDate {
            get {
                return this.releaseDateField;
            }
            set {
                this.releaseDateField = value;
            }
        }
        
        /// <remarks/>
        public int size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public string mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public categoryBrandFamily[] categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/portType/20041013")]
    public partial class categoryBrandFamily {
        
        private string categoryField;
        
        private string brandField;
        
        private string familyField;
        
        /// <remarks/>
        public string category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        public string brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        /// <remarks/>
        public string family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/portType/20041013")]
    public partial class brandFamily {
        
        private string brandField;
        
        private string familyField;
        
        /// <remarks/>
        public string brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        /// <remarks/>
        public string family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ibm.com/xmlns/prod/pc/esupportda/portType/20041013")]
    public partial class brandFamilyQueryResult {
        
        private int resultCodeField;
        
        private string resultDescriptionField;
        
        private brandFamily[] brandFamilyListField;
        
        /// <remarks/>
        public int resultCode {
            get {
                return this.resultCodeField;
            }
            set {
                this.resultCodeField = value;
            }
        }
        
        /// <remarks/>
        public string resultDescription {
            get {
                return this.resultDescriptionField;
            }
            set {
                this.resultDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public brandFamily[] brandFamilyList {
            get {
                return this.brandFamilyListField;
            }
            set {
                this.brandFamilyListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getDescriptorsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDescriptorsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public descriptorQueryResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((descriptorQueryResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBrandFamilyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBrandFamilyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public brandFamilyQueryResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((brandFamilyQueryResult)(this.results[0]));
            }
        }
    }
}
