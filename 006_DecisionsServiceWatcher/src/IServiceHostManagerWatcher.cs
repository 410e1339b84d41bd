/*
 * Defines the WCF contract published by the watcher service: stop, start and running-check
 * operations for the "Service Host Manager" Windows service.
 */
using TorveNor.ServiceLayer.Utilities;
using System.ServiceModel;

namespace DecisionsServiceWatcher
{
    [ServiceContract]
    public interface IServiceHostManagerWatcher
    {
        [OperationContract]
        void StopService(AbstractUserContext context);
        
        [OperationContract]
        void StartService(AbstractUserContext context);

        [OperationContract]
        bool IsServiceRunning(AbstractUserContext context);
        
    }

}
