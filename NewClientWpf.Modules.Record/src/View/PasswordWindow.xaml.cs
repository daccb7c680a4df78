/*
 * Modal dialog that asks for a record password in a text box and returns it through RecordPwd,
 * with Cancel marking that the user backed out. Enter and the OK button share one path. That path
 * trims the input and closes with DialogResult true, or with false and an error message when the
 * input is blank.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Record.View
{
    /// <summary>
    /// PasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PasswordWindow : BaseDialog
    {
        private IEventAggregator _iEventAggregator;

        /// <summary>
        /// 取消操作
        /// </summary>
        public bool Cancel { get; set; }
        public string RecordPwd { get; set; }
        public bool RememberPwd { get; set; }
        public PasswordWindow()
        {
            InitializeComponent();
            _iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Cancel = false;
            // Enter anywhere in the window runs the OK logic.
            this.KeyDown += new KeyEventHandler(PasswordWindow_KeyDown);
            txtPwd.Focus();
        }
        /// <summary>
        /// Write-only; it sets the text of txtMsg, and btnOk_Click clears it first.
        /// </summary>
        public string ErrorMsg
        {
            set
            {
                txtMsg.Text = value;
            }
        }
        public string TitleName
        {
            set
            {
                this.Title = value;
            }
        }

        private void PasswordWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Null sender and args are fine here because btnOk_Click does not use them.
                btnOk_Click(null, null);
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ErrorMsg = string.Empty;
            // Input made only of whitespace counts as empty.
            if (txtPwd.Text.Trim() == "")
            {
                RecordPwd = string.Empty;
                ErrorMsg = ResourceHelper.FindKey("UserPwdNotEmpty");
                DialogResult = false;
                return;
            }
            else
            {
                RecordPwd = txtPwd.Text.Trim();
                DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also closes with DialogResult true, so callers must check Cancel to tell it
            // apart from OK.
            DialogResult = true;
            Cancel = true;
        }
    }
}
