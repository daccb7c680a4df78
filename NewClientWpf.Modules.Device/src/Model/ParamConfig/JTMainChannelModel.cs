using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Main stream encoding of each channel of a JT/T 1076 device, the "[JT1076MainEncSet]"
    /// block. One JTMainChannelItemModel for each channel number of the "Ch{n}..." entries.
    /// </summary>
    public class JTMainChannelModel : BlockParamModel
    {
        public JTMainChannelModel() : base("JT1076MainEncSet")
        {
            Channels = new List<JTMainChannelItemModel>();
        }

        public List<JTMainChannelItemModel> Channels { get; }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded)
            {
                return;
            }
            foreach (var index in Items.Select(i => Regex.Match(i.Key, @"^Ch(\d+)\D")).Where(m => m.Success)
                         .Select(m => int.Parse(m.Groups[1].Value)).Distinct())
            {
                Channels.Add(new JTMainChannelItemModel(this, index));
            }
        }
    }
}
