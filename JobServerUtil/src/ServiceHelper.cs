/*
 * Reads how a Windows service is set to start, looked up by name; the controller is disposed after
 * that one read.
 */
using System.ServiceProcess;

namespace JobServerUtil
{
    static class ServiceHelper
    {
        public static ServiceStartMode GetStartMode(string serviceName)
        {
            using (ServiceController svc = new ServiceController(serviceName))
            {
                return svc.StartType;
            }
        }
    }
}
