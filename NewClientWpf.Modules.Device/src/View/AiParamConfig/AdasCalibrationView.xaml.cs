/*
 * Runs a calibration window whose view model is built from a device id, given a reference back to
 * this window, and then set as the data context. Two thumbs act as markers. thumb1 moves only
 * horizontally and thumb2 only vertically, either by dragging or by 2-pixel nudges from the
 * direction handlers. Their positions are held in the Canvas.Left and Canvas.Top attached
 * properties.
 */
namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// AdasCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class AdasCalibrationView : System.Windows.Window
    {
        private AdasCalibrationViewModel model;

        public AdasCalibrationView( string devId)
        {
            this.InitializeComponent();
            // The view model gets this window before it becomes the DataContext, so bindings see a
            // model that already holds its window.
            model = new AdasCalibrationViewModel(devId);
            model.Window = this;
            this.DataContext = model;
            this.MouseDown += delegate(object a, MouseButtonEventArgs b)
            {
                // DragMove throws InvalidOperationException unless the left button is pressed, so
                // the catch lets right or middle presses pass without effect.
                try
                {
                    DragMove();
                }
                catch (Exception)
                { }
            };
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Unlike the MouseDown delegate, this call has no try, so it depends on being reached
            // only while the left button is down.
            DragMove();
        }
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            if (element == this.thumb1)
            {
                // Clamps the new left edge to 0..Width of the window; for example, left 10 dragged
                // by -15 gives max(-5, 0) = 0.
                Canvas.SetLeft(this.thumb1, Math.Min(Math.Max(Canvas.GetLeft(this.thumb1) + e.HorizontalChange, -0), this.Width));
            }
            if (element == this.thumb2)
            {
                Canvas.SetTop(this.thumb2, Math.Min(Math.Max(Canvas.GetTop(this.thumb2) + e.VerticalChange, 0), this.Height));
            }
        }

        private void Left_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each nudge moves 2 pixels and clamps only at 0; no upper bound is enforced here,
            // unlike the drag handler.
            Canvas.SetLeft(this.thumb1, Math.Max(Canvas.GetLeft(this.thumb1) - 2, 0));
        }

        private void Right_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas.SetLeft(this.thumb1, Math.Max(Canvas.GetLeft(this.thumb1) + 2, 0));
        }

        private void Up_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas.SetTop(this.thumb2, Math.Max(Canvas.GetTop(this.thumb2) - 2, 0));
        }

        private void Down_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas.SetTop(this.thumb2, Math.Max(Canvas.GetTop(this.thumb2) + 2, 0));
        }
    }
}
