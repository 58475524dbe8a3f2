// Stand-in for the parts of the SRDebugger tool and its SRF library that the project's copy does not
// carry: the service manager, the debug and console services.
using System;
using System.Collections.Generic;
using System.Linq;
using SRF.Service;
using UnityEngine;

namespace SRF.Service
{
    /// <summary>Marks the class that GetService makes when that service is first asked for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public Type ServiceType { get; private set; }
        public ServiceAttribute(Type serviceType) { ServiceType = serviceType; }
    }

    public static class SRServiceManager
    {
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static T GetService<T>() where T : class
        {
            if (!HasService<T>())
            {
                Type made = typeof(SRServiceManager).Assembly.GetTypes().FirstOrDefault(t =>
                    t.GetCustomAttributes(typeof(ServiceAttribute), false).Any(a => ((ServiceAttribute)a).ServiceType == typeof(T)));
                if (made != null) RegisterService<T>(Activator.CreateInstance(made));
            }
            object service;
            services.TryGetValue(typeof(T), out service);
            return service as T;
        }

        public static bool HasService<T>() where T : class { return services.ContainsKey(typeof(T)); }

        public static void RegisterService<T>(object service) where T : class { services[typeof(T)] = service; }
    }
}

namespace SRDebugger.Services
{
    public interface IDebugService { }

    public interface IConsoleService
    {
        IList<ConsoleEntry> Entries { get; }
    }
}

namespace SRDebugger.Services.Implementation
{
    [Service(typeof(IDebugService))]
    public class SRDebugService : IDebugService { }

    /// <summary>Registers itself and keeps every logged message.</summary>
    public class StandardConsoleService : IConsoleService
    {
        readonly List<ConsoleEntry> entries = new List<ConsoleEntry>();
        public IList<ConsoleEntry> Entries { get { return entries; } }

        public StandardConsoleService()
        {
            SRServiceManager.RegisterService<IConsoleService>(this);
            Application.logMessageReceived += (message, stackTrace, type) =>
                entries.Add(new ConsoleEntry { Message = message, StackTrace = stackTrace, LogType = type });
        }
    }
}
