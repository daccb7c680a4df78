// Stand-in for the XAML behaviors library: invokes its actions when the attached element raises the named event (a CLR event or the wrapper of a routed event).
using System;
using System.Reflection;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded", OnEventNameChanged));

        private static readonly MethodInfo OnEventMethod = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private EventInfo _event;
        private Delegate _handler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            Subscribe();
        }

        protected override void OnDetaching()
        {
            Unsubscribe();
            base.OnDetaching();
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject == null)
                return;
            trigger.Unsubscribe();
            trigger.Subscribe();
        }

        private void Subscribe()
        {
            if (string.IsNullOrEmpty(EventName))
                return;
            _event = AssociatedObject.GetType().GetEvent(EventName);
            if (_event == null)
                throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event named {EventName}.");
            // Every handler type of the form (object, XxxEventArgs) binds to OnEvent by delegate contravariance.
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, OnEventMethod);
            _event.AddEventHandler(AssociatedObject, _handler);
        }

        private void Unsubscribe()
        {
            if (_event != null && _handler != null)
                _event.RemoveEventHandler(AssociatedObject, _handler);
            _event = null;
            _handler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }
    }
}
