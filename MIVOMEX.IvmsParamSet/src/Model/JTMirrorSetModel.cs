/*
 * Splits the mirror-stream configuration into per-channel JTMirrorSetItemModel instances and
 * rebuilds the "[JT1076MirrorSet]" section. LoadParams slices the text at each "Ch{n}isRec" marker
 * and keeps the whole text as the baseline. FormatParams writes the header plus every channel's
 * entries. Unless all parameters are requested, it then deletes each entry whose exact text
 * appears in the baseline and drops the header when no entry is left.
 */
namespace MIVOMEX.ParamSet.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Interface;

    public class JTMirrorSetModel : ModelBase, IOperateParams
    {
        #region fields

        private bool _hasLoaded;

        private string _prevCfgStr;

        #endregion

        #region contructors

        public JTMirrorSetModel()
        {
            Channels = new List<JTMirrorSetItemModel>();
        }

        #endregion

        #region props

        public List<JTMirrorSetItemModel> Channels { get; }

        #endregion

        #region methods

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            _prevCfgStr = cfgStr;

            string header = "Ch{%d}isRec";
            // Counts up from 1 until a "Ch{i}isRec" marker is missing, so channel numbers must be
            // contiguous.
            for (int i = 1; ; i++)
            {
                string h = header.Replace("{%d}", i.ToString());
                int start = cfgStr.IndexOf(h, StringComparison.Ordinal);
                if (start < 0)
                {
                    break;
                }

                int nextStart = cfgStr.IndexOf($"Ch{i + 1}isRec");
                string subStr;
                if (nextStart < 0)
                {
                    subStr = cfgStr.Substring(start);
                }
                else
                {
                    // The slice ends where the next channel's isRec marker starts, and commas at
                    // either end are trimmed.
                    subStr = cfgStr.Substring(start, nextStart - start).Trim(',');
                }

                JTMirrorSetItemModel itemModel = new JTMirrorSetItemModel
                {
                    ChannelIndex = i
                };
                itemModel.LoadParams(subStr);
                Channels.Add(itemModel);
            }

            _hasLoaded = true;
        }

        /// <summary>
        ///     转换最新参数类型
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            string header = "JT1076MirrorSet";
            string headerString = $"[{header}]";
            sb.AppendLine(headerString);
            Channels.ForEach(c =>
                {
                    sb.Append(c.FormatParams(saveToMulti, saveAllParams));
                    return;
                });
            // Drops the final character, normally the comma after the last channel's entries,
            // before ending the line.
            sb = sb.Remove(sb.Length - 1, 1).Append("\r\n");
            var currentCfgStr = sb.ToString();
            if (!saveAllParams)
            {
                var cmds = _prevCfgStr.Split(',').ToList();
                if (cmds.Any())
                {
                    cmds.ForEach(s =>
                        {
                            // A match needs the exact text, spacing included. An empty baseline
                            // entry matches at index 0 and removes nothing, and the '[' at that
                            // index is not a comma.
                            int index = currentCfgStr.IndexOf(s, StringComparison.Ordinal);
                            // Skips partial hits: a baseline "Ch1Gop = 25" must not delete the
                            // start of "Ch1Gop = 250", so the search resumes one character further
                            // on until a whole entry is found.
                            while (s.Length > 0 && index >= 0 && !IsWholeEntry(currentCfgStr, index, s.Length))
                            {
                                index = currentCfgStr.IndexOf(s, index + 1, StringComparison.Ordinal);
                            }

                            if (index < 0)
                            {
                                return;
                            }

                            currentCfgStr = currentCfgStr.Remove(index, s.Length);
                            // Removes the separator that followed the deleted entry, so removing
                            // "b" from "a,b,c" leaves "a,c".
                            if (currentCfgStr[index] == ',')
                            {
                                currentCfgStr = currentCfgStr.Remove(index, 1);
                            }

                            return;
                        });
                }

                string startValue = $"[{header}]";
                int start = currentCfgStr.IndexOf(startValue, StringComparison.Ordinal);
                // The section runs to the next '[' or to the end of the text.
                int next = currentCfgStr.IndexOf("[", start + 1, StringComparison.Ordinal);
                if (next == -1)
                {
                    string sub = currentCfgStr.Substring(start);
                    // A section with no "=" left holds only its header, so the whole section is
                    // removed.
                    if (!sub.Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(start);
                    }
                }
                else
                {
                    string sub = currentCfgStr.Substring(start, next - start);
                    if (!sub.Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(start, next - start);
                    }
                }
            }

            // Clears the comma left before a line break when a line's last entry was deleted.
            currentCfgStr = currentCfgStr.Replace(",\r\n", "\r\n");
            return currentCfgStr;
        }

        public bool IsDataChanged()
        {
            return Channels.Count(c => c.IsDataChanged()) > 0;
        }

        private static bool IsWholeEntry(string text, int index, int length)
        {
            int end = index + length;
            // An entry must start at the text start, after a comma or after a line break, and end
            // at the text end, before a comma or before a carriage return. In "a,ab", "a" is whole
            // at index 0, but the hit at index 2 fails because 'b' follows it.
            bool startOk = index == 0 || text[index - 1] == ',' || text[index - 1] == '\n';
            bool endOk = end >= text.Length || text[end] == ',' || text[end] == '\r';
            return startOk && endOk;
        }

        #endregion
    }
}
