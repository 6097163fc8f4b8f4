namespace ResearchMasterService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ResearchMasterService.IResearchMaster")]
    internal interface IResearchMaster {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IResearchMaster/CheckLicence", ReplyAction="http://tempuri.org/IResearchMaster/CheckLicenceResponse")]
        System.Threading.Tasks.Task<ResearchMasterService.LicenceResponse> CheckLicenceAsync(string requestData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IResearchMaster/Register", ReplyAction="http://tempuri.org/IResearchMaster/RegisterResponse")]
        System.Threading.Tasks.Task<ResearchMasterService.LicenceResponse> RegisterAsync(string requestData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IResearchMaster/GetLatestVersion", ReplyAction="http://tempuri.org/IResearchMaster/GetLatestVersionResponse")]
        System.Threading.Tasks.Task<string> GetLatestVersionAsync();
    }
}
