using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.View
{
    /// <summary>
    /// The page of any parameter view model: a button per command of the page and an edit box per
    /// value of its models (the CurrentData properties), rows of lists included, each model shown
    /// once. Each box is bound two-way to the value, so edits go straight into the model; rows
    /// added to a list later rebuild the page.
    /// </summary>
    public partial class ParamPageView : UserControl
    {
        private const int MaxDepth = 3;

        /// <summary>
        /// The page's commands that take a row, with the row type they take.
        /// </summary>
        private readonly List<Tuple<string, Type, ICommand>> _itemCommands = new List<Tuple<string, Type, ICommand>>();

        private readonly HashSet<object> _shown = new HashSet<object>();

        private readonly List<INotifyCollectionChanged> _lists = new List<INotifyCollectionChanged>();

        public ParamPageView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) => Build();
        }

        private void Build()
        {
            commandPanel.Children.Clear();
            valuePanel.Children.Clear();
            _itemCommands.Clear();
            _shown.Clear();
            _lists.ForEach(l => l.CollectionChanged -= OnRowsChanged);
            _lists.Clear();
            var page = DataContext;
            if (page == null)
            {
                return;
            }
            foreach (var p in page.GetType().GetProperties().Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType)))
            {
                if (!(p.GetValue(page) is ICommand command))
                {
                    continue;
                }
                var commandType = command.GetType();
                if (commandType.IsGenericType)
                {
                    // A command taking a value is offered on the rows of that type.
                    _itemCommands.Add(Tuple.Create(p.Name, commandType.GetGenericArguments()[0], command));
                    continue;
                }
                commandPanel.Children.Add(NewButton(p.Name, command, null));
            }
            foreach (var p in page.GetType().GetProperties().Where(p => typeof(IOperateParams).IsAssignableFrom(p.PropertyType)))
            {
                var model = p.GetValue(page);
                if (model != null)
                {
                    AddObject(model, 0);
                }
            }
        }

        private static Button NewButton(string name, ICommand command, object parameter)
        {
            return new Button
            {
                Content = name.Replace("Command", string.Empty),
                Margin = new Thickness(2),
                Command = command,
                CommandParameter = parameter
            };
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Build();
        }

        private void AddObject(object model, int depth)
        {
            _shown.Add(model);
            if (model is BlockParamModel block)
            {
                foreach (var item in block.GetEntries())
                {
                    AddRow(item.Key, item, nameof(ParamItemModel.Value), depth);
                }
            }
            foreach (var p in model.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0 || p.Name.EndsWith("DataSource") || p.DeclaringType == typeof(ModelBase)
                    || (model is BlockParamModel && p.DeclaringType != typeof(BlockParamModel) && IsValueType(p.PropertyType)))
                {
                    continue;
                }
                if (IsValueType(p.PropertyType))
                {
                    if (p.CanWrite && p.GetSetMethod() != null)
                    {
                        AddRow(p.Name, model, p.Name, depth);
                    }
                }
                else if (depth < MaxDepth && p.GetValue(model) is IEnumerable list && !(list is string) && p.Name != nameof(BlockParamModel.Items))
                {
                    if (list is INotifyCollectionChanged rows)
                    {
                        rows.CollectionChanged += OnRowsChanged;
                        _lists.Add(rows);
                    }
                    foreach (var item in list)
                    {
                        if (item != null && !IsValueType(item.GetType()) && !_shown.Contains(item))
                        {
                            AddHeader(item, depth);
                            AddObject(item, depth + 1);
                        }
                    }
                }
                else if (depth < MaxDepth && p.PropertyType.IsClass && p.PropertyType.Namespace == typeof(ModelBase).Namespace)
                {
                    var child = p.GetValue(model);
                    if (child != null && !_shown.Contains(child))
                    {
                        AddHeader(p.Name, depth);
                        AddObject(child, depth + 1);
                    }
                }
            }
        }

        private static bool IsValueType(Type type)
        {
            return type == typeof(string) || type.IsValueType;
        }

        private void AddHeader(object item, int depth)
        {
            var header = new WrapPanel { Margin = new Thickness(depth * 16, 6, 0, 2) };
            header.Children.Add(new TextBlock { Text = item as string ?? NameOf(item), FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center });
            foreach (var command in _itemCommands.Where(c => c.Item2.IsInstanceOfType(item)))
            {
                header.Children.Add(NewButton(command.Item1, command.Item3, item));
            }
            valuePanel.Children.Add(header);
        }

        /// <summary>
        /// The row's own name if it has one, else its type.
        /// </summary>
        private static string NameOf(object item)
        {
            foreach (var name in new[] { "Alias", "SensorName", "DeviceName", "ChName", "ChnName", "UserName", "DayOfWeek", "ParamName" })
            {
                var value = item.GetType().GetProperty(name)?.GetValue(item)?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            return item.GetType().Name;
        }

        private void AddRow(string label, object source, string path, int depth)
        {
            var row = new DockPanel { Margin = new Thickness(depth * 16, 1, 0, 1) };
            row.Children.Add(new TextBlock { Text = label, Width = 220 });
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path) { Source = source, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            row.Children.Add(box);
            valuePanel.Children.Add(row);
        }
    }
}
