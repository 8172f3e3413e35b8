/*
 * Starts or stops a Windows service by name, creating a new ServiceController for each call and
 * disposing it afterwards. Both methods swallow every exception and return without waiting for the
 * service to reach its new state.
 */
using System.ServiceProcess;

namespace Jalberia.Hippocrates.LiveUpdate
{
    public class ServiceUtils
    {
        private string mServiceName;

        public ServiceUtils(string aServiceName)
        {
            mServiceName = aServiceName;
        }

        public string Name
        {
            get { return mServiceName; }
        }
        public void Start()
        {
            try
            {
                using (ServiceController lService = new ServiceController(this.mServiceName))
                {
                    lService.Start();
                }
            }
            catch
            {
            }
        }
        public void Stop()
        {
            try
            {
                using (ServiceController lService = new ServiceController(this.mServiceName))
                {
                    // A service that does not accept stop requests is left running, and no error
                    // is raised.
                    if (lService.CanStop)
                    {
                        lService.Stop();
                    }
                }
            }
            catch
            {
            }
        }

    }
}
