/*
 * Base view model for dialogs that exposes a bindable title, busy flag and error text, Prism load
 * and unload commands that forward to overridable hooks, and attribute-based validation. Verify
 * walks the public properties of an object that carry DataAnnotations validation attributes and
 * returns the message of the first failing property, translated through application resources when
 * a matching key exists. The two protected check helpers store that result in ErrorMsg so the view
 * can show it. Dispose runs a garbage collection and then the subclass OnDispose hook.
 */
using MIVOMEX.Framework.Model;
using MIVOMEX.ParamSet.Dto;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// Dialog基类
    /// </summary>
    public class BaseDialogViewModel : ObservableBase
    {
        public BaseDialogViewModel()
        {
            // The commands only call the virtual hooks, so subclasses override OnLoaded and
            // OnUnloaded rather than replacing the commands.
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
        }
        private string _title;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get => _title; set => Set(() => Title, ref _title, value); }
        private bool _isBusy;

        /// <summary>
        /// 是否繁忙
        /// </summary>
        public bool IsBusy { get => _isBusy; set => Set(() => IsBusy, ref _isBusy, value); }
        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }

        /// <summary>
        /// 载入事件
        /// </summary>
        public virtual void OnLoaded()
        {
           
        }
        /// <summary>
        ///  移除事件
        /// </summary>
        public virtual void OnUnloaded()
        {
          
        }
        private string _errorMsg;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get => _errorMsg; set => Set(() => ErrorMsg, ref _errorMsg, value); }
        /// <summary>
        /// 数据验证
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected  bool ParamrterCheckPassed(object data)
        {
            // ErrorMsg is overwritten on every check, so a passing check clears an earlier message
            // by setting it to null.
            ErrorMsg = Verify(data);       
            return ErrorMsg == null;
        }

        /// <summary>
        /// 校验
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected string ParamrterCheckPassedToString( object data)
        {
            ErrorMsg = Verify(data);
            return ErrorMsg;
        }

        /// <summary>
        /// 配置参数数据检查合法性
        /// </summary>
        /// <param name="data">参数</param>
        /// <param name="returnAllError">是否返回所有验证错误</param>
        /// <returns></returns>
        public string Verify(object data,bool returnAllError=false)
        {
       
                // data must not be null, since GetType is called on it directly.
                var t = data.GetType();
                // Only properties that declare at least one ValidationAttribute, inherited ones
                // included, are checked; other properties are never read.
                foreach (var propertyInfo in t.GetProperties().Where(p => Attribute.GetCustomAttributes(p, typeof(ValidationAttribute), true).Length > 0))
                {
                    var propertyNmae = propertyInfo.Name;
                    var validationContext = new ValidationContext(data, null, null)
                    {
                        MemberName = propertyNmae
                    };
                    var errors = new List<ValidationResult>();
                    var result = Validator.TryValidateProperty(
                        t.GetProperty(propertyNmae).GetValue(data, null),
                        validationContext, errors);

                    // 如果验证失败，返回验证错误信息
                    if (errors.Count > 0)
                    {
                        // The method returns at the first property that has errors, so
                        // returnAllError joins only that property's messages, one per line, and
                        // never reaches later properties.
                        if (returnAllError)
                        {
                            return string.Join(Environment.NewLine, errors.Select(r => FindKey(r.ErrorMessage) ?? r.ErrorMessage).ToArray());
                        }
                        else
                        {
                            return FindKey(errors.First().ErrorMessage) ?? errors.First().ErrorMessage;
                        }
                    }
                }               
                // 全部通过时返回空
                return null;
           

        }
        private string FindKey(string resourceKey)
        {
          // Returns null when there is no running Application or no resource with that key, and
          // callers then fall back to the raw ErrorMessage; the message text itself is used as the
          // resource key.
          return Application.Current?.TryFindResource(resourceKey)?.ToString();
        }
        /// <summary>
        /// 释放资源,通知分发对象销毁
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
            OnDispose(); // 子类也可以重写 虚方法进行子类特色事物操作;
        }

        /// <summary>
        /// 用于子类重写执行子类的 Dispose
        /// </summary>
        protected virtual void OnDispose() { }
    }
}
