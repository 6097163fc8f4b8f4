namespace ResearchMasterService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    internal partial class ResearchMasterClient : System.ServiceModel.ClientBase<ResearchMasterService.IResearchMaster>, ResearchMasterService.IResearchMaster {
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IResearchMaster,
            
            BasicHttpsBinding_IResearchMaster,
        }
        
        public ResearchMasterClient(ResearchMasterClient.EndpointConfiguration endpointConfiguration) : 
                base(ResearchMasterClient.GetBindingForEndpoint(endpointConfiguration), ResearchMasterClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public ResearchMasterClient(ResearchMasterClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(ResearchMasterClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public ResearchMasterClient(ResearchMasterClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(ResearchMasterClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public ResearchMasterClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<ResearchMasterService.LicenceResponse> CheckLicenceAsync(string requestData) {
            return base.Channel.CheckLicenceAsync(requestData);
        }
        
        public System.Threading.Tasks.Task<ResearchMasterService.LicenceResponse> RegisterAsync(string requestData) {
            return base.Channel.RegisterAsync(requestData);
        }
        
        public System.Threading.Tasks.Task<string> GetLatestVersionAsync() {
            return base.Channel.GetLatestVersionAsync();
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(ResearchMasterClient.EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == ResearchMasterClient.EndpointConfiguration.BasicHttpBinding_IResearchMaster)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                return result;
            }
            if ((endpointConfiguration == ResearchMasterClient.EndpointConfiguration.BasicHttpsBinding_IResearchMaster)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(ResearchMasterClient.EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == ResearchMasterClient.EndpointConfiguration.BasicHttpBinding_IResearchMaster)) {
                return new System.ServiceModel.EndpointAddress("http://updates.example/ResearchMasterService/ResearchMaster.svc");
            }
            if ((endpointConfiguration == ResearchMasterClient.EndpointConfiguration.BasicHttpsBinding_IResearchMaster)) {
                return new System.ServiceModel.EndpointAddress("https://updates.example/ResearchMasterService/ResearchMaster.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
    }
}
