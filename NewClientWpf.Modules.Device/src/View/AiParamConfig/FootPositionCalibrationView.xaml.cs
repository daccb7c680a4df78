/*
 * Lets the user drag corner handles to set four rectangles, held in the legs_left_front,
 * legs_left_back, legs_right_front and legs_right_back parameter groups of the view model's
 * CurrParam. Each handle carries its own outline lines. Each corner drag handler first asks
 * CheckPostion whether the handle would stay inside the window, then adds the rounded drag delta
 * to the matching pair of x0/x1 and y0/y1 values, then redraws. DrawLine rebuilds all sixteen
 * outline lines, four per rectangle, from the handles' current Canvas positions, so it can run at
 * any time and always reflects where the handles sit. The view model is created in the constructor
 * and kept in a field that the parameter-editing handlers read, and the first drawing happens when
 * the window has loaded.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    ///     FootPositionCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class FootPositionCalibrationView : Window
    {
        /// <summary>
        /// The same instance as the DataContext; the drag handlers change its CurrParam directly
        /// rather than through bindings. It is assigned at the end of the constructor, before any
        /// drag can reach a handler.
        /// </summary>
        private FootPositionCalibrationViewModel vm;

        /// <summary>
        /// Builds the view model for the given device, channel and calibration type, hands it a
        /// back-reference to this window, and hooks window dragging and the first line drawing.
        /// </summary>
        public FootPositionCalibrationView(string devId, int channel, CalibrationType type)
        {
            this.InitializeComponent();
            FootPositionCalibrationViewModel vm = new FootPositionCalibrationViewModel(devId, channel, type);
            vm.Window = this;
            this.DataContext = vm;
            // A mouse press on the window moves the whole window; DragMove throws when the left
            // button is not down, for example on a right click, so any exception is swallowed and
            // the press does nothing.
            this.MouseDown += delegate
            {
                try
                {
                    this.DragMove();
                }
                catch (Exception)
                {
                }
            };

            // Drawing waits for Loaded so that the first outlines are computed after the named
            // handles and lines exist and have been laid out.
            this.Loaded += MainWindow_Loaded;
            this.vm = vm; 
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.DrawLine();
            this.DrawLine_rf();
        }

     


        /// <summary>
        /// Handles corner 1 of each rectangle, the top-left one, which owns the x0 and y0 values of
        /// its group.
        /// </summary>
        private void Thumb_DragDeltaNWSE(object sender, DragDeltaEventArgs e)
        {

            var item = e.Source as FrameworkElement;

            // Deltas are rounded to whole units before they are added; Math.Round rounds halves to
            // even, so a change of 2.5 gives 2, 3.5 gives 4 and -1.4 gives -1, and a drag step
            // under half a unit leaves the parameters unchanged.
            int x = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int y = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            // A drag step that would carry the handle outside the window is dropped whole, not
            // clamped, and nothing is redrawn for it.
            if (!CheckPostion(sender, e, PositionType.TopLeft))
                return;
            // Only the handle that raised the event is matched. A source that is none of the four
            // corner-1 handles changes no parameter but still causes a redraw.
            if (item == this.RecPoint1_lf)
            {
                this.vm.CurrParam.legs_left_front_x0 = this.vm.CurrParam.legs_left_front_x0 + x;
                this.vm.CurrParam.legs_left_front_y0 = this.vm.CurrParam.legs_left_front_y0 + y;
             
            }
            else if (item == this.RecPoint1_lb)
            {
                this.vm.CurrParam.legs_left_back_x0 = this.vm.CurrParam.legs_left_back_x0 + x;
                this.vm.CurrParam.legs_left_back_y0 = this.vm.CurrParam.legs_left_back_y0 + y;
            }
            else if (item == this.RecPoint1_rf)
            {
                this.vm.CurrParam.legs_right_front_x0 = this.vm.CurrParam.legs_right_front_x0 + x;
                this.vm.CurrParam.legs_right_front_y0 = this.vm.CurrParam.legs_right_front_y0 + y;
            }
            else if (item == this.RecPoint1_rb)
            {
                this.vm.CurrParam.legs_right_back_x0 = this.vm.CurrParam.legs_right_back_x0 + x;
                this.vm.CurrParam.legs_right_back_y0 = this.vm.CurrParam.legs_right_back_y0 + y;
            }
            // The redraw reads the handles' Canvas positions, not CurrParam, so the lines show
            // wherever the handles stand at this moment.
            this.DrawLine();
        }

        /// <summary>
        /// Handles corner 2, the bottom-left one, which owns x0 and y1; its bounds check adds the
        /// handle's width on the right but not its height at the bottom.
        /// </summary>
        private void Thumb_DragDeltaNESW(object sender, DragDeltaEventArgs e)
        {

            var item = e.Source as FrameworkElement;
            int x = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int y = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
                return;
            if (item == this.RecPoint2_lf)
            {
                this.vm.CurrParam.legs_left_front_x0 = this.vm.CurrParam.legs_left_front_x0 + x;
                this.vm.CurrParam.legs_left_front_y1 = this.vm.CurrParam.legs_left_front_y1 + y;
               
            }
            else if (item == this.RecPoint2_lb)
            {
                this.vm.CurrParam.legs_left_back_x0 = this.vm.CurrParam.legs_left_back_x0 + x;
                this.vm.CurrParam.legs_left_back_y1 = this.vm.CurrParam.legs_left_back_y1 + y;
            }
            else if (item == this.RecPoint2_rf)
            {
                this.vm.CurrParam.legs_right_front_x0 = this.vm.CurrParam.legs_right_front_x0 + x;
                this.vm.CurrParam.legs_right_front_y1 = this.vm.CurrParam.legs_right_front_y1 + y;
            }
            else if (item == this.RecPoint2_rb)
            {
                this.vm.CurrParam.legs_right_back_x0 = this.vm.CurrParam.legs_right_back_x0 + x;
                this.vm.CurrParam.legs_right_back_y1 = this.vm.CurrParam.legs_right_back_y1 + y;
            }
            this.DrawLine();
        }

        /// <summary>
        /// Handles corner 3, the top-right one, which owns x1 and y0.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp(object sender, DragDeltaEventArgs e)
        {

            var item = e.Source as FrameworkElement;
            int x = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int y = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            if (!CheckPostion(sender, e, PositionType.TopRight))
                return;
            if (item == this.RecPoint3_lf)
            {
                this.vm.CurrParam.legs_left_front_x1 = this.vm.CurrParam.legs_left_front_x1 + x;
                this.vm.CurrParam.legs_left_front_y0 = this.vm.CurrParam.legs_left_front_y0 + y;
                
            }
            else if (item == this.RecPoint3_lb)
            {
                this.vm.CurrParam.legs_left_back_x1 = this.vm.CurrParam.legs_left_back_x1 + x;
                this.vm.CurrParam.legs_left_back_y0 = this.vm.CurrParam.legs_left_back_y0 + y;
            }
            else if (item == this.RecPoint3_rf)
            {
                this.vm.CurrParam.legs_right_front_x1 = this.vm.CurrParam.legs_right_front_x1 + x;
                this.vm.CurrParam.legs_right_front_y0 = this.vm.CurrParam.legs_right_front_y0 + y;
            }
            else if (item == this.RecPoint3_rb)
            {
                this.vm.CurrParam.legs_right_back_x1 = this.vm.CurrParam.legs_right_back_x1 + x;
                this.vm.CurrParam.legs_right_back_y0 = this.vm.CurrParam.legs_right_back_y0 + y;
            }
            this.DrawLine();
        }

        /// <summary>
        /// Handles corner 4, the bottom-right one, which owns x1 and y1; together with corners 1 to
        /// 3 this gives each rectangle its two x and two y values.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton(object sender, DragDeltaEventArgs e)
        {

            var item = e.Source as FrameworkElement;
            int x = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int y = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            if (!CheckPostion(sender, e, PositionType.BottomRight))
                return;
            if (item == this.RecPoint4_lf)
            {
                this.vm.CurrParam.legs_left_front_x1 = this.vm.CurrParam.legs_left_front_x1 + x;
                this.vm.CurrParam.legs_left_front_y1 = this.vm.CurrParam.legs_left_front_y1 + y;
            }
            else if (item == this.RecPoint4_lb)
            {
                this.vm.CurrParam.legs_left_back_x1 = this.vm.CurrParam.legs_left_back_x1 + x;
                this.vm.CurrParam.legs_left_back_y1 = this.vm.CurrParam.legs_left_back_y1 + y;
            }
            else if (item == this.RecPoint4_rf)
            {
                this.vm.CurrParam.legs_right_front_x1 = this.vm.CurrParam.legs_right_front_x1 + x;
                this.vm.CurrParam.legs_right_front_y1 = this.vm.CurrParam.legs_right_front_y1 + y;
            }
            else if (item == this.RecPoint4_rb)
            {
                this.vm.CurrParam.legs_right_back_x1 = this.vm.CurrParam.legs_right_back_x1 + x;
                this.vm.CurrParam.legs_right_back_y1 = this.vm.CurrParam.legs_right_back_y1 + y;
            }

            this.DrawLine();
        }

        /// <summary>
        /// Works out where the handle's top-left would land after this delta and returns false if
        /// it goes below zero, or reaches the window's Width or Height. The handle's own width or
        /// height is added on some sides, depending on the corner. For example, with an 800-wide
        /// window and a 10-wide handle at Left 785, a +6 change gives x = 791. For TopLeft, 791 +
        /// 10 = 801 ≥ 800, so the move is rejected; for TopRight only 791 is compared and it
        /// passes. The event source must be a Thumb, since its Width and Height are read.
        /// </summary>
        private bool CheckPostion(object sender, DragDeltaEventArgs e, PositionType type)
        {
            var item = e.Source as Thumb;
            double x = Canvas.GetLeft(item) + e.HorizontalChange;
            double y = Canvas.GetTop(item) + e.VerticalChange;
            if (type == PositionType.TopLeft)
            {
                if (x < 0 || x + item.Width >= this.Width || y < 0 || y + item.Height >= this.Height)
                    return false;
            }
            else if (type == PositionType.TopRight)
            {
                if (x < 0 || x  >= this.Width || y < 0 || y + item.Height >= this.Height)
                    return false;
            }
            else if (type == PositionType.BottomLeft)
            {
                if (x < 0 || x + item.Width >= this.Width || y < 0 || y >= this.Height)
                    return false;
            }
            else if (type == PositionType.BottomRight)
            {
                if (x < 0 || x >= this.Width || y < 0 || y  >= this.Height)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the dragged element on the Canvas by the raw delta and shifts the whole left-front
        /// rectangle in CurrParam by the rounded delta.
        /// </summary>
        private void Thumb_DragDeltaAll(object sender, DragDeltaEventArgs e)
        {
            var item = e.Source as FrameworkElement;
            // The new position is computed first but only applied once the bounds check has
            // passed.
            double x = Canvas.GetLeft(item) + e.HorizontalChange;
            double y = Canvas.GetTop(item) + e.VerticalChange;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
                return;
            Canvas.SetLeft(item, x);
            Canvas.SetTop(item, y);
            int moveX = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int moveY = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            MoveAllThumb(moveX, moveY);
            this.DrawLine();
        }

        /// <summary>
        /// Moves the dragged element itself by the unrounded delta without touching CurrParam, then
        /// redraws the outlines to follow it.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var item = e.Source as FrameworkElement;
            if (!CheckPostion(sender, e, PositionType.TopLeft))
                return;
            Canvas.SetLeft(item, Canvas.GetLeft(item) + e.HorizontalChange);
            Canvas.SetTop(item, Canvas.GetTop(item) + e.VerticalChange);
            this.DrawLine();
        }

        /// <summary>
        /// Adds the same offset to both x values and both y values of the left-front group, so the
        /// rectangle moves without resizing: x0 = 10 and x1 = 60 with x = 5 become 15 and 65, and
        /// the width stays 50.
        /// </summary>
        private void MoveAllThumb(int x, int y)
        {

            this.vm.CurrParam.legs_left_front_x0 = this.vm.CurrParam.legs_left_front_x0 + x;
            this.vm.CurrParam.legs_left_front_x1 = this.vm.CurrParam.legs_left_front_x1 + x;
            this.vm.CurrParam.legs_left_front_y0 = this.vm.CurrParam.legs_left_front_y0 + y;
            this.vm.CurrParam.legs_left_front_y1 = this.vm.CurrParam.legs_left_front_y1 + y;
            this.DrawLine();
        }

        /// <summary>
        /// Following the corner ownership in the drag handlers, corners 1–2 and 3–4 share an x
        /// value and corners 1–3 and 2–4 share a y value, so these four lines per group close each
        /// rectangle.
        /// </summary>
        public void DrawLine()
        {
            this.SetLineXY(this.line1_lf, this.RecPoint1_lf, this.RecPoint2_lf);
            this.SetLineXY(this.line2_lf, this.RecPoint1_lf, this.RecPoint3_lf);
            this.SetLineXY(this.line3_lf, this.RecPoint2_lf, this.RecPoint4_lf);
            this.SetLineXY(this.line4_lf, this.RecPoint3_lf, this.RecPoint4_lf);

            this.SetLineXY(this.line1_rf, this.RecPoint1_rf, this.RecPoint2_rf);
            this.SetLineXY(this.line2_rf, this.RecPoint1_rf, this.RecPoint3_rf);
            this.SetLineXY(this.line3_rf, this.RecPoint2_rf, this.RecPoint4_rf);
            this.SetLineXY(this.line4_rf, this.RecPoint3_rf, this.RecPoint4_rf);

            this.SetLineXY(this.line1_rb, this.RecPoint1_rb, this.RecPoint2_rb);
            this.SetLineXY(this.line2_rb, this.RecPoint1_rb, this.RecPoint3_rb);
            this.SetLineXY(this.line3_rb, this.RecPoint2_rb, this.RecPoint4_rb);
            this.SetLineXY(this.line4_rb, this.RecPoint3_rb, this.RecPoint4_rb);

            this.SetLineXY(this.line1_lb, this.RecPoint1_lb, this.RecPoint2_lb);
            this.SetLineXY(this.line2_lb, this.RecPoint1_lb, this.RecPoint3_lb);
            this.SetLineXY(this.line3_lb, this.RecPoint2_lb, this.RecPoint4_lb);
            this.SetLineXY(this.line4_lb, this.RecPoint3_lb, this.RecPoint4_lb);
        }


        private void Thumb_DragDelta_RfAll(object sender, DragDeltaEventArgs e)
        {
            var item = e.Source as FrameworkElement;
            if (!CheckPostion(sender, e, PositionType.TopLeft))
                return;
            Canvas.SetLeft(item, Canvas.GetLeft(item) + e.HorizontalChange);
            Canvas.SetTop(item, Canvas.GetTop(item) + e.VerticalChange);

            int moveX = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int moveY = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
         
            this.DrawLine_rf();
        }


        private void Thumb_DragDelta_rf(object sender, DragDeltaEventArgs e)
        {
            var item = e.Source as FrameworkElement;
            if (!CheckPostion(sender, e, PositionType.TopLeft))
                return;
            Canvas.SetLeft(item, Canvas.GetLeft(item) + e.HorizontalChange);
            Canvas.SetTop(item, Canvas.GetTop(item) + e.VerticalChange);
            // The thumbX_rf element is moved like the others but does not trigger the DrawLine_rf
            // call.
            if (item != this.thumbX_rf)
            {
                this.DrawLine_rf();
            } 
        }


        public void DrawLine_rf()
        {
        }

        /// <summary>
        /// The endpoints are the thumbs' Canvas.Left and Canvas.Top, which are their top-left
        /// corners, not their centres, so every line sits offset from the middle of its handles by
        /// half a handle's size. A thumb without Canvas.Left or Canvas.Top set gives NaN here.
        /// </summary>
        private void SetLineXY(Line line, UIElement thumb1, UIElement thumb2)
        {
            line.X1 = Canvas.GetLeft(thumb1);
            line.X2 = Canvas.GetLeft(thumb2);
            line.Y1 = Canvas.GetTop(thumb1);
            line.Y2 = Canvas.GetTop(thumb2);
        }
    }
}
