/*
 * Holds the two string settings of a network device section, filled once from comma-separated
 * "key=value" text and written back as a bracketed section of "key = value" pairs. LoadParams
 * stores the source text that FormatParams later compares against, so it should run first. Both
 * methods match text keys to public property names through reflection. The ParamBlock attribute on
 * each property picks the section heading it is written under.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class NetworkDevInfoSetModel : ModelBase, MIVOMEX.ParamSet.Interface.IOperateParams
    {
        private string _enable;
        /// <summary>
        /// Groups this property under the "NetworkDevInfo" section when FormatParams writes output.
        /// </summary>
        [MIVOMEX.ParamSet.CommonStructs.ParamBlock("NetworkDevInfo")]
        public string Enable
        {
            get
            {
                return _enable;
            }

            set
            {
                // Routes the assignment through the base class change helper, so reflection-driven
                // loading also goes through this path.
                RaisePropertyChanged(() => Enable, ref _enable, value);
            }
        }

        private string _netDevID;
        [MIVOMEX.ParamSet.CommonStructs.ParamBlock("NetworkDevInfo")]
        public string NetDevID
        {
            get
            {
                return _netDevID;
            }

            set
            {
                RaisePropertyChanged(() => NetDevID, ref _netDevID, value);
            }
        }

        private bool _hasLoaded = false;
        private string _prevCfgStr;
        public void LoadParams(string cfgStr)
        {
            // Only the first non-empty string is applied; later calls are ignored even if the text
            // differs.
            if (_hasLoaded) return;

            if (string.IsNullOrEmpty(cfgStr)) return;

            // Kept so FormatParams can tell which keys came from the source and what their
            // original values were.
            _prevCfgStr = cfgStr;

            var tm = cfgStr.Split(',').ToList();
            var kv = new Dictionary<string, string>();
            if (!tm.Any())
            {
                return;
            }

            // "Enable = 1, NetDevID = 7" yields {Enable:"1", NetDevID:"7"}; a bare "Enable" maps
            // to "". Pieces with more than one '=' are skipped, and a repeated key makes Add
            // throw.
            tm.ForEach(s =>
            {
                var m = s.Split('=');
                if (m.Length == 1)
                {
                    kv.Add(m.First().Trim(), "");
                }
                else if (m.Length == 2)
                {
                    kv.Add(m.First().Trim(), m.Last().Trim());
                }
            });
            // Only keys that exactly match a public property name are assigned; other keys are
            // ignored.
            this.GetType().GetProperties().ToList().ForEach(p =>
            {
                if (kv.ContainsKey(p.Name))
                {
                    p.SetValue(this, kv[p.Name]);
                }
            });

            _hasLoaded = true;
        }
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Section name to properties, built from each property's ParamBlock attribute;
            // properties without one are not written.
            var cache = new Dictionary<string, List<System.Reflection.PropertyInfo>>();

            this.GetType().GetProperties().ToList().ForEach(p =>
            {
                MIVOMEX.ParamSet.CommonStructs.ParamBlockAttribute attribute = p.GetCustomAttributes(typeof(MIVOMEX.ParamSet.CommonStructs.ParamBlockAttribute), false).FirstOrDefault() as MIVOMEX.ParamSet.CommonStructs.ParamBlockAttribute;
                if (attribute == null || string.IsNullOrEmpty(attribute.ParamBlock)) return;

                if (cache.ContainsKey(attribute.ParamBlock))
                {
                    cache[attribute.ParamBlock].Add(p);
                }
                else
                {
                    var lt = new List<System.Reflection.PropertyInfo>() { p };
                    cache.Add(attribute.ParamBlock, lt);
                }
            });

            var srcParams = new Dictionary<string, string>();

            GetSrcParamDict(_prevCfgStr, srcParams);


            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");

                kv.Value.ForEach(p =>
                {
                    var key = p.Name;
                    // Properties whose key was absent from the loaded text are never written.
                    if (srcParams.ContainsKey(key) == true)
                    {
                        var value = GetObjectPropertyValue(this, p.Name);
                        // With saveAllParams every known key is written; otherwise only values
                        // that now differ from the loaded text are written.
                        if (saveAllParams == true)
                        {
                            sb.Append(key + " = " + value + ",");
                        }
                        else
                        {
                            //判断原始参数和，修改后参数是否一致
                            if (srcParams[key].Equals(value) == false)
                            {
                                sb.Append(key + " = " + value + ",");
                            }
                        }
                    }
                });
                // Drops the last character, normally the comma after the final pair.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });

            var str = sb.ToString();
            str = RemoveEmptyTags(cache, str);
            // Strips commas left before line ends.
            str = str.Replace(",\r\n", "\r\n");
            return str;
        }
    }
}
