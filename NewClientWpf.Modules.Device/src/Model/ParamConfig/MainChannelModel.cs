using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Main stream encoding of each channel, the "[MainEncSet]" block. One MainChannelItemModel
    /// for each channel number of the "Ch{n}..." entries.
    /// </summary>
    public class MainChannelModel : BlockParamModel
    {
        public MainChannelModel() : base("MainEncSet")
        {
            Channels = new List<MainChannelItemModel>();
        }

        public List<MainChannelItemModel> Channels { get; }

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
                Channels.Add(new MainChannelItemModel(this, index));
            }
        }
    }
}
