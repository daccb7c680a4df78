using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Service;
using Prism.Events;

namespace NewClientWpf.Modules.Record.Tests
{
    /// <summary>
    /// The services the record windows fetch from the service locator: one event aggregator and
    /// the app.ini settings beside the tests.
    /// </summary>
    public static class TestServices
    {
        public static readonly IEventAggregator EventAggregator = new EventAggregator();

        static TestServices()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>Touching this runs the static constructor once.</summary>
        public static void Install()
        {
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IAppSettingService _settings = new AppSettingService();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return EventAggregator;
                if (serviceType == typeof(IAppSettingService)) return _settings;
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }

    /// <summary>
    /// Windows Forms under Mono needs an X display: when none is set, a private Xvfb is started
    /// for the tests of a class and stopped after them.
    /// </summary>
    public sealed class XDisplay : IDisposable
    {
        private readonly Process _xvfb;

        public XDisplay()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                return;
            }
            var number = 100 + Process.GetCurrentProcess().Id % 800;
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + number + " -nolisten tcp") { UseShellExecute = false });
            for (var i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + number); i++)
            {
                Thread.Sleep(50);
            }
            Environment.SetEnvironmentVariable("DISPLAY", ":" + number);
        }

        public void Dispose()
        {
            if (_xvfb != null && !_xvfb.HasExited)
            {
                _xvfb.Kill();
            }
        }
    }
}
