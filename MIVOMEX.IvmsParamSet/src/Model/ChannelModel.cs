/*
 * Holds one channel's name, X and Y position and enable flag, all as strings, and converts them to
 * and from comma-separated "key = value" text. LoadParams parses that text once, strips the
 * channel number from each key and assigns matching properties by reflection. FormatParams writes
 * the four values back with the number put back into each key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    public class ChannelModel : ModelBase, IOperateParams
    {
        public int ChIndex { get; set; }
        public string ChHeader => $"CH{this.ChIndex}";
        private string _chName;
        public string ChName
        {
            get => this._chName;
            set => base.RaisePropertyChanged(() => this.ChName, ref this._chName, value);
        }
        private string _chXPos;
        public string ChXPos
        {
            get => this._chXPos;
            set => base.RaisePropertyChanged(() => this.ChXPos, ref this._chXPos, value);
        }
        private string _chYPos;
        public string ChYPos
        {
            get => this._chYPos;
            set => base.RaisePropertyChanged(() => this.ChYPos, ref this._chYPos, value);
        }
        private string _chEnable;
        public string ChEnable
        {
            get => this._chEnable;
            set => base.RaisePropertyChanged(() => this.ChEnable, ref this._chEnable, value);
        }
        
        /// <summary>
        /// Makes LoadParams one-shot: once a load succeeds, later calls are ignored.
        /// </summary>
        private bool _hasLoaded = false;
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }

            var paramList = cfgStr.Split(',').ToList();
            var dict = new Dictionary<string, string>();
            if (!paramList.Any())
            {
                return;
            }

            paramList.ForEach(s =>
            {
                // A piece with no '=' becomes a key with an empty value, and a piece with more
                // than one '=' is dropped. Dictionary.Add throws on a repeated key, including two
                // empty pieces.
                var split = s.Split('=');
                if (split.Length == 1)
                {
                    // Removing every occurrence of the channel number turns "Ch3Name " into
                    // "ChName", which matches the property name; with ChIndex 12, "Ch12XPos"
                    // becomes "ChXPos".
                    dict.Add(split.First().Replace(this.ChIndex.ToString(),"").Trim(), "");
                }
                else if (split.Length == 2)
                {
                    dict.Add(split.First().Replace(this.ChIndex.ToString(), "").Trim(), split.Last().Trim());
                }
            });
            var properties = this.GetType().GetProperties().ToList();
            properties.ForEach(p =>
            {
                if (dict.ContainsKey(p.Name))
                {
                    p.SetValue(this, dict[p.Name]);
                }
            });
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // Both flags are ignored. The trailing comma lets a parent join channels directly;
            // ChIndex 2 yields "Ch2Name = ...,Ch2XPos = ...,Ch2YPos = ...,Ch2Enable = ...,".
            return $"Ch{ChIndex}Name = {ChName},Ch{ChIndex}XPos = {ChXPos},Ch{ChIndex}YPos = {ChYPos},Ch{ChIndex}Enable = {ChEnable},";
        }
    }
}
