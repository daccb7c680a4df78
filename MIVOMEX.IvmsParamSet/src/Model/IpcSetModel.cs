/*
 * Manages the configured IP cameras and the cameras found by a search, both built from one flat
 * comma-separated config string. LoadParams first renumbers camera prefixes through CheckIpcIndex,
 * finds camera numbers from their IPC{n}PtotocolType keys, reads counts such as IPCNumber, BncNum,
 * SearchIpcNum and NetVideoChNum through GetIpcNum, and creates one IpcCameraModel per camera,
 * which parses its own prefixed entries. FormatParams writes the section header and camera count
 * followed by the entries of each changed camera, and IsDataChanged reports whether any camera
 * changed.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MIVOMEX.ParamSet.Model
{
    [ParamBlock("IPCameraSet")]
    public class IpcSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// All three collections exist from construction, so callers can bind to them before any
        /// load.
        /// </summary>
        public IpcSetModel()
        {
            Ipcs = new ObservableCollection<IpcCameraModel>();
            IpcSave = new ObservableCollection<IpcCameraModel>();

            SearchIpcs = new ObservableCollection<IpcCameraModel>();
        }

        public ObservableCollection<IpcCameraModel> Ipcs { get; set; }
        public ObservableCollection<IpcCameraModel> IpcSave { get; set; }
        public ObservableCollection<IpcCameraModel> SearchIpcs { get; set; }
        /// <summary>
        /// Channel numbers 1 to NetVideoChNum offered to search results; cleared on every
        /// LoadParams call.
        /// </summary>
        public List<int> LsSearchChannel = new List<int>();
        /// <summary>
        /// Returns the integer of the last entry whose trimmed key equals key exactly, e.g. "BncNum
        /// = 4" gives 4; a matching value that does not parse yields 0, and a caught exception
        /// returns the value found so far.
        /// </summary>
        private int GetIpcNum(string cfgStr, string key)
        {
            int ipcNum = 0;
            // The substring test is only a quick filter; a key found inside a longer key still
            // needs the exact match below.
            if (cfgStr.Contains(key))
            {
                try
                {
                    var lsIPCNumber = cfgStr?.Split(',').ToList();
                    if (!lsIPCNumber.Any()) return 0;

                    lsIPCNumber.ForEach(s =>
                    {
                        string[] values = s.Split('=');
                        if (values.Length == 2 && values[0].Trim() == key)
                        {
                            int.TryParse(values[1].ToString(), out ipcNum);
                        }
                    });
                }
                catch (Exception)
                {

                }
            }
            return ipcNum;
        }

        /// <summary>
        /// Collects camera numbers in config order from keys shaped like IPC{n}PtotocolType, e.g.
        /// "IPC4PtotocolType = 1" yields 4. Keys are not trimmed, so an entry with a leading space
        /// is not counted, and the text left after removing both parts must parse as an integer or
        /// Convert throws.
        /// </summary>
        public List<int> LsIpcChannel(List<string> lsRet)
        {
            List<int> ipcChannel = new List<int>();
            string IPCKey = "IPC";
            string protocolKey = "PtotocolType";
            foreach (var str in lsRet)
            {
                string ret = str.Split('=')[0];
                if (ret.StartsWith(IPCKey) && ret.Contains(protocolKey))
                {
                    ipcChannel.Add(Convert.ToInt32(ret.Replace(IPCKey, string.Empty).Replace(protocolKey, string.Empty)));
                }
            }
            return ipcChannel;
        }

        private string _prevCfgStr;

        private bool _hasLoaded;

        public void LoadParams(string cfgStr)
        {
            // Renumbering happens before the channel list is built and before cameras parse their
            // entries, so all of them see the same prefixes.
            cfgStr = CheckIpcIndex(cfgStr);

            List<int> lsIpc = LsIpcChannel(cfgStr.Split(',').ToList());
            LsSearchChannel.Clear();
            if (string.IsNullOrEmpty(cfgStr)) return;
            if (_hasLoaded) return;
            _prevCfgStr = cfgStr;

            // Fewer than three entries count as no data, and the model stays unloaded.
            if (cfgStr.Split(',').Length < 3)
            {
                return;
            }

            var ipcNum = GetIpcNum(cfgStr, "IPCNumber");

            var bncNum = GetIpcNum(cfgStr, "BncNum");

            if (ipcNum > 0)
            {
                // Cameras are taken in the order their PtotocolType keys appear; IPCNumber only
                // caps how many, and indexes beyond the found list are skipped.
                for (int i = 0; i < ipcNum; i++)
                {
                    if (i < lsIpc.Count)
                    {
                        string strLocalChkey = string.Format("IPC{0}LocalChn", lsIpc[i]);
                        int localChkeyValue = GetIpcNum(cfgStr, strLocalChkey);
                        // Label example with BncNum 4: camera 2 without a LocalChn key is CH6, and
                        // with IPC2LocalChn = 5 it is CH10 (5 + 1 + 4).
                        int defaultlocalChkeyValue = lsIpc[i] + bncNum;
                        if (cfgStr.Contains(strLocalChkey))
                        {//有LocalChn
                            defaultlocalChkeyValue = localChkeyValue + 1 + bncNum;
                        }

                        IpcCameraModel ipc = new IpcCameraModel
                        {
                            localNum = bncNum,
                            IpcIndex = lsIpc[i],
                            LocalChnName = string.Format("CH{0}", defaultlocalChkeyValue)
                        };
                        ipc.LoadParams(cfgStr);
                        ipc.IpcIndex = ipc.IpcIndex;
                        // A LocalChn of 255 keeps the camera out of Ipcs, so it is neither listed
                        // nor counted in IPCNumber.
                        if (ipc.LocalChn != "255")
                        {
                            Ipcs.Add(ipc);
                        }
                    }
                }
            }

            var searchIpcNum = GetIpcNum(cfgStr, "SearchIpcNum");
            var localNum = GetIpcNum(cfgStr, "BncNum");
            var netVChannel = GetIpcNum(cfgStr, "NetVideoChNum");
            if (searchIpcNum > 0)
            {
                for (int j = 0; j < netVChannel; j++)
                {
                    LsSearchChannel.Add(j + 1);
                }
                // With NetVideoChNum 0 there is no channel to offer, so the method returns before
                // setting _hasLoaded and a later call can try again.
                if (LsSearchChannel.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < searchIpcNum; i++)
                {
                    // Search cameras are numbered 1 to SearchIpcNum and all start on the first
                    // channel, labelled CH(1 + BncNum).
                    IpcCameraModel ipc = new IpcCameraModel
                    {
                        localNum = bncNum,
                        IpcIndex = 1 + i,
                        LocalChnName = string.Format("CH{0}", LsSearchChannel[0] + bncNum)
                    };
                    ipc.LoadSearchParams(cfgStr, i + 1);
                    // The port comes from SearchIPC{n}OnvifPort and replaces any NetDevPort loaded
                    // above; it is 0 when that key is missing.
                    int port = GetIpcNum(cfgStr, string.Format("SearchIPC{0}OnvifPort", i + 1));
                    ipc.NetDevPort = port.ToString();
                    SearchIpcs.Add(ipc);
                }
            }

            _hasLoaded = true;
        }

        /// <summary>
        /// For each entry whose key contains LocalChn with a positive value ic, unless the entry
        /// itself names IPC{ic+1}, every ",IPC{ic}" prefix not followed by another digit becomes
        /// ",IPC{ic+1}"; e.g. "IPC1LocalChn = 2" renames ",IPC2..." entries to ",IPC3...". The
        /// temporary underscore keeps a renamed prefix from matching a later replacement in the
        /// same pass, and only prefixes after a comma change, so the first entry keeps its own.
        /// Convert.ToInt16 throws on a non-numeric value.
        /// </summary>
        private string CheckIpcIndex(string data)
        {
            string[] lsSrcParams = data.Split(',');
            List<string> ipcChannel = new List<string>();
            foreach (var str in lsSrcParams)
            {
                if (str.Contains("LocalChn"))
                {
                    int ic = Convert.ToInt16(str.Split('=')[1]);
                    if (ic > 0)
                    {
                        if (!str.Contains(string.Format("IPC{0}", ic + 1)))
                        {
                            data = Regex.Replace(data, string.Format(@",IPC{0}(?!\d)", ic), string.Format(",IPC_{0}", ic + 1));
                        }
                    }
                    else
                    {
                        data = data.Replace(string.Format(",IPC{0}", ic + 1), string.Format(",IPC_{0}", ic + 1));
                    }
                }
            }

            // The underscore markers after ",IPC" are removed.
            return data.Replace(",IPC_", ",IPC");
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // The block name comes from the class attribute; without it the result is an empty
            // string.
            var attrib = this.GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false)
                            .FirstOrDefault() as ParamBlockAttribute;

            if (attrib == null) return sb.ToString();

            sb.AppendLine("[" + attrib.ParamBlock + "]");
            // IPCNumber counts every camera in Ipcs, while only changed cameras contribute entries
            // below.
            sb.Append(string.Format("IPCNumber = {0},", this.Ipcs.Count));

            Ipcs.Where(i => i.IsDataChanged()).ToList().ForEach(c =>
            {
                sb.Append(c.FormatParams(saveToMulti, saveAllParams));
            });
            // Drops the trailing comma of the last entry; one is always there because the
            // IPCNumber entry itself ends with a comma.
            sb = sb.Remove(sb.Length - 1, 1);
            sb.Append("\r\n");

            return sb.ToString().Replace(",\r\n", "\r\n");
        }

        /// <summary>
        /// True when at least one camera in Ipcs reports a change; SearchIpcs is not checked.
        /// </summary>
        public bool IsDataChanged()
        {
            return Ipcs.Where(c => c.IsDataChanged()).Count() > 0;
        }
    }
}
