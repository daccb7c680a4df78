/*
 * Reads and writes the PTZ section of a flat "key=value,key=value" config string, one item model
 * per channel. PtzSetModel.LoadParams keeps the raw string and builds channels 1..MaxChnNum, and
 * each channel takes only the keys with its own "Ch{index}" prefix. PtzSetModel.FormatParams
 * writes a "[PTZset]" header, joins every channel's entries and, unless saveAllParams is set,
 * drops entries whose text matches the loaded string exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model;

public class PtzSetItemModel : ModelBase, IOperateParams
{
    private string _baudrate;
    private string _check;

    private string _databit;
    private string _etNum;
    private bool _hasLoaded;
    private string _protocol;
    private string _stopbit;

    public int ChIndex { get; set; }

    public string ChName { get; set; }

    [ParamBlock("PTZset")]
    public string Protocol
    {
        get => _protocol;
        set => RaisePropertyChanged(() => Protocol, ref _protocol, value);
    }

    [ParamBlock("PTZset")]
    public string Baudrate
    {
        get => _baudrate;
        set => RaisePropertyChanged(() => Baudrate, ref _baudrate, value);
    }

    [ParamBlock("PTZset")]
    public string Databit
    {
        get => _databit;
        set => RaisePropertyChanged(() => Databit, ref _databit, value);
    }

    [ParamBlock("PTZset")]
    public string Stopbit
    {
        get => _stopbit;
        set => RaisePropertyChanged(() => Stopbit, ref _stopbit, value);
    }

    [ParamBlock("PTZset")]
    public string Check
    {
        get => _check;
        set => RaisePropertyChanged(() => Check, ref _check, value);
    }

    [ParamBlock("PTZset")]
    public string EtNum
    {
        get => _etNum;
        set => RaisePropertyChanged(() => EtNum, ref _etNum, value);
    }

    /// <summary>
    /// Parses the shared string once. A null or empty input returns before _hasLoaded is set, so a
    /// later call can still load. Keys and values are trimmed. A piece with no '=' maps to an empty
    /// value, a piece with two or more '=' is skipped, and a repeated key makes Dictionary.Add
    /// throw.
    /// </summary>
    public void LoadParams(string cfgStr)
    {
        if (_hasLoaded) return;
        if (string.IsNullOrEmpty(cfgStr)) return;
        var cfgList = cfgStr.Split(',').ToList();
        var keyValues = new Dictionary<string, string>();
        if (!cfgList.Any()) return;
        cfgList.ForEach(s =>
        {
            var kv = s.Split('=');
            if (kv.Length == 1)
                keyValues.Add(kv.First().Trim(), "");
            else if (kv.Length == 2) keyValues.Add(kv.First().Trim(), kv.Last().Trim());
        });
        GetType().GetProperties().ToList().ForEach(p =>
        {
            if (!(p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() is ParamBlockAttribute
                    attr) || string.IsNullOrEmpty(attr.ParamBlock)) return;
            // For ChIndex 2 and the Protocol property the key is "Ch2Protocol", so another
            // channel's keys never reach this item.
            var keyForModel = $"Ch{ChIndex}{p.Name}";
            if (keyValues.ContainsKey(keyForModel))
                p.SetValue(this, keyValues[keyForModel]);
        });
        _hasLoaded = true;
    }

    /// <summary>
    /// Groups attributed properties by block name, then writes each one as "Ch{index}{Name} =
    /// {value},". For example, channel 1 with protocol X gives "Ch1Protocol = X,". The trailing
    /// comma is left for the caller to trim.
    /// </summary>
    public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
    {
        var sb = new StringBuilder();
        var cache = new Dictionary<string, List<System.Reflection.PropertyInfo>>();
        GetType().GetProperties().ToList().ForEach(p =>
        {
            if (!(p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() is ParamBlockAttribute
                    attr) || string.IsNullOrEmpty(attr.ParamBlock)) return;
            if (cache.ContainsKey(attr.ParamBlock))
                cache[attr.ParamBlock].Add(p);
            else
            {
                var list = new List<System.Reflection.PropertyInfo> { p };
                cache.Add(attr.ParamBlock, list);
            }
        });
        cache.ToList().ForEach(kv => { kv.Value.ForEach(p => { sb.Append($"Ch{ChIndex}{p.Name} = {GetObjectPropertyValue(this, p.Name)},"); }); });
        return sb.ToString();
    }
}

[ParamBlock("PTZset")]
public class PtzSetModel : ModelBase, IOperateParams
{
    private bool _hasLoaded;
    private string _prevCfgStr;

    public PtzSetModel()
    {
        Channels = new List<PtzSetItemModel>();
    }

    public List<PtzSetItemModel> Channels { get; }
    public int MaxChnNum { get; set; }

    public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
    {
        var sb = new StringBuilder();
        if (GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() is ParamBlockAttribute attr) 
        {
            sb.AppendLine($"[{attr.ParamBlock}]");
        }
        Channels.ForEach(c =>
        {
            sb.Append(c.FormatParams(saveToMulti, saveAllParams));
        });
        // Replaces the last character, which is normally the final channel's trailing comma, with
        // a line break.
        sb.Remove(sb.Length - 1, 1).Append("\r\n");
        var currentCfgStr = sb.ToString();
        // Each entry of the loaded string that appears in the output is removed. The match must be
        // followed by a comma, a '\r' or the end of the text, and the comma that follows it is
        // also removed. Only exact text counts, so spacing around '=' affects whether an entry
        // matches.
        if (!saveAllParams)
        {
            var cfgList = _prevCfgStr?.Split(',').ToList() ?? new List<string>();
            if (cfgList.Any())
            { 
                cfgList.ForEach(s =>
                {
                    var index = currentCfgStr.IndexOf(s, StringComparison.Ordinal);
                    if (index < 0) return;
                    if (index + s.Length < currentCfgStr.Length && currentCfgStr[index + s.Length] != ',' && currentCfgStr[index + s.Length] != '\r') return;
                    currentCfgStr = currentCfgStr.Remove(index, s.Length);
                    if (index < currentCfgStr.Length && currentCfgStr[index] == ',') currentCfgStr = currentCfgStr.Remove(index, 1);
                });
            }
        }
        // Removing the last entry of the line can leave a comma before the line break, and this
        // removes it.
        currentCfgStr = currentCfgStr.Replace(",\r\n", "\r\n");
        return currentCfgStr;
    }

    /// <summary>
    /// Runs once. Each channel parses the same full string and picks out its own prefixed keys. The
    /// channel name joins the "ChannelDec" resource text with the 1-based index.
    /// </summary>
    public void LoadParams(string cfgStr)
    {
        if (_hasLoaded) return;
        _prevCfgStr = cfgStr;
        var chnStr = ResourceHelper.FindKey("ChannelDec");
        for (var i = 1; i <= MaxChnNum; i++)
        {
            var sod = new PtzSetItemModel { ChIndex = i, ChName = $"{chnStr}{i}" };
            sod.LoadParams(cfgStr);
            Channels.Add(sod);
        }
        _hasLoaded = true;
    }

    /// <summary>
    /// Reports a change if the base model or any channel has changed. Because this hides the base
    /// method with new, a call made through a ModelBase reference skips the channel check.
    /// </summary>
    public new bool IsDataChanged()
    {
        return base.IsDataChanged() || Channels.Count(a => a.IsDataChanged()) > 0;
    }
}
