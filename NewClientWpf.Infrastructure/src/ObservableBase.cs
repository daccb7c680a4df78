using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Base of the client's bindable models and view models: a property setter calls Set, which
    /// stores the value and raises PropertyChanged only when the value changed.
    /// </summary>
    public class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            return Set(GetPropertyName(propertyExpression), ref field, newValue);
        }

        /// <summary>
        /// The broadcast flag is accepted for the callers that pass it; there is no messenger, so
        /// it changes nothing.
        /// </summary>
        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue, bool broadcast)
        {
            return Set(propertyExpression, ref field, newValue);
        }

        protected bool Set<T>(string propertyName, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;
            field = newValue;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Same as Set, for the setters that name the property by the caller or by a string.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            return Set(propertyName, ref storage, value);
        }

        protected static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            var body = propertyExpression?.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return (body as MemberExpression)?.Member.Name;
        }
    }
}
