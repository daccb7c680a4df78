using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Reads and writes "key=value" entries under "[section]" headers of an INI file. Section and
    /// key names match without regard to case; the file keeps its other lines as they are.
    /// </summary>
    public static class IniFileHelper
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// The value of key in section, or defaultValue when the file, the section or the key is
        /// missing.
        /// </summary>
        public static string ReadIniData(string section, string key, string defaultValue, string filePath)
        {
            lock (FileLock)
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return defaultValue;
                var lines = File.ReadAllLines(filePath, Encoding.Default);
                var index = FindKey(lines, section, key, out _);
                if (index < 0) return defaultValue;
                var line = lines[index];
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// Sets key in section to value, adding the section and the key where they are missing and
        /// creating the file. Returns false when the file can't be written.
        /// </summary>
        public static bool WriteIniData(string section, string key, string value, string filePath)
        {
            lock (FileLock)
            {
                try
                {
                    var lines = new List<string>(File.Exists(filePath) ? File.ReadAllLines(filePath, Encoding.Default) : new string[0]);
                    var entry = key + "=" + value;
                    var index = FindKey(lines.ToArray(), section, key, out var sectionEnd);
                    if (index >= 0)
                    {
                        lines[index] = entry;
                    }
                    else if (sectionEnd >= 0)
                    {
                        lines.Insert(sectionEnd, entry);
                    }
                    else
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(entry);
                    }
                    File.WriteAllLines(filePath, lines, Encoding.Default);
                    return true;
                }
                catch (Exception e)
                {
                    CommonHelper.LogDebug($"write ini {filePath} [{section}] {key} failed: {e.Message}");
                    return false;
                }
            }
        }

        /// <summary>
        /// The line index of the key, or -1. sectionEnd is the index after the last entry of the
        /// section, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(string[] lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            var inSection = false;
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection) return -1;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0 || line.StartsWith(";")) continue;
                sectionEnd = i + 1;
                var eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
