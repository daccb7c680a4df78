using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MIVOMEX.ParamSet.Utilities
{
    /// <summary>
    /// Finds the "[Block]" sections of the device parameter text. A section runs from its header
    /// line to the next header; its body is its "Key = Value" lines.
    /// </summary>
    public static class ParamBlockHelper
    {
        /// <summary>
        /// The sections in the order of the text, as name and body lines. A repeated name keeps
        /// its first section; text before the first header is left out.
        /// </summary>
        public static List<KeyValuePair<string, List<string>>> GetBlocks(string cfgStr)
        {
            var blocks = new List<KeyValuePair<string, List<string>>>();
            List<string> current = null;
            foreach (var rawLine in (cfgStr ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    var name = line.Substring(1, line.Length - 2).Trim();
                    current = blocks.Any(b => b.Key == name) ? null : new List<string>();
                    if (current != null)
                    {
                        blocks.Add(new KeyValuePair<string, List<string>>(name, current));
                    }
                }
                else if (current != null && line.Length > 0)
                {
                    current.Add(line.TrimEnd(','));
                }
            }
            return blocks;
        }

        /// <summary>
        /// Body of the named section with its lines joined by commas, e.g. "A = 1,B = 2"; null
        /// when the text has no such section.
        /// </summary>
        public static string GetBlockBody(string cfgStr, string blockName)
        {
            var block = GetBlocks(cfgStr).FirstOrDefault(b => b.Key == blockName);
            return block.Value == null ? null : string.Join(",", block.Value);
        }

        /// <summary>
        /// Bodies of the sections named in blockNames (comma separated) joined by commas, for the
        /// models that read several sections as one list; empty when none is present.
        /// </summary>
        public static string GetBlocksBody(string cfgStr, string blockNames)
        {
            return string.Join(",", SplitNames(blockNames).Select(n => GetBlockBody(cfgStr, n)).Where(b => !string.IsNullOrEmpty(b)));
        }

        /// <summary>
        /// The named sections as they stand, header included, for the models that tell sections
        /// apart themselves; empty when none is present.
        /// </summary>
        public static string GetBlocksText(string cfgStr, string blockNames)
        {
            var blocks = GetBlocks(cfgStr);
            var sb = new StringBuilder();
            foreach (var name in SplitNames(blockNames))
            {
                var block = blocks.FirstOrDefault(b => b.Key == name);
                if (block.Value != null)
                {
                    sb.Append("[" + name + "]\r\n" + string.Join(",", block.Value) + "\r\n");
                }
            }
            return sb.ToString();
        }

        private static IEnumerable<string> SplitNames(string blockNames)
        {
            return (blockNames ?? string.Empty).Split(',').Select(n => n.Trim()).Where(n => n.Length > 0);
        }
    }
}
