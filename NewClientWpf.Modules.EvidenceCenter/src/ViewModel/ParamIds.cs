/*
 * Groups string constants that name comparison, face, picture and reason parameters, each a
 * lowercase identifier. The class holds no state or behaviour.
 */
using NewClientWpf.Modules.EvidenceCenter.Model;
using System.Web;
using log4net;
using NewClientWpf.Util;
using Newtonsoft.Json;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.EvidenceCenter.ViewModel
{
    /// <summary>
    /// Without an access modifier the class is internal, so only this assembly can use it.
    /// </summary>
    class ParamIds
    {
        public const string CompareSimilarThreshold = "comparesimilarthreshold";
        public const string Comparesimilarvalue = "comparesimilarvalue";
        public const string Compareway = "compareway";
        public const string Faceid = "faceid";
        public const string Picformat = "picformat";
        public const string Picurl = "picurl";
        public const string PlatPicUrl = "platpicurl";
        public const string Reason = "reason";
    }
}
