/*
 * Base for parameter-page view models, whose defaults report no change, ignore loading, save an
 * empty string and pass validation. Callers set IsXmlParams and XmlDoc before LoadParams, and
 * derived pages that support XML read XmlDoc instead of cfgStr.
 */
using System.Xml;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Interface;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class ParamBaseViewModel : ObservableBase, IDataChanged
    {
        public string BlockName { get; set; }
        public string ErrorMsg { get; set; }
        public bool IsXmlParams { get; set; }
        public XmlNode XmlDoc { get; set; }

        #region 公共方法

        public virtual bool IsDataChanged()
        {
            return false;
        }

        public virtual void LoadParams(string cfgStr)
        {
        }

        public virtual string SaveParams(bool saveAllParams = false)
        {
            return string.Empty;
        }

        ///在应用配置前检查参数有效性
        public virtual bool CheckParamsValidation()
        {
            return true;
        }

        #endregion
    }
}
