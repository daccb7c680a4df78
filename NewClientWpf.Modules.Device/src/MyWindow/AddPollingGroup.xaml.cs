/*
 * Dialog for adding a polling group: it binds to a fresh AddPollingGroupViewModel, closes when
 * CloseAddPollingGroupEvent is published, and filters typing in txtTime to digits, '.' and '-'
 * with a cap of 300.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.ViewModel;
using Prism.Events;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AddPollingGroup.xaml 的交互逻辑
    /// </summary>
    public partial class AddPollingGroup : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        AddPollingGroupViewModel _model;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AddPollingGroup()
        {
            InitializeComponent();
            this.Model = new AddPollingGroupViewModel();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._eventAggregator.GetEvent<CloseAddPollingGroupEvent>().Subscribe((int data) =>
            {
                this.Close();
            });
        }
        /// <summary>
        /// 获取或设置viewmdoel
        /// </summary>
        private AddPollingGroupViewModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                this.DataContext = _model;
            }
        }

        /// <summary>
        /// Runs before the text changes, and the regex rejects any input holding a character other
        /// than a digit, '.' or '-'. The candidate value is the current text with the new input
        /// appended. For example, "30" plus "5" gives 305, which is over 300, so the box is set to
        /// "300" and the keystroke is swallowed. "25" plus "0" gives 250 and passes. A candidate
        /// that does not parse as an int, such as one containing '.', skips the cap.
        /// </summary>
        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);
            if (!string.IsNullOrEmpty(txtTime.Text.Trim()))//若此Textbox中无内容时，返回true，而不执行以下语句
            {
                int value;
                if (int.TryParse(txtTime.Text.Trim() + e.Text, out value) && value > 300)//判断输入的数值是否越界
                {
                    txtTime.Text = "300";
                    e.Handled = true;
                }
            }
        }
    }
}
