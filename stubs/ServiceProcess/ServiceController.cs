// Stand-in for System.ServiceProcess.ServiceController (Windows service control, which Mono does
// not implement on Linux: GetServices throws there). 004 references this assembly in place of the
// framework's, and Mono loads the copy beside the program. Only what RegistrySettingsControl uses.
// The services are the names listed in the environment variable FREEFLOW_SERVICES (separated by
// ';'), none when it is unset. Each is Stopped until Start and Running until Stop, shared by every
// controller of the process.
using System.Collections.Generic;
using System.Threading;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4
	}

	public class ServiceController
	{
		private static Dictionary<string, ServiceControllerStatus> states = new Dictionary<string, ServiceControllerStatus>();

		private string serviceName;

		private ServiceController(string serviceName)
		{
			this.serviceName = serviceName;
		}

		public static ServiceController[] GetServices()
		{
			List<ServiceController> services = new List<ServiceController>();
			string names = Environment.GetEnvironmentVariable("FREEFLOW_SERVICES");
			if (names != null)
			{
				foreach (string name in names.Split(';'))
				{
					if (name.Trim().Length > 0)
						services.Add(new ServiceController(name.Trim()));
				}
			}
			return services.ToArray();
		}

		public string ServiceName
		{
			get { return serviceName; }
		}

		public ServiceControllerStatus Status
		{
			get
			{
				lock (states)
				{
					ServiceControllerStatus status;
					return states.TryGetValue(serviceName, out status) ? status : ServiceControllerStatus.Stopped;
				}
			}
		}

		public void Start()
		{
			SetStatus(ServiceControllerStatus.Running);
		}

		public void Stop()
		{
			SetStatus(ServiceControllerStatus.Stopped);
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			while (Status != desiredStatus)
			{
				if (DateTime.Now > end)
					throw new TimeoutException("The service did not reach the " + desiredStatus + " state in time.");
				Thread.Sleep(100);
			}
		}

		private void SetStatus(ServiceControllerStatus status)
		{
			lock (states)
			{
				states[serviceName] = status;
			}
		}
	}

	public class TimeoutException : SystemException
	{
		public TimeoutException(string message) : base(message)
		{
		}
	}
}
