/*
 * Lets the user place four groups of eight draggable points (front, right, behind and left) on a
 * canvas and joins each group's points with line segments. Each drag handler first asks
 * CheckPostion360 whether the proposed position stays inside the window plus small margins. Only
 * then does it move the thumb and redraw that group's eight lines from the thumbs' Canvas.Left/Top
 * values. The view model is created from the device id and channel, given this window, and set as
 * the data context.
 */
namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
    using System;
    using System.Windows.Controls.Primitives;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;

    /// <summary>
    /// Calibration360View.xaml 的交互逻辑
    /// </summary>
    public partial class Calibration360View : System.Windows.Window
    {
        /// <summary>
        /// Exposed publicly, so code holding this window reaches the same view model that serves as
        /// DataContext.
        /// </summary>
        public Calibration360ViewModel Calibration360VM;

        public Calibration360View(string devId,int channel,CalibrationType type)
        {
            this.InitializeComponent();
            Calibration360VM = new Calibration360ViewModel(devId, channel);
            Calibration360VM.Window = this;
            this.DataContext = Calibration360VM;
            this.MouseDown += delegate(object a, MouseButtonEventArgs b)
            {
                // DragMove throws InvalidOperationException unless the left button is pressed; the
                // catch absorbs that for other buttons.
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
            DragMove();
        }

        private void Thumb_DragDelta_F(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            // A rejected step is dropped whole rather than clamped, so a fast drag toward an edge
            // can stop the thumb short of it; all four handlers use the TopLeft rule.
            if (!CheckPostion360(sender, e, PositionType.TopLeft))
            {
                return;
            }
            // The thumb moves by the same delta the check validated, so the accepted position is
            // exactly the one tested.
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            // Only the front group's lines are redrawn here; the other handlers each redraw their
            // own group.
            DrawLineF();
        }
        private void Thumb_DragDelta_R(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            if (!CheckPostion360(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLineR();
        }
        private void Thumb_DragDelta_B(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            if (!CheckPostion360(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLineB();
        }
        private void Thumb_DragDelta_L(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            if (!CheckPostion360(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLineL();
        }

        /// <summary>
        /// 判断鱼眼位置坐标在画板是否越界
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool CheckPostion360(object sender, DragDeltaEventArgs e, PositionType type)
        {
            // e.Source is cast directly to Thumb, so these handlers must only receive events from
            // Thumb elements or the cast throws.
            Thumb thumb = (Thumb)(e.Source as UIElement);
            double x = Canvas.GetLeft(thumb) + e.HorizontalChange;
            double y = Canvas.GetTop(thumb) + e.VerticalChange;
            // Allowed overhang past the window: 8 pixels at the bottom, or 12 when the thumb
            // carries any Tag, and 5 at the right.
            int buttom = 8;
            int rightwidth = 5;
            if (thumb.Tag!=null)
            {
                buttom = 12;
            }
            if (type == PositionType.TopLeft)//左上
            {
                // TopLeft tests the thumb's far edges with >=; for example, window Width 800 and
                // thumb Width 10 give a limit of 805, so x 796 (806) is refused while x 794 (804)
                // passes.
                if (x < 0
                    || (x + thumb.Width >= this.Width + rightwidth)
                    || y < 0
                    || (y + thumb.Height >= this.Height + buttom))
                {
                    return false;
                }
            }
            else if (type == PositionType.TopRight)//右上
            {
                // The other corner types test the point itself instead of the far edge on the axis
                // that corner lies on (x for right-hand types, y for bottom types), using strict
                // >.
                if (x < 0
                    || x > this.Width + rightwidth
                    || y < 0
                    || y + thumb.Height > this.Height + buttom)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomLeft)//左下
            {
                if (x < 0
                    || (x + thumb.Width > this.Width + rightwidth)
                    || y < 0
                    || y > this.Height + buttom)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomRight)//右下
            {
                if (x < 0
                    || x > this.Width + rightwidth
                    || y < 0
                    || y > this.Height + buttom)
                {
                    return false;
                }
            }
            // Any type not matched above falls through and is accepted.
            return true;
        }

        /// <summary>
        /// 绘制线段，坐标转换
        /// </summary>
        public void DrawLineF()
        {
            //线段
            SetLineXY(front_p1_p2, this.thumb_front_p1, this.thumb_front_p2);
            // Each group forms two closed quadrilaterals, p1-p2-p4-p3 and p5-p6-p8-p7, joined at
            // the thumbs' top-left corners rather than their centres.
            SetLineXY(front_p2_p4, this.thumb_front_p2, this.thumb_front_p4);
            SetLineXY(front_p3_p4, this.thumb_front_p3, this.thumb_front_p4);
            SetLineXY(front_p1_p3, this.thumb_front_p1, this.thumb_front_p3);
            SetLineXY(front_p5_p6, this.thumb_front_p5, this.thumb_front_p6);
            SetLineXY(front_p6_p8, this.thumb_front_p6, this.thumb_front_p8);
            SetLineXY(front_p7_p8, this.thumb_front_p7, this.thumb_front_p8);
            SetLineXY(front_p5_p7, this.thumb_front_p5, this.thumb_front_p7);
        }
        public void DrawLineR()
        {
            //线段
            SetLineXY(right_p1_p2, this.thumb_right_p1, this.thumb_right_p2);
            SetLineXY(right_p2_p4, this.thumb_right_p2, this.thumb_right_p4);
            SetLineXY(right_p3_p4, this.thumb_right_p3, this.thumb_right_p4);
            SetLineXY(right_p1_p3, this.thumb_right_p1, this.thumb_right_p3);
            SetLineXY(right_p5_p6, this.thumb_right_p5, this.thumb_right_p6);
            SetLineXY(right_p6_p8, this.thumb_right_p6, this.thumb_right_p8);
            SetLineXY(right_p7_p8, this.thumb_right_p7, this.thumb_right_p8);
            SetLineXY(right_p5_p7, this.thumb_right_p5, this.thumb_right_p7);
        }
        public void DrawLineB()
        {
            //线段
            SetLineXY(behind_p1_p2, this.thumb_behind_p1, this.thumb_behind_p2);
            SetLineXY(behind_p2_p4, this.thumb_behind_p2, this.thumb_behind_p4);
            SetLineXY(behind_p3_p4, this.thumb_behind_p3, this.thumb_behind_p4);
            SetLineXY(behind_p1_p3, this.thumb_behind_p1, this.thumb_behind_p3);
            SetLineXY(behind_p5_p6, this.thumb_behind_p5, this.thumb_behind_p6);
            SetLineXY(behind_p6_p8, this.thumb_behind_p6, this.thumb_behind_p8);
            SetLineXY(behind_p7_p8, this.thumb_behind_p7, this.thumb_behind_p8);
            SetLineXY(behind_p5_p7, this.thumb_behind_p5, this.thumb_behind_p7);
        }
        public void DrawLineL()
        {
            //线段
            SetLineXY(left_p1_p2, this.thumb_left_p1, this.thumb_left_p2);
            SetLineXY(left_p2_p4, this.thumb_left_p2, this.thumb_left_p4);
            SetLineXY(left_p3_p4, this.thumb_left_p3, this.thumb_left_p4);
            SetLineXY(left_p1_p3, this.thumb_left_p1, this.thumb_left_p3);
            SetLineXY(left_p5_p6, this.thumb_left_p5, this.thumb_left_p6);
            SetLineXY(left_p6_p8, this.thumb_left_p6, this.thumb_left_p8);
            SetLineXY(left_p7_p8, this.thumb_left_p7, this.thumb_left_p8);
            SetLineXY(left_p5_p7, this.thumb_left_p5, this.thumb_left_p7);
        }

        /// <summary>
        /// Copies both thumbs' Canvas.Left/Top into the line's end points; a thumb with no
        /// Canvas.Left or Canvas.Top set yields NaN, and any exception is swallowed.
        /// </summary>
        private void SetLineXY(System.Windows.Shapes.Line line, UIElement thumb1, UIElement thumb2)
        {
            try
            {
                // Coordinates are assigned one at a time, so a failure partway leaves the earlier
                // ends already updated.
                line.X1 = Canvas.GetLeft(thumb1);
                line.X2 = Canvas.GetLeft(thumb2);
                line.Y1 = Canvas.GetTop(thumb1);
                line.Y2 = Canvas.GetTop(thumb2);
            }
            catch (Exception)
            {
            }
        }
    }
}
