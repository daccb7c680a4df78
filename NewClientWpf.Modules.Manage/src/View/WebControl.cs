/*
 * WinForms panel holding a localized back button that raises OnBack when clicked. Callers show or
 * hide the button through SetBtnHide.
 */
using System;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Manage.View
{
    public partial class WebControl : System.Windows.Forms.UserControl
    {
        public WebControl()
        {
            InitializeComponent();
            btnBack.Text = ResourceHelper.FindKey("Back");
        }
        public Action OnBack;
        void btnBack_Click(object sender, EventArgs e)
        {
            OnBack?.Invoke();
        }

        public  void SetBtnHide(bool hide)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => btnBack.Visible = !hide);
        }

        private void WebControl_SizeChanged(object sender, EventArgs e)
        {
            // Pins the 60 by 30 button near the bottom-right corner. At 1214 by 550 it sits at
            // (1134, 500).
            btnBack.Location = new System.Drawing.Point(this.Width -80, this.Height-50);
            btnBack.Width = 60;
            btnBack.Height = 30;
        }
    }
}
