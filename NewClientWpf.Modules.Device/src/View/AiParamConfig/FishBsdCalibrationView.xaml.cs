/*
 * Hosts a draggable calibration window in which Thumb controls on a Canvas act as editable points
 * and Line shapes join them into outline figures. Each DragDelta handler first asks a bounds check
 * (CheckPostion or CheckPostion_Hr) whether the thumb's next Canvas position stays inside the
 * window. It then either moves the thumb itself or adjusts rectangle coordinates and sizes on the
 * shared view model, and finally redraws the lines of the set it belongs to. Sets are told apart
 * by suffix: no suffix, _r/_rf, _l and _b, plus four _hr_ sets of ten points each. Line endpoints
 * are only ever read back from Canvas.Left and Canvas.Top, so lines change only when a DrawLine
 * method runs.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// FishBsdCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class FishBsdCalibrationView : Window
    {

        /// <summary>
        /// View model built in the constructor; the same object is also the DataContext, and the
        /// corner and MoveAllThumb handlers write coordinates and sizes straight into it.
        /// </summary>
        FishBsdCalibrationViewModel vm;
        /// <summary>
        /// devId, channel and type go unchanged to the view model; nothing else in this window
        /// reads them.
        /// </summary>
        public FishBsdCalibrationView(string devId, int channel, CalibrationType type)
        {
            InitializeComponent();
            var data = new FishBsdCalibrationViewModel(devId, channel, type);
            // Window is set before DataContext is assigned, so the back-reference is already in
            // place when bindings first read the view model.
            data.Window = this;
            DataContext = data;
            // Any mouse button pressed on the window starts a window drag; DragMove throws
            // InvalidOperationException when the left button is not down, for example on a right
            // click, and the empty catch turns that into a no-op.
            this.MouseDown += delegate { try { DragMove(); } catch (Exception) { } };
            this.Loaded += MainWindow_Loaded;
            this.vm = data;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Moves one point of the _hr_f set by the raw drag delta and rewires that set's twelve
        /// lines. The bounds check runs on the would-be position, so a drag that would leave the
        /// window is dropped whole rather than clamped: at Left 5 a delta of -8 gives -3 and the
        /// thumb does not move.
        /// </summary>
        private void Thumb_DragDelta_hr_f(object sender, DragDeltaEventArgs e)
        {
            // e.Source is the dragged control; CheckPostion_Hr casts it to Thumb, so this handler
            // must only be attached to Thumb controls.
            UIElement thumb1 = e.Source as UIElement;

            // Every _hr handler passes TopLeft, so the thumb's full width and height must fit
            // inside the window plus the allowance added in CheckPostion_Hr.
            if (!CheckPostion_Hr(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // Canvas.Left and Canvas.Top must already be set on the thumb; if either is unset
            // GetLeft/GetTop return NaN, the sum stays NaN and the thumb has no usable position.
            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            // Lines only follow a thumb when redrawn, so this call has to come after the position
            // update.
            DrawLine_hr_f();
        }
        /// <summary>
        /// Same as the _hr_f handler for the _hr_b set: a drag of (+4, -2) on a thumb at (50, 30)
        /// is checked at (54, 28) and, if it fits, the thumb moves there and the set's lines are
        /// redrawn.
        /// </summary>
        private void Thumb_DragDelta_hr_b(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion_Hr(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            DrawLine_hr_b();
        }

        /// <summary>
        /// Same move-then-redraw rule for the _hr_l set; the check uses TopLeft as for the other
        /// _hr sets.
        /// </summary>
        private void Thumb_DragDelta_hr_l(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            if (!CheckPostion_Hr(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            DrawLine_hr_l();
        }
        /// <summary>
        /// Same move-then-redraw rule for the _hr_r set.
        /// </summary>
        private void Thumb_DragDelta_hr_r(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            if (!CheckPostion_Hr(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            DrawLine_hr_r();
        }

        /// <summary>
        /// Joins the ten _hr_f thumbs with twelve lines: 1-2-3-4 together with 1-5, 4-6 and 5-6
        /// closes a six-sided ring, then 5-6-8-7 and 7-8-10-9 form two quadrilaterals, each sharing
        /// one edge with the figure before it.
        /// </summary>
        public void DrawLine_hr_f()
        {
            SetLineXY(this.line1_hr_f, thumb1_hr_f, thumb2_hr_f);
            SetLineXY(this.line2_hr_f, thumb2_hr_f, thumb3_hr_f);
            SetLineXY(this.line3_hr_f, thumb3_hr_f, thumb4_hr_f);
            SetLineXY(this.line4_hr_f, thumb1_hr_f, thumb5_hr_f);
            SetLineXY(this.line5_hr_f, thumb4_hr_f, thumb6_hr_f);

            // Edge 5-6 closes the ring and is reused as the first side of the next quadrilateral
            // 5-6-8-7; 7-9 starts the last one.
            SetLineXY(this.line6_hr_f, thumb5_hr_f, thumb6_hr_f);
            SetLineXY(this.line7_hr_f, thumb6_hr_f, thumb8_hr_f);
            SetLineXY(this.line8_hr_f, thumb5_hr_f, thumb7_hr_f);
            SetLineXY(this.line9_hr_f, thumb7_hr_f, thumb8_hr_f);
            SetLineXY(this.line10_hr_f, thumb7_hr_f, thumb9_hr_f);

            // These two lines close the final quadrilateral 7-8-10-9.
            SetLineXY(this.line11_hr_f, thumb8_hr_f, thumb10_hr_f);
            SetLineXY(this.line12_hr_f, thumb9_hr_f, thumb10_hr_f);
        }
        /// <summary>
        /// Same twelve-edge layout applied to the _hr_l thumbs and lines; each set owns its own
        /// edge list, so editing one leaves the other figures unchanged.
        /// </summary>
        public void DrawLine_hr_l()
        {
            SetLineXY(this.line1_hr_l, thumb1_hr_l, thumb2_hr_l);
            SetLineXY(this.line2_hr_l, thumb2_hr_l, thumb3_hr_l);
            SetLineXY(this.line3_hr_l, thumb3_hr_l, thumb4_hr_l);
            SetLineXY(this.line4_hr_l, thumb1_hr_l, thumb5_hr_l);
            SetLineXY(this.line5_hr_l, thumb4_hr_l, thumb6_hr_l);

            SetLineXY(this.line6_hr_l, thumb5_hr_l, thumb6_hr_l);
            SetLineXY(this.line7_hr_l, thumb6_hr_l, thumb8_hr_l);
            SetLineXY(this.line8_hr_l, thumb5_hr_l, thumb7_hr_l);
            SetLineXY(this.line9_hr_l, thumb7_hr_l, thumb8_hr_l);
            SetLineXY(this.line10_hr_l, thumb7_hr_l, thumb9_hr_l);

            SetLineXY(this.line11_hr_l, thumb8_hr_l, thumb10_hr_l);
            SetLineXY(this.line12_hr_l, thumb9_hr_l, thumb10_hr_l);
        }
        /// <summary>
        /// Same twelve-edge layout for the _hr_r thumbs and lines.
        /// </summary>
        public void DrawLine_hr_r()
        {
            SetLineXY(this.line1_hr_r, thumb1_hr_r, thumb2_hr_r);
            SetLineXY(this.line2_hr_r, thumb2_hr_r, thumb3_hr_r);
            SetLineXY(this.line3_hr_r, thumb3_hr_r, thumb4_hr_r);
            SetLineXY(this.line4_hr_r, thumb1_hr_r, thumb5_hr_r);
            SetLineXY(this.line5_hr_r, thumb4_hr_r, thumb6_hr_r);

            SetLineXY(this.line6_hr_r, thumb5_hr_r, thumb6_hr_r);
            SetLineXY(this.line7_hr_r, thumb6_hr_r, thumb8_hr_r);
            SetLineXY(this.line8_hr_r, thumb5_hr_r, thumb7_hr_r);
            SetLineXY(this.line9_hr_r, thumb7_hr_r, thumb8_hr_r);
            SetLineXY(this.line10_hr_r, thumb7_hr_r, thumb9_hr_r);

            SetLineXY(this.line11_hr_r, thumb8_hr_r, thumb10_hr_r);
            SetLineXY(this.line12_hr_r, thumb9_hr_r, thumb10_hr_r);
        }

        /// <summary>
        /// Same twelve-edge layout for the _hr_b thumbs and lines.
        /// </summary>
        public void DrawLine_hr_b()
        {
            SetLineXY(this.line1_hr_b, thumb1_hr_b, thumb2_hr_b);
            SetLineXY(this.line2_hr_b, thumb2_hr_b, thumb3_hr_b);
            SetLineXY(this.line3_hr_b, thumb3_hr_b, thumb4_hr_b);
            SetLineXY(this.line4_hr_b, thumb1_hr_b, thumb5_hr_b);
            SetLineXY(this.line5_hr_b, thumb4_hr_b, thumb6_hr_b);

            SetLineXY(this.line6_hr_b, thumb5_hr_b, thumb6_hr_b);
            SetLineXY(this.line7_hr_b, thumb6_hr_b, thumb8_hr_b);
            SetLineXY(this.line8_hr_b, thumb5_hr_b, thumb7_hr_b);
            SetLineXY(this.line9_hr_b, thumb7_hr_b, thumb8_hr_b);
            SetLineXY(this.line10_hr_b, thumb7_hr_b, thumb9_hr_b);

            SetLineXY(this.line11_hr_b, thumb8_hr_b, thumb10_hr_b);
            SetLineXY(this.line12_hr_b, thumb9_hr_b, thumb10_hr_b);
        }
        /// <summary>
        /// 发生框左上角移动改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDeltaNWSE(object sender, DragDeltaEventArgs e)
        {
            // Top-left corner handle of the unsuffixed rectangle; the thumb is not moved here with
            // Canvas.SetLeft/SetTop. Instead the origin in CurrParam moves by the drag and the
            // size shrinks by the same amount, so the right and bottom edges stay where they are.
            UIElement thumb1 = e.Source as UIElement;
            // Math.Round without a mode uses banker's rounding: 2.5 becomes 2, 3.5 becomes 4 and
            // 0.4 becomes 0, so any delta under 0.5 in magnitude yields an offset of 0.
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            // The rounded double is already whole, so the trip through its string form into an int
            // loses nothing.
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            // The check uses the unrounded delta, so a drag can pass or fail on fractions that the
            // offsets above have already dropped.
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // Adding to x0 and subtracting from RecWidth keeps x0 + RecWidth fixed: from x0 100
            // and width 200 a drag of +10 gives 110 and 190, with the right edge still at 300.
            vm.CurrParam.bsd_calibration_x0_fish_f = vm.CurrParam.bsd_calibration_x0_fish_f + xOffset;
            // Same pairing for the vertical side: y0 grows by the offset and RecHeight below
            // shrinks by it, so y0 + RecHeight is unchanged.
            vm.CurrParam.bsd_calibration_y0_fish_f = vm.CurrParam.bsd_calibration_y0_fish_f + yOffect; ;
            vm.RecWidth = vm.RecWidth - xOffset;
            vm.RecHeight = vm.RecHeight - yOffect;
            DrawLine();
        }

        /// <summary>
        /// 发生框左上角移动改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDeltaNWSE_b(object sender, DragDeltaEventArgs e)
        {
            // Top-left corner rule for the _b rectangle, writing the _fish_b origin and
            // RecWidth_fish_b/RecHeight_fish_b. From origin (40, 20) and size 120x80, a drag of
            // (-6, +4) gives origin (34, 24) and size 126x76.
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // Origin offset and size change must stay paired; updating only one of them would move
            // the opposite edge as well.
            vm.CurrParam.bsd_calibration_x0_fish_b = vm.CurrParam.bsd_calibration_x0_fish_b + xOffset;
            vm.CurrParam.bsd_calibration_y0_fish_b = vm.CurrParam.bsd_calibration_y0_fish_b + yOffect; ;
            vm.RecWidth_fish_b = vm.RecWidth_fish_b - xOffset;
            vm.RecHeight_fish_b = vm.RecHeight_fish_b - yOffect;
            DrawLine_fish_b();
        }

        private void Thumb_DragDeltaNWSE_r(object sender, DragDeltaEventArgs e)
        {
            // Top-left corner rule for the _r rectangle: a drag of (+3, +3) from origin (10, 10)
            // and size 50x50 gives origin (13, 13) and size 47x47.
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_r = vm.CurrParam.bsd_calibration_x0_fish_r + xOffset;
            vm.CurrParam.bsd_calibration_y0_fish_r = vm.CurrParam.bsd_calibration_y0_fish_r + yOffect; ;
            vm.RecWidth_fish_r = vm.RecWidth_fish_r - xOffset;
            vm.RecHeight_fish_r = vm.RecHeight_fish_r - yOffect;
            DrawLine_fish_r();
        }

        private void Thumb_DragDeltaNWSE_l(object sender, DragDeltaEventArgs e)
        {
            // Top-left corner rule for the _l rectangle, with the redraw going to the _l figure.
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_l = vm.CurrParam.bsd_calibration_x0_fish_l + xOffset;
            vm.CurrParam.bsd_calibration_y0_fish_l = vm.CurrParam.bsd_calibration_y0_fish_l + yOffect; ;
            vm.RecWidth_fish_l = vm.RecWidth_fish_l - xOffset;
            vm.RecHeight_fish_l = vm.RecHeight_fish_l - yOffect;
            DrawLine_fish_l();
        }

        /// <summary>
        /// 发生框左下角移动改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDeltaNESW(object sender, DragDeltaEventArgs e)
        {
            // Bottom-left corner of the unsuffixed rectangle. A horizontal drag moves the left
            // edge exactly as the top-left handler does, while a vertical drag moves
            // RecLeftBottonY and grows RecHeight by the same amount, so y0, the top edge, is never
            // touched.
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            // BottomLeft makes CheckPostion test the thumb's right edge against the window width
            // but only its top position against the window height.
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_f = vm.CurrParam.bsd_calibration_x0_fish_f + xOffset;
            // Bottom coordinate and height move together: from RecLeftBottonY 300 and height 200 a
            // drag of +5 gives 305 and 205, while y0 stays put.
            vm.RecLeftBottonY = vm.RecLeftBottonY + yOffect;
            vm.RecWidth = vm.RecWidth - xOffset;
            vm.RecHeight = vm.RecHeight + yOffect;
            DrawLine();
        }

        /// <summary>
        /// Top-right corner of the unsuffixed rectangle. A vertical drag moves y0 and shrinks
        /// RecHeight, keeping the bottom edge. A horizontal drag moves RecRightUpX and grows
        /// RecWidth, keeping x0: with width 200 and RecRightUpX 300, a drag of +10 gives 210 and
        /// 310.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_y0_fish_f = vm.CurrParam.bsd_calibration_y0_fish_f + yOffect;
            vm.RecRightUpX = vm.RecRightUpX + xOffset;
            vm.RecWidth = vm.RecWidth + xOffset;
            vm.RecHeight = vm.RecHeight - yOffect;
            DrawLine();
        }

        /// <summary>
        /// Bottom-right corner: neither x0 nor y0 changes. The right and bottom coordinates and
        /// both sizes grow by the drag, so (+4, -3) turns 200x150 into 204x147 and pulls
        /// RecLeftBottonY up by 3.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            // BottomRight only requires the thumb's top-left point to fall inside the window.
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }

            vm.RecLeftBottonY = vm.RecLeftBottonY + yOffect;
            vm.RecRightUpX = vm.RecRightUpX + xOffset;
            vm.RecWidth = vm.RecWidth + xOffset;
            vm.RecHeight = vm.RecHeight + yOffect;
            DrawLine();
        }

        /// <summary>
        /// Bottom-left corner rule for the _r rectangle, using RecLeftBottonY_fish_r and the
        /// _fish_r origin x; the _fish_r y origin stays fixed.
        /// </summary>
        private void Thumb_DragDeltaNESW_r(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_r = vm.CurrParam.bsd_calibration_x0_fish_r + xOffset;
            vm.RecLeftBottonY_fish_r = vm.RecLeftBottonY_fish_r + yOffect;
            vm.RecWidth_fish_r = vm.RecWidth_fish_r - xOffset;
            vm.RecHeight_fish_r = vm.RecHeight_fish_r + yOffect;
            DrawLine_fish_r();
        }
        /// <summary>
        /// Bottom-left corner rule for the _l rectangle: a drag of (-2, +6) from x0 30 and size
        /// 100x60 gives x0 28 and size 102x66.
        /// </summary>
        private void Thumb_DragDeltaNESW_l(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_l = vm.CurrParam.bsd_calibration_x0_fish_l + xOffset;
            vm.RecLeftBottonY_fish_l = vm.RecLeftBottonY_fish_l + yOffect;
            vm.RecWidth_fish_l = vm.RecWidth_fish_l - xOffset;
            vm.RecHeight_fish_l = vm.RecHeight_fish_l + yOffect;
            DrawLine_fish_l();
        }

        /// <summary>
        /// Bottom-left corner rule for the _b rectangle; the redraw goes to the _b figure.
        /// </summary>
        private void Thumb_DragDeltaNESW_b(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_x0_fish_b = vm.CurrParam.bsd_calibration_x0_fish_b + xOffset;
            vm.RecLeftBottonY_fish_b = vm.RecLeftBottonY_fish_b + yOffect;
            vm.RecWidth_fish_b = vm.RecWidth_fish_b - xOffset;
            vm.RecHeight_fish_b = vm.RecHeight_fish_b + yOffect;
            DrawLine_fish_b();
        }

        /// <summary>
        /// Top-right corner rule for the _r rectangle: RecRightUpX_fish_r and RecWidth_fish_r rise
        /// together, while the _fish_r y origin and RecHeight_fish_r move in opposite directions.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp_r(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_y0_fish_r = vm.CurrParam.bsd_calibration_y0_fish_r + yOffect;
            vm.RecRightUpX_fish_r = vm.RecRightUpX_fish_r + xOffset;
            vm.RecWidth_fish_r = vm.RecWidth_fish_r + xOffset;
            vm.RecHeight_fish_r = vm.RecHeight_fish_r - yOffect;
            DrawLine_fish_r();
        }
        /// <summary>
        /// Top-right corner rule for the _l rectangle; x0 of the _l set is left alone.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp_l(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_y0_fish_l = vm.CurrParam.bsd_calibration_y0_fish_l + yOffect;
            vm.RecRightUpX_fish_l = vm.RecRightUpX_fish_l + xOffset;
            vm.RecWidth_fish_l = vm.RecWidth_fish_l + xOffset;
            vm.RecHeight_fish_l = vm.RecHeight_fish_l - yOffect;
            DrawLine_fish_l();
        }

        /// <summary>
        /// Top-right corner rule for the _b rectangle: a drag of (+5, +5) from y0 20 and size 80x40
        /// gives y0 25 and size 85x35.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp_b(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }

            vm.CurrParam.bsd_calibration_y0_fish_b = vm.CurrParam.bsd_calibration_y0_fish_b + yOffect;
            vm.RecRightUpX_fish_b = vm.RecRightUpX_fish_b + xOffset;
            vm.RecWidth_fish_b = vm.RecWidth_fish_b + xOffset;
            vm.RecHeight_fish_b = vm.RecHeight_fish_b - yOffect;
            DrawLine_fish_b();
        }

        /// <summary>
        /// Bottom-right corner rule for the _r rectangle; only the right/bottom coordinates and the
        /// sizes change.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton_r(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }

            vm.RecLeftBottonY_fish_r = vm.RecLeftBottonY_fish_r + yOffect;
            vm.RecRightUpX_fish_r = vm.RecRightUpX_fish_r + xOffset;
            vm.RecWidth_fish_r = vm.RecWidth_fish_r + xOffset;
            vm.RecHeight_fish_r = vm.RecHeight_fish_r + yOffect;
            DrawLine_fish_r();
        }

        /// <summary>
        /// Bottom-right corner rule for the _b rectangle: a drag of (-4, -4) on a 90x90 rectangle
        /// leaves 86x86 with the origin unchanged.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton_b(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }

            vm.RecLeftBottonY_fish_b = vm.RecLeftBottonY_fish_b + yOffect;
            vm.RecRightUpX_fish_b = vm.RecRightUpX_fish_b + xOffset;
            vm.RecWidth_fish_b = vm.RecWidth_fish_b + xOffset;
            vm.RecHeight_fish_b = vm.RecHeight_fish_b + yOffect;
            DrawLine_fish_b();
        }

        /// <summary>
        /// Bottom-right corner rule for the _l rectangle.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton_l(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            int xOffset = Convert.ToInt32(cacheDouble.ToString());
            int yOffect = Convert.ToInt32(cacheVDouble.ToString());
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }

            vm.RecLeftBottonY_fish_l = vm.RecLeftBottonY_fish_l + yOffect;
            vm.RecRightUpX_fish_l = vm.RecRightUpX_fish_l + xOffset;
            vm.RecWidth_fish_l = vm.RecWidth_fish_l + xOffset;
            vm.RecHeight_fish_l = vm.RecHeight_fish_l + yOffect;
            DrawLine_fish_l();
        }

        /// <summary>
        /// Drags the whole unsuffixed figure by one handle. The handle moves on the Canvas by the
        /// raw delta, and the other points move by shifting all eight bsd_alt x/y pairs plus
        /// RecRightUpX and RecLeftBottonY on the view model.
        /// </summary>
        private void Thumb_DragDeltaAll(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // The handle moves by the exact fractional delta while the view-model values get the
            // rounded one: a delta of 3.4 moves the handle 3.4 and the values 3.
            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            var xOffect = Convert.ToInt32(cacheDouble.ToString());
            var yOffect = Convert.ToInt32(cacheVDouble.ToString());
            // Same whole-number offsets are applied to every alternate point, so the figure keeps
            // its shape.
            this.MoveAllThumb(xOffect, yOffect);
            DrawLine();
        }

        /// <summary>
        /// Moves a single point of the unsuffixed figure and redraws its ten lines; unlike the
        /// corner handlers it sets the Canvas position directly and writes nothing to the view
        /// model.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;
          
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
          
            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            DrawLine();
        }
        /// <summary>
        /// 检测边界问题回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="type"></param>
        /// <returns>true:表示可以继续触发移动窗口: false:表示不能继续触发移动窗口</returns>
        bool CheckPostion_Hr(object sender, DragDeltaEventArgs e, PositionType type)
        {
            // Throws InvalidCastException if the source is not a Thumb; a null source gives null,
            // and Canvas.GetLeft then throws ArgumentNullException.
            var currentControl = (Thumb)(e.Source as UIElement);
            // Prospective top-left of the thumb if this delta were applied. If Canvas.Left or Top
            // is unset the value is NaN, every comparison below is false, and the method returns
            // true.
            var xOffect = Canvas.GetLeft(currentControl) + e.HorizontalChange;
            var yOffect = Canvas.GetTop(currentControl) + e.VerticalChange;
            // Writes the prospective position to the console on every drag event.
            Console.WriteLine("xOffect:" + xOffect + " yOffect" + yOffect);

            // Allowance past the window's right and bottom edges: 10 across and 8 down, or 12 down
            // when the thumb has any non-null Tag, whatever its value.
            int offextWidth = 10;
            int offextHeight = 8;
            if (currentControl.Tag != null)
            {
                offextHeight = 12;
            }

            #region 因为长元素(多一个红点)和方元素,导致移动边界参数需要进行区分
            // TopLeft rejects a negative left or top, or a far edge (position plus Width or
            // Height) that reaches the window size plus the allowance. With window width 800 and
            // thumb width 10, x 795 gives 805 < 810 and passes, while x 800 gives 810 and fails.
            if (type == PositionType.TopLeft)//左上角
            {
                //判别条件
                if (xOffect < 0 || xOffect + currentControl.Width >= this.Width + offextWidth || yOffect < 0 || yOffect + currentControl.Height >= this.Height + offextHeight)
                {
                    return false;
                }
            }
            else if (type == PositionType.TopRight)//右上角
            {
                //判别条件
                if (xOffect < 0 || xOffect >= this.Width + offextWidth || yOffect < 0 || yOffect + currentControl.Height >= this.Height + offextHeight)
                {
                    // TopRight tests the thumb's own x rather than its right edge against the
                    // width, but still the full height against the bottom.
                    return false;
                }
            }
            else if (type == PositionType.BottomLeft)//左下角
            {
                //判别条件
                if (xOffect < 0 || xOffect + currentControl.Width >= this.Width + offextWidth || yOffect < 0 || yOffect >= this.Height + offextHeight)
                {
                    // BottomLeft tests the full width against the right side but only the thumb's
                    // top position against the bottom.
                    return false;
                }
            }
            else if (type == PositionType.BottomRight)//右下角
            {
                //判别条件
                if (xOffect < 0 || xOffect >= this.Width + offextWidth || yOffect < 0 || yOffect >= this.Height + offextHeight)
                {
                    // BottomRight tests only the prospective top-left point, each coordinate
                    // against the window size plus its allowance.
                    return false;
                }
            }
            #endregion
            // Reached when no test fails, including for any type other than the four checked
            // above.
            return true;
        }

        /// <summary>
        /// 检测边界问题回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="type"></param>
        /// <returns>true:表示可以继续触发移动窗口: false:表示不能继续触发移动窗口</returns>
        bool CheckPostion(object sender, DragDeltaEventArgs e, PositionType type)
        {
            var currentControl = (Thumb)(e.Source as UIElement);
            var xOffect = Canvas.GetLeft(currentControl) + e.HorizontalChange;
            var yOffect = Canvas.GetTop(currentControl) + e.VerticalChange;
            Console.WriteLine("xOffect:" + xOffect + " yOffect" + yOffect);
            // Any name containing the digit 1 or 0 anywhere counts as endIsRed: thumb0, thumb1,
            // thumb10_hr_f and thumb1_rf all match, while thumb3 and thumbX_b do not.
            string name = currentControl.Name;
            bool endIsRed = false;
            if (name.Contains("1")|| name.Contains("0"))
            {
                endIsRed = true;
            }
            // Unlike CheckPostion_Hr there is no allowance: the limits are the window's Width and
            // Height exactly.
            if (type == PositionType.TopLeft)//左上角
            {
                //判别条件
                if (endIsRed)
                {
                    // For endIsRed thumbs the bottom test uses only the top position, so such a
                    // thumb may extend below the window by up to its own height. The width test
                    // still covers the whole thumb.
                    if (xOffect < 0 || xOffect + currentControl.Width >= this.Width  || yOffect < 0 || yOffect >= this.Height )
                    {
                        return false;
                    }
                }
                else
                {
                    // Thumbs without 1 or 0 in the name must fit entirely inside the window on
                    // both axes.
                    if (xOffect < 0 || xOffect + currentControl.Width >= this.Width  || yOffect < 0 || yOffect + currentControl.Height >= this.Height )
                    {
                        return false;
                    }
                }
              
            }
            else if (type == PositionType.TopRight)//右上角
            {
                //判别条件
                if (endIsRed)
                {
                    // TopRight with endIsRed checks only the top-left point, each coordinate
                    // against the window size.
                    if (xOffect < 0 || xOffect >= this.Width  || yOffect < 0 || yOffect >=this.Height)
                    {
                        return false;
                    }
                }
                else
                {
                    // TopRight without endIsRed still includes the thumb's height in the bottom
                    // test.
                    if (xOffect < 0 || xOffect >= this.Width  || yOffect < 0 || yOffect + currentControl.Height >= this.Height )
                    {
                        return false;
                    }
                }
              
            }
            else if (type == PositionType.BottomLeft)//左下角
            {

                if (endIsRed)
                {
                    // BottomLeft includes the thumb's width in the right-edge test but compares
                    // only its top position with the height.
                    if (xOffect < 0 || xOffect + currentControl.Width >= this.Width  || yOffect < 0 || yOffect >= this.Height )
                    {
                        return false;
                    }
                }
                else
                {
                    if (xOffect < 0 || xOffect + currentControl.Width >= this.Width || yOffect < 0 || yOffect >= this.Height)
                    {
                        return false;
                    }
                }
            }
            else if (type == PositionType.BottomRight)//右下角
            {
                //判别条件
                if (endIsRed)
                {
                    // BottomRight accepts any top-left point inside [0, Width) x [0, Height); the
                    // thumb's size is ignored.
                    if (xOffect < 0 || xOffect >= this.Width  || yOffect < 0 || yOffect >= this.Height )
                    {
                        return false;
                    }
                }
                else
                {
                    if (xOffect < 0 || xOffect >= this.Width  || yOffect < 0 || yOffect >= this.Height )
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// 移动剩余的点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void MoveAllThumb(int x, int y)
        {
            // Shifts all sixteen bsd_alt coordinates of the unsuffixed set by the same
            // whole-number offset: (x1, y1) = (120, 80) with an offset of (5, -2) becomes (125,
            // 78).
            vm.CurrParam.bsd_alt_x1_fish_f = vm.CurrParam.bsd_alt_x1_fish_f + x;
            vm.CurrParam.bsd_alt_x2_fish_f = vm.CurrParam.bsd_alt_x2_fish_f + x;
            vm.CurrParam.bsd_alt_x3_fish_f = vm.CurrParam.bsd_alt_x3_fish_f + x;
            vm.CurrParam.bsd_alt_x4_fish_f = vm.CurrParam.bsd_alt_x4_fish_f + x;
            vm.CurrParam.bsd_alt_x5_fish_f = vm.CurrParam.bsd_alt_x5_fish_f + x;
            vm.CurrParam.bsd_alt_x6_fish_f = vm.CurrParam.bsd_alt_x6_fish_f + x;
            vm.CurrParam.bsd_alt_x7_fish_f = vm.CurrParam.bsd_alt_x7_fish_f + x;
            vm.CurrParam.bsd_alt_x8_fish_f = vm.CurrParam.bsd_alt_x8_fish_f + x;
            vm.CurrParam.bsd_alt_y1_fish_f = vm.CurrParam.bsd_alt_y1_fish_f + y;
            vm.CurrParam.bsd_alt_y2_fish_f = vm.CurrParam.bsd_alt_y2_fish_f + y;
            vm.CurrParam.bsd_alt_y3_fish_f = vm.CurrParam.bsd_alt_y3_fish_f + y;
            vm.CurrParam.bsd_alt_y4_fish_f = vm.CurrParam.bsd_alt_y4_fish_f + y;
            vm.CurrParam.bsd_alt_y5_fish_f = vm.CurrParam.bsd_alt_y5_fish_f + y;
            vm.CurrParam.bsd_alt_y6_fish_f = vm.CurrParam.bsd_alt_y6_fish_f + y;
            vm.CurrParam.bsd_alt_y7_fish_f = vm.CurrParam.bsd_alt_y7_fish_f + y;
            vm.CurrParam.bsd_alt_y8_fish_f = vm.CurrParam.bsd_alt_y8_fish_f + y;

            // RecLeftBottonY and RecRightUpX shift too, while x0, y0, RecWidth and RecHeight are
            // left as they are.
            vm.RecLeftBottonY = vm.RecLeftBottonY + y;
            vm.RecRightUpX = vm.RecRightUpX + x;
        }
        void MoveAllThumb_l(int x, int y)
        {
            // Reads the view model from DataContext instead of the vm field. That is the same
            // object unless DataContext has been replaced, and the cast throws if DataContext
            // holds another type.
            var vm = (FishBsdCalibrationViewModel)this.DataContext;
            // Same sixteen-coordinate shift as MoveAllThumb, applied to the _fish_l values.
            vm.CurrParam.bsd_alt_x1_fish_l = vm.CurrParam.bsd_alt_x1_fish_l + x;
            vm.CurrParam.bsd_alt_x2_fish_l = vm.CurrParam.bsd_alt_x2_fish_l + x;
            vm.CurrParam.bsd_alt_x3_fish_l = vm.CurrParam.bsd_alt_x3_fish_l + x;
            vm.CurrParam.bsd_alt_x4_fish_l = vm.CurrParam.bsd_alt_x4_fish_l + x;
            vm.CurrParam.bsd_alt_x5_fish_l = vm.CurrParam.bsd_alt_x5_fish_l + x;
            vm.CurrParam.bsd_alt_x6_fish_l = vm.CurrParam.bsd_alt_x6_fish_l + x;
            vm.CurrParam.bsd_alt_x7_fish_l = vm.CurrParam.bsd_alt_x7_fish_l + x;
            vm.CurrParam.bsd_alt_x8_fish_l = vm.CurrParam.bsd_alt_x8_fish_l + x;
            vm.CurrParam.bsd_alt_y1_fish_l = vm.CurrParam.bsd_alt_y1_fish_l + y;
            vm.CurrParam.bsd_alt_y2_fish_l = vm.CurrParam.bsd_alt_y2_fish_l + y;
            vm.CurrParam.bsd_alt_y3_fish_l = vm.CurrParam.bsd_alt_y3_fish_l + y;
            vm.CurrParam.bsd_alt_y4_fish_l = vm.CurrParam.bsd_alt_y4_fish_l + y;
            vm.CurrParam.bsd_alt_y5_fish_l = vm.CurrParam.bsd_alt_y5_fish_l + y;
            vm.CurrParam.bsd_alt_y6_fish_l = vm.CurrParam.bsd_alt_y6_fish_l + y;
            vm.CurrParam.bsd_alt_y7_fish_l = vm.CurrParam.bsd_alt_y7_fish_l + y;
            vm.CurrParam.bsd_alt_y8_fish_l = vm.CurrParam.bsd_alt_y8_fish_l + y;

            // Corner coordinates of the _l rectangle follow the same offset.
            vm.RecLeftBottonY_fish_l = vm.RecLeftBottonY_fish_l + y;
            vm.RecRightUpX_fish_l = vm.RecRightUpX_fish_l + x;
        }
        void MoveAllThumb_rf(int x, int y)
        {
            // Same DataContext lookup and sixteen-coordinate shift for the _fish_r values.
            var vm = (FishBsdCalibrationViewModel)this.DataContext;
            vm.CurrParam.bsd_alt_x1_fish_r = vm.CurrParam.bsd_alt_x1_fish_r + x;
            vm.CurrParam.bsd_alt_x2_fish_r = vm.CurrParam.bsd_alt_x2_fish_r + x;
            vm.CurrParam.bsd_alt_x3_fish_r = vm.CurrParam.bsd_alt_x3_fish_r + x;
            vm.CurrParam.bsd_alt_x4_fish_r = vm.CurrParam.bsd_alt_x4_fish_r + x;
            vm.CurrParam.bsd_alt_x5_fish_r = vm.CurrParam.bsd_alt_x5_fish_r + x;
            vm.CurrParam.bsd_alt_x6_fish_r = vm.CurrParam.bsd_alt_x6_fish_r + x;
            vm.CurrParam.bsd_alt_x7_fish_r = vm.CurrParam.bsd_alt_x7_fish_r + x;
            vm.CurrParam.bsd_alt_x8_fish_r = vm.CurrParam.bsd_alt_x8_fish_r + x;
            vm.CurrParam.bsd_alt_y1_fish_r = vm.CurrParam.bsd_alt_y1_fish_r + y;
            vm.CurrParam.bsd_alt_y2_fish_r = vm.CurrParam.bsd_alt_y2_fish_r + y;
            vm.CurrParam.bsd_alt_y3_fish_r = vm.CurrParam.bsd_alt_y3_fish_r + y;
            vm.CurrParam.bsd_alt_y4_fish_r = vm.CurrParam.bsd_alt_y4_fish_r + y;
            vm.CurrParam.bsd_alt_y5_fish_r = vm.CurrParam.bsd_alt_y5_fish_r + y;
            vm.CurrParam.bsd_alt_y6_fish_r = vm.CurrParam.bsd_alt_y6_fish_r + y;
            vm.CurrParam.bsd_alt_y7_fish_r = vm.CurrParam.bsd_alt_y7_fish_r + y;
            vm.CurrParam.bsd_alt_y8_fish_r = vm.CurrParam.bsd_alt_y8_fish_r + y;

            vm.RecLeftBottonY_fish_r = vm.RecLeftBottonY_fish_r + y;
            vm.RecRightUpX_fish_r = vm.RecRightUpX_fish_r + x;
        }
        void MoveAllThumb_b(int x, int y)
        {
            // Same DataContext lookup and sixteen-coordinate shift for the _fish_b values.
            var vm = (FishBsdCalibrationViewModel)this.DataContext;
            vm.CurrParam.bsd_alt_x1_fish_b = vm.CurrParam.bsd_alt_x1_fish_b + x;
            vm.CurrParam.bsd_alt_x2_fish_b = vm.CurrParam.bsd_alt_x2_fish_b + x;
            vm.CurrParam.bsd_alt_x3_fish_b = vm.CurrParam.bsd_alt_x3_fish_b + x;
            vm.CurrParam.bsd_alt_x4_fish_b = vm.CurrParam.bsd_alt_x4_fish_b + x;
            vm.CurrParam.bsd_alt_x5_fish_b = vm.CurrParam.bsd_alt_x5_fish_b + x;
            vm.CurrParam.bsd_alt_x6_fish_b = vm.CurrParam.bsd_alt_x6_fish_b + x;
            vm.CurrParam.bsd_alt_x7_fish_b = vm.CurrParam.bsd_alt_x7_fish_b + x;
            vm.CurrParam.bsd_alt_x8_fish_b = vm.CurrParam.bsd_alt_x8_fish_b + x;
            vm.CurrParam.bsd_alt_y1_fish_b = vm.CurrParam.bsd_alt_y1_fish_b + y;
            vm.CurrParam.bsd_alt_y2_fish_b = vm.CurrParam.bsd_alt_y2_fish_b + y;
            vm.CurrParam.bsd_alt_y3_fish_b = vm.CurrParam.bsd_alt_y3_fish_b + y;
            vm.CurrParam.bsd_alt_y4_fish_b = vm.CurrParam.bsd_alt_y4_fish_b + y;
            vm.CurrParam.bsd_alt_y5_fish_b = vm.CurrParam.bsd_alt_y5_fish_b + y;
            vm.CurrParam.bsd_alt_y6_fish_b = vm.CurrParam.bsd_alt_y6_fish_b + y;
            vm.CurrParam.bsd_alt_y7_fish_b = vm.CurrParam.bsd_alt_y7_fish_b + y;
            vm.CurrParam.bsd_alt_y8_fish_b = vm.CurrParam.bsd_alt_y8_fish_b + y;

            vm.RecLeftBottonY_fish_b = vm.RecLeftBottonY_fish_b + y;
            vm.RecRightUpX_fish_b = vm.RecRightUpX_fish_b + x;
        }
        /// <summary>
        /// 移动中时,实时显示各数据值,方便用户查看
        /// </summary>
        public void DrawLine()
        {
            // Ten lines over thumbs 0-7 form three quadrilaterals chained by shared edges:
            // 0-1-2-3, then 3-2-5-4 sharing edge 2-3, then 4-5-6-7 sharing edge 4-5.
            SetLineXY(this.line1, thumb0, thumb1);
            SetLineXY(this.line2, thumb1, thumb2);
            SetLineXY(this.line3, thumb0, thumb3);
            SetLineXY(this.line4, thumb2, thumb3);
            SetLineXY(this.line5, thumb2, thumb5);

            // Edges 3-4 and 4-5 close the middle quadrilateral; 4-5 is also the first side of the
            // last one.
            SetLineXY(this.line6, thumb3, thumb4);
            SetLineXY(this.line7, thumb4, thumb5);
            SetLineXY(this.line8, thumb5, thumb6);
            SetLineXY(this.line9, thumb6, thumb7);
            SetLineXY(this.line10, thumb4, thumb7);
        }

        /// <summary>
        /// Whole-figure drag for the _rf set: moves the handle by the raw delta, shifts the _fish_r
        /// values by the rounded one via MoveAllThumb_rf, then redraws the _rf lines.
        /// </summary>
        private void Thumb_DragDelta_RfAll(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            var xOffect = Convert.ToInt32(cacheDouble.ToString());
            var yOffect = Convert.ToInt32(cacheVDouble.ToString());
            this.MoveAllThumb_rf(xOffect, yOffect);
            DrawLine_fish_r(false);
        }

        /// <summary>
        /// Whole-figure drag for the _b set, using MoveAllThumb_b and the _b lines.
        /// </summary>
        private void Thumb_DragDelta_bAll(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            var xOffect = Convert.ToInt32(cacheDouble.ToString());
            var yOffect = Convert.ToInt32(cacheVDouble.ToString());
            this.MoveAllThumb_b(xOffect, yOffect);
            DrawLine_fish_b(false);
        }
        /// <summary>
        /// Whole-figure drag for the _l set, using MoveAllThumb_l and the _l lines.
        /// </summary>
        private void Thumb_DragDelta_lAll(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            var cacheDouble = Math.Round(e.HorizontalChange, 0);
            var cacheVDouble = Math.Round(e.VerticalChange, 0);
            var xOffect = Convert.ToInt32(cacheDouble.ToString());
            var yOffect = Convert.ToInt32(cacheVDouble.ToString());
            this.MoveAllThumb_l(xOffect, yOffect);
            DrawLine_fish_l(false);
        }

        /// <summary>
        /// Moves one _rf point by the raw delta without touching the view model.
        /// </summary>
        private void Thumb_DragDelta_rf(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            // Redraw is skipped for thumbX_rf, which is not an endpoint of any line in
            // DrawLine_fish_r, so redrawing would change nothing.
            if (thumb1 != this.thumbX_rf)
            {
                DrawLine_fish_r();
            }
        }
        /// <summary>
        /// Moves one _l point; the redraw is skipped for thumbX_l, which no _l line uses.
        /// </summary>
        private void Thumb_DragDelta_l(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            if (thumb1 != this.thumbX_l)
            {
                DrawLine_fish_l();
            }
        }
        /// <summary>
        /// Moves one _b point; the redraw is skipped for thumbX_b, which no _b line uses.
        /// </summary>
        private void Thumb_DragDelta_b(object sender, DragDeltaEventArgs e)
        {
            UIElement thumb1 = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Canvas.SetLeft(thumb1, Canvas.GetLeft(thumb1) + e.HorizontalChange);
            Canvas.SetTop(thumb1, Canvas.GetTop(thumb1) + e.VerticalChange);
            if (thumb1 != this.thumbX_b)
            {
                DrawLine_fish_b();
            }
        }

        /// <summary>
        /// Same three-quadrilateral layout as DrawLine, over the _rf thumbs and lines.
        /// </summary>
        public void DrawLine_fish_r(bool drawRec = false)
        {
            SetLineXY(this.line1_rf, thumb0_rf, thumb1_rf);
            SetLineXY(this.line2_rf, thumb1_rf, thumb2_rf);
            SetLineXY(this.line3_rf, thumb0_rf, thumb3_rf);
            SetLineXY(this.line4_rf, thumb2_rf, thumb3_rf);
            SetLineXY(this.line5_rf, thumb2_rf, thumb5_rf);

            SetLineXY(this.line6_rf, thumb3_rf, thumb4_rf);
            SetLineXY(this.line7_rf, thumb4_rf, thumb5_rf);
            SetLineXY(this.line8_rf, thumb5_rf, thumb6_rf);
            SetLineXY(this.line9_rf, thumb6_rf, thumb7_rf);
            SetLineXY(this.line10_rf, thumb4_rf, thumb7_rf);
        }
        /// <summary>
        /// Same three-quadrilateral layout over the _l thumbs and lines.
        /// </summary>
        public void DrawLine_fish_l(bool drawRec = false)
        {
            SetLineXY(this.line1_l, thumb0_l, thumb1_l);
            SetLineXY(this.line2_l, thumb1_l, thumb2_l);
            SetLineXY(this.line3_l, thumb0_l, thumb3_l);
            SetLineXY(this.line4_l, thumb2_l, thumb3_l);
            SetLineXY(this.line5_l, thumb2_l, thumb5_l);

            SetLineXY(this.line6_l, thumb3_l, thumb4_l);
            SetLineXY(this.line7_l, thumb4_l, thumb5_l);
            SetLineXY(this.line8_l, thumb5_l, thumb6_l);
            SetLineXY(this.line9_l, thumb6_l, thumb7_l);
            SetLineXY(this.line10_l, thumb4_l, thumb7_l);
        }
        /// <summary>
        /// Same three-quadrilateral layout over the _b thumbs and lines.
        /// </summary>
        public void DrawLine_fish_b(bool drawRec = false)
        {
            SetLineXY(this.line1_b, thumb0_b, thumb1_b);
            SetLineXY(this.line2_b, thumb1_b, thumb2_b);
            SetLineXY(this.line3_b, thumb0_b, thumb3_b);
            SetLineXY(this.line4_b, thumb2_b, thumb3_b);
            SetLineXY(this.line5_b, thumb2_b, thumb5_b);

            SetLineXY(this.line6_b, thumb3_b, thumb4_b);
            SetLineXY(this.line7_b, thumb4_b, thumb5_b);
            SetLineXY(this.line8_b, thumb5_b, thumb6_b);
            SetLineXY(this.line9_b, thumb6_b, thumb7_b);
            SetLineXY(this.line10_b, thumb4_b, thumb7_b);
        }
        /// <summary>
        /// 实时改变坐标点位置
        /// </summary>
        /// <param name="line"></param>
        /// <param name="thumb1"></param>
        /// <param name="thumb2"></param>
        private void SetLineXY(Line line, UIElement thumb1, UIElement thumb2)
        {
            // Endpoints are the thumbs' Canvas.Left/Top values, not their centres; an unset value
            // gives NaN and the line cannot be placed.
            line.X1 = Canvas.GetLeft(thumb1);
            line.X2 = Canvas.GetLeft(thumb2);
            line.Y1 = Canvas.GetTop(thumb1);
            line.Y2 = Canvas.GetTop(thumb2);
            // Contains("line1") also matches line10, line11 and line12 and suffixed names such as
            // line1_rf. So in DrawLine thumbs 0, 1, 4 and 7 get this margin, and in each _hr set
            // thumbs 1, 2, 7, 8, 9 and 10.
            if (line.Name.Contains("line1"))
            {
                // A top margin of minus thumb1's Height draws both thumbs raised by that height,
                // so each thumb's lower edge sits at its Canvas.Top, where the line ends. thumb2
                // gets thumb1's height rather than its own, and both casts throw if either element
                // is not a Thumb.
                var height = ((Thumb)thumb1).Height;
                ((Thumb)thumb1).Margin = new Thickness() { Left = 0, Top = height * -1, Right = 0, Bottom = 0 };
                ((Thumb)thumb2).Margin = new Thickness() { Left = 0, Top = height * -1, Right = 0, Bottom = 0 };
            }
        }
    }
}
