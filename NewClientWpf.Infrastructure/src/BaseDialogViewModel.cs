using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Base of the dialog view models: title, busy flag, the loaded/unloaded commands the views
    /// bind, and the check of the data annotations on a parameter object.
    /// </summary>
    public class BaseDialogViewModel : ObservableBase
    {
        public BaseDialogViewModel()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
        }

        private string _title;
        public string Title { get => _title; set => Set(() => Title, ref _title, value); }

        private bool _isBusy;
        public bool IsBusy { get => _isBusy; set => Set(() => IsBusy, ref _isBusy, value); }

        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }

        public virtual void OnLoaded()
        {
        }

        public virtual void OnUnloaded()
        {
        }

        private string _errorMsg;
        public string ErrorMsg { get => _errorMsg; set => Set(() => ErrorMsg, ref _errorMsg, value); }

        /// <summary>
        /// Checks the data annotations of data; ErrorMsg gets the first failure, or null when all
        /// pass.
        /// </summary>
        protected bool ParamrterCheckPassed(object data)
        {
            ErrorMsg = Verify(data);
            return ErrorMsg == null;
        }

        /// <summary>
        /// Validates the public properties of data that carry a ValidationAttribute, in reflection
        /// order, and returns the first message of the first property that fails, or null. A
        /// message naming an application resource is shown as that resource's text.
        /// </summary>
        public string Verify(object data)
        {
            var t = data.GetType();
            foreach (var propertyInfo in t.GetProperties().Where(p => Attribute.GetCustomAttributes(p, typeof(ValidationAttribute), true).Length > 0))
            {
                var validationContext = new ValidationContext(data, null, null) { MemberName = propertyInfo.Name };
                var errors = new List<ValidationResult>();
                Validator.TryValidateProperty(propertyInfo.GetValue(data, null), validationContext, errors);
                if (errors.Count > 0)
                {
                    return FindKey(errors.First().ErrorMessage) ?? errors.First().ErrorMessage;
                }
            }
            return null;
        }

        private static string FindKey(string resourceKey)
        {
            if (string.IsNullOrEmpty(resourceKey))
                return null;
            return Application.Current?.TryFindResource(resourceKey)?.ToString();
        }
    }
}
