// Stand-in for the XAML behaviors library: executes a command when its trigger fires, with CommandParameter or, when asked, the event's arguments.
using System.Windows;
using System.Windows.Input;

namespace Microsoft.Xaml.Behaviors
{
    public sealed class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction), null);

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction), null);

        public static readonly DependencyProperty PassEventArgsToCommandProperty =
            DependencyProperty.Register("PassEventArgsToCommand", typeof(bool), typeof(InvokeCommandAction), new PropertyMetadata(false));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public bool PassEventArgsToCommand
        {
            get { return (bool)GetValue(PassEventArgsToCommandProperty); }
            set { SetValue(PassEventArgsToCommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var command = Command;
            if (command == null)
                return;
            // A set CommandParameter wins; otherwise the event's arguments go along only when PassEventArgsToCommand is set.
            object argument = ReadLocalValue(CommandParameterProperty) != DependencyProperty.UnsetValue
                ? CommandParameter
                : PassEventArgsToCommand ? parameter : null;
            if (command.CanExecute(argument))
                command.Execute(argument);
        }
    }
}
