namespace Torrira.SAT.BLL.ServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference.ISurveySimulatorService")]
    public interface ISurveySimulatorService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISurveySimulatorService/ExecuteSimulation", ReplyAction="http://tempuri.org/ISurveySimulatorService/ExecuteSimulationResponse")]
        int ExecuteSimulation(int clientId, int userId, int simulationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISurveySimulatorService/GetSimulationProgress", ReplyAction="http://tempuri.org/ISurveySimulatorService/GetSimulationProgressResponse")]
        int GetSimulationProgress(int clientId, int simulationId);
    }
}
