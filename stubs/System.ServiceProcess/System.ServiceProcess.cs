// Stand-in for System.ServiceProcess (Windows services), which throws NotImplementedException under Mono.
// Only the members LibScanner.Scanner calls. The WMI service (Winmgmt) runs, as on Windows; a started
// service runs for the rest of the process.
using System.Collections.Generic;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController : IDisposable
    {
        private static readonly HashSet<string> m_Running =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Winmgmt" };

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        public ServiceControllerStatus Status
        {
            get
            {
                lock (m_Running)
                {
                    return m_Running.Contains(ServiceName) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                }
            }
        }

        public void Start()
        {
            lock (m_Running)
            {
                m_Running.Add(ServiceName);
            }
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (Status != desiredStatus)
            {
                throw new TimeoutException("Service " + ServiceName + " did not reach " + desiredStatus + ".");
            }
        }

        public void Dispose()
        {
        }
    }
}
