/*
 * Wraps a log4net logger named "Logger", configuring log4net from the application config when an
 * instance is built; only Log is public and it writes non-empty messages at Debug level.
 */
using System.Diagnostics;
using log4net.Core;
using log4net;
using log4net.Config;
using log4net.Appender;

namespace NewClientWpf
{
    public class CustomLogger
    {
        readonly ILog s_ILogger;

        public CustomLogger()
        {
            // The field is unset on entry, so every construction fetches the logger and reruns
            // XmlConfigurator.Configure.
            if (s_ILogger == null)
            {
                s_ILogger = LogManager.GetLogger("Logger");
                XmlConfigurator.Configure();
            }
        }

        public void Log(string message)
        {
            // Null or empty messages are dropped without logging.
            if(string.IsNullOrEmpty(message))
            {
                return;
            }
            Debug(message);
        }

        private void Debug(string message)
        {
            s_ILogger.Debug(message);
        }

        private void Info(string message)
        {
            s_ILogger.Info(message);
        }

        private void Error(string message)
        {
            s_ILogger.Error(message);
        }

        private void Fatal(string message)
        {
            s_ILogger.Fatal(message);
        }
    }
}
