/*
 * Shared base for settings pages, holding the header name, page type and selection state. It binds
 * SaveCommand to a virtual Save that each page overrides. Verify validates a data object through
 * its DataAnnotations attributes, and the two check helpers store the result in ErrorMsg, where
 * messages that name a resource key are replaced by the resource text.
 */
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

using Prism.Commands;

using NewClientWpf.Infrastructure;
using NewClientWpf.Model;


namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    public class SysSetingBase:ObservableBase
    {
        public SysSetingBase()
        {
            // Binds to the virtual Save, so the command runs a derived page's override.
            SaveCommand = new DelegateCommand(Save);
        }

        /// <summary>
        /// 界面header显示内容
        /// </summary>
        public string BlockName { get; set; }
        /// <summary>
        /// 界面显示类型
        /// </summary>
        public int BlockType { get; set; }

        private string _errorMsg;
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCommand { get; private set; }
        public virtual void Save() { }
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        /// <summary>
        /// A null result from Verify means every attributed property passed.
        /// </summary>
        protected bool ParamrterCheckPassed(object data)
        {
            ErrorMsg = Verify(data);
            return ErrorMsg == null;
        }
        protected string ParamrterCheckPassedToString(object data)
        {
            ErrorMsg = Verify(data);
            return ErrorMsg;
        }

        /// <summary>
        /// data must not be null, since GetType is called on it. Properties are checked in
        /// reflection order and the first one with any failure ends the scan; returnAllError joins
        /// that property's messages with newlines but still skips later properties.
        /// </summary>
        public string Verify(object data, bool returnAllError = false)
        {
            var type = data.GetType();
            var pis = type.GetProperties().Where(p => Attribute.GetCustomAttributes(p, typeof(ValidationAttribute), true).Length > 0);
            foreach (var pi in pis)
            {
                var name = pi.Name;
                var context = new ValidationContext(data, null, null) { MemberName = name };
                var results = new List<ValidationResult>();
                Validator.TryValidateProperty(type.GetProperty(name).GetValue(data, null), context, results);

                if (results.Count > 0)
                {
                    if (returnAllError)
                    {
                        return string.Join(Environment.NewLine, results.Select((r => FindKey(r.ErrorMessage) ?? results.First().ErrorMessage)).ToArray());
                    }
                    // When the resource lookup yields null, the raw ErrorMessage is returned
                    // instead.
                    return FindKey(results.First().ErrorMessage) ?? results.First().ErrorMessage;
                }
            }
            return null;
        }

        private string FindKey(string resourceKey)
        {
            return ResourceHelper.FindKey(resourceKey);
        }

        /// <summary>
        /// 外部触发
        /// </summary>
        public void Dispose()
        {
            // Forces a full collection before the derived cleanup hook runs.
            GC.Collect();
            OnDispose();
        }

        /// <summary>
        /// 当Disposed的时候的处理
        /// </summary>
        protected virtual void OnDispose()
        {
        }
    }
}
