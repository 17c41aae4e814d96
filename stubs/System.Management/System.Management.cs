// Stand-in for System.Management (WMI event watching), which throws NotImplementedException under Mono.
// Only the members LibScanner.Scanner calls. No WMI runs here: a started watcher raises EventArrived
// when its RaiseEventArrived is called (by a test, in place of a device change).
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> m_Properties;

        public ManagementBaseObject(IDictionary<string, object> properties)
        {
            m_Properties = new Dictionary<string, object>(properties);
        }

        public object GetPropertyValue(string propertyName)
        {
            return m_Properties[propertyName];
        }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        private bool m_Started;

        public event EventArrivedEventHandler EventArrived;

        public WqlEventQuery Query { get; set; }

        public void Start()
        {
            m_Started = true;
        }

        public void Stop()
        {
            m_Started = false;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Delivers one event of the watched query to the handlers, on the caller's thread, while the
        /// watcher is started.
        /// </summary>
        public void RaiseEventArrived(ManagementBaseObject newEvent)
        {
            if (m_Started && EventArrived != null)
            {
                EventArrived(this, new EventArrivedEventArgs(newEvent));
            }
        }
    }
}
