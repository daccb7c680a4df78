/*
 * Runs a calibration editor window whose drag handles (Thumbs on a Canvas) and connecting Line
 * shapes edit the geometry held by a BsdCalibrationViewModel built from a device id, channel and
 * calibration type. Each drag handler checks the proposed position against the window's size with
 * CheckPostion or CheckPostionHR and returns without changes if it fails. Otherwise it either
 * moves the thumb with Canvas.SetLeft/SetTop or shifts rectangle and point values on the view
 * model, then calls a DrawLine variant. That redraw must come last, because SetLineXY copies the
 * thumbs' current Canvas positions into line endpoints. Separate thumb and line sets exist for the
 * plain, "_rf", "HR" and "YZ" groups, each with its own handlers and redraw method, while the vm
 * field and DataContext hold one shared view-model instance.
 */
using NewClientWpf.Infrastructure;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// Interaction logic for BsdCalibrationView.xaml
    /// </summary>
    public partial class BsdCalibrationView : Window
    {
        /// <summary>
        /// Holds the same view model that becomes DataContext; it is assigned at the end of the
        /// constructor, and the corner handlers and MoveAllThumb read it.
        /// </summary>
        private NewClientWpf.Modules.Device.ViewModel.AiParamConfig.BsdCalibrationViewModel vm = null;
        public BsdCalibrationView(string devId,int channel,CalibrationType type)
        {
            this.InitializeComponent();
            // The device id, channel and calibration type are passed straight through; this window
            // keeps no copy of them.
            NewClientWpf.Modules.Device.ViewModel.AiParamConfig.BsdCalibrationViewModel viewModel = new NewClientWpf.Modules.Device.ViewModel.AiParamConfig.BsdCalibrationViewModel(devId, channel, type);
            // Gives the view model a reference back to this window before the window's bindings
            // see it through DataContext.
            viewModel.Window = this;
            this.DataContext = viewModel;
            // A press anywhere on the window drags it. DragMove throws when the left button is not
            // the one held, for example on a right click, and the empty catch makes such presses
            // do nothing.
            this.MouseDown += (a, b) =>   
            {
                try
                {
                    this.DragMove();
                }
                catch (Exception)
                {

                }
            };
            this.Loaded += MainWindow_Loaded;
            vm = viewModel;
           
        }
       

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Handles the top-left corner of the plain rectangle: the origin moves by the drag while
        /// width and height shrink by the same amount, so the opposite corner stays put. This
        /// handler changes only view-model values and does not reposition the thumb itself before
        /// DrawLine reads Canvas positions.
        /// </summary>
        private void Thumb_DragDeltaNWSE(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            // Math.Round with no mode rounds halves to even, so a change of 2.5 gives 2, 3.5 gives
            // 4 and -1.4 gives -1; the position check below still uses the unrounded change.
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange,0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            // Example: dragging 5 right and 3 down turns x0=100, y0=50, width 200, height 120 into
            // x0=105, y0=53, width 195, height 117.
            vm.CurrParam.bsd_calibration_x0 = vm.CurrParam.bsd_calibration_x0 + dx;
            vm.CurrParam.bsd_calibration_y0 = vm.CurrParam.bsd_calibration_y0 + dy;
            vm.RecWidth = vm.RecWidth - dx;
            vm.RecHeight = vm.RecHeight - dy;
            DrawLine();
        }

        /// <summary>
        /// Same top-left corner logic as Thumb_DragDeltaNWSE, applied to the "_rf" origin, width
        /// and height and redrawn with DrawLine_rf.
        /// </summary>
        private void Thumb_DragDeltaNWSE_rf(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange,0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            vm.CurrParam.bsd_calibration_x0_rf = vm.CurrParam.bsd_calibration_x0_rf + dx;
            vm.CurrParam.bsd_calibration_y0_rf = vm.CurrParam.bsd_calibration_y0_rf + dy;
            vm.RecWidth_rf = vm.RecWidth_rf - dx;
            vm.RecHeight_rf = vm.RecHeight_rf - dy;
            DrawLine_rf();
        }

        /// <summary>
        /// Handles the bottom-left corner: x0 and width move against each other as on the left
        /// edge, while the bottom edge (RecLeftBottonY) and height follow dy. Example: dx=-4, dy=6
        /// gives x0-4, width+4, RecLeftBottonY+6, height+6; y0 is untouched.
        /// </summary>
        private void Thumb_DragDeltaNESW(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }
            vm.CurrParam.bsd_calibration_x0 = vm.CurrParam.bsd_calibration_x0 + dx;
            vm.RecLeftBottonY = vm.RecLeftBottonY + dy;
            vm.RecWidth = vm.RecWidth - dx;
            vm.RecHeight = vm.RecHeight + dy;
            DrawLine();
        }

        /// <summary>
        /// Handles the top-right corner: y0 and height move against each other as on the top edge,
        /// while RecRightUpX and width both grow by dx; x0 is untouched.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }
            vm.CurrParam.bsd_calibration_y0 = vm.CurrParam.bsd_calibration_y0 + dy;
            vm.RecRightUpX = vm.RecRightUpX + dx;
            vm.RecWidth = vm.RecWidth + dx;
            vm.RecHeight = vm.RecHeight - dy;
            DrawLine();
        }


        /// <summary>
        /// Handles the bottom-right corner: only the far edges (RecLeftBottonY, RecRightUpX) and
        /// the size change, each by the drag amount, so x0 and y0 keep the top-left corner fixed.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }
            vm.RecLeftBottonY = vm.RecLeftBottonY + dy;
            vm.RecRightUpX = vm.RecRightUpX + dx;
            vm.RecWidth = vm.RecWidth + dx;
            vm.RecHeight = vm.RecHeight + dy;
            DrawLine();
        }

        /// <summary>
        /// Bottom-left corner logic of Thumb_DragDeltaNESW, applied to the "_rf" values.
        /// </summary>
        private void Thumb_DragDeltaNESW_rf(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }
            vm.CurrParam.bsd_calibration_x0_rf = vm.CurrParam.bsd_calibration_x0_rf + dx;
            vm.RecLeftBottonY_rf = vm.RecLeftBottonY_rf + dy;
            vm.RecWidth_rf = vm.RecWidth_rf - dx;
            vm.RecHeight_rf = vm.RecHeight_rf + dy;

            DrawLine_rf();
        }

        /// <summary>
        /// Top-right corner logic of Thumb_DragDeltaNESW_RightUp, applied to the "_rf" values.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp_rf(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }
            vm.CurrParam.bsd_calibration_y0_rf = vm.CurrParam.bsd_calibration_y0_rf + dy;
            vm.RecRightUpX_rf = vm.RecRightUpX_rf + dx;
            vm.RecWidth_rf = vm.RecWidth_rf + dx;
            vm.RecHeight_rf = vm.RecHeight_rf - dy;
            DrawLine_rf();
        }


        /// <summary>
        /// Bottom-right corner logic of Thumb_DragDeltaNESW_RightBotton, applied to the "_rf"
        /// values; x0_rf and y0_rf stay as they are.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton_rf(object sender, DragDeltaEventArgs e)
        {
            Thumb t = e.Source as Thumb;
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }
            vm.RecLeftBottonY_rf = vm.RecLeftBottonY_rf + dy;
            vm.RecRightUpX_rf = vm.RecRightUpX_rf + dx;
            vm.RecWidth_rf = vm.RecWidth_rf + dx;
            vm.RecHeight_rf = vm.RecHeight_rf + dy;
            DrawLine_rf();
        }

        /// <summary>
        /// Bounds check for the HR and YZ thumbs: x and y are the thumb's proposed Canvas position
        /// after this drag step, and it returns false when that position leaves the area from 0 to
        /// the window's Width plus 5 and Height plus a vertical allowance. Every caller in this
        /// class passes TopLeft.
        /// </summary>
        private Boolean CheckPostionHR(object sender, DragDeltaEventArgs e, PositionType type)
        {
            Thumb t = e.Source as Thumb;
            Double x = Canvas.GetLeft(t) + e.HorizontalChange;
            Double y = Canvas.GetTop(t) + e.VerticalChange;
            Int32 TopH = 8;
            Int32 TopB = 5;
            // Any non-null Tag raises the vertical allowance from 8 to 12, whatever the tag holds.
            if (t.Tag != null)
            {
                TopH = 12;
            }


            // TopLeft requires the whole thumb to fit. Example: with window Width 800, thumb Width
            // 10 and Tag null, x must keep x+10 below 805, so x up to about 794 passes.
            if (type == PositionType.TopLeft)
            {
                //控件位置判断,不能超出框图右边和底部
                if (x < 0 || x + t.Width >= this.Width + TopB || y < 0 || y + t.Height >= this.Height + TopH)
                {
                    return false;
                }
            }
            else if (type == PositionType.TopRight)
            {
                if (x < 0 || x > this.Width + TopB ||  y < 0 || y + t.Height > this.Height + TopH)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomLeft)
            {
                if (x < 0 || x + t.Width > this.Width + TopB || y<0 || y > this.Height + TopH)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomRight)
            {
                if (x < 0 || x > this.Width + TopB || y<0 ||y > this.Height + TopH)
                 {
                    return false;
                }
            }
            // A PositionType that matches none of the branches is never rejected.
            return true;
        }
        /// <summary>
        /// Bounds check for the plain and "_rf" thumbs: the proposed Canvas position after this
        /// step must lie from 0 up to, but not reaching, the window's Width and Height, with no
        /// extra allowance. Which edges also count the thumb's own size depends on the corner type
        /// and on the thumb's Name.
        /// </summary>
        private Boolean CheckPostion(object sender, DragDeltaEventArgs e, PositionType type)
        {
            Thumb t = e.Source as Thumb;
            Double x = Canvas.GetLeft(t) + e.HorizontalChange;
            Double y = Canvas.GetTop(t) + e.VerticalChange;
            // The allowance is zero here, so the limits are exactly the window's Width and Height.
            Int32 TopH = 0;
            String name = t.Name;
            Boolean ifNotH = false;
            // Any Name containing one of these digits anywhere, such as "thumb4" or "thumb3_rf",
            // sets ifNotH, which drops the thumb's Height from the bottom test in the TopLeft and
            // TopRight branches; "thumb2" keeps it.
            if (name.Contains("7") || name.Contains("4") || name.Contains("3") || name.Contains("0"))
            {
                ifNotH = true;
            }

            if (type == PositionType.TopLeft)
            {
                //控件位置判断,不能超出框图右边和底部
                if (ifNotH)
                {
                    // Example: window Height 600, thumb Height 10. A thumb with ifNotH set passes
                    // at y=595, while one without fails there because 595+10 >= 600.
                    if (x < 0 || x + t.Width >= this.Width + TopH || y < 0 || y >= this.Height + TopH)
                    {
                        return false;
                    }

                }
                else
                {
                    if (x < 0 || x + t.Width >= this.Width + TopH || y < 0 || y + t.Height >= this.Height + TopH)
                    {
                        return false;
                    }
                }

            }
            else if (type == PositionType.TopRight)
            {
                if (ifNotH)
                {
                    // TopRight tests only the thumb's left x against the right edge, so the
                    // thumb's width may extend past the window.
                    if (x < 0 || x >= this.Width + TopH || y < 0 || y >= this.Height + TopH)
                    {
                        return false;
                    }

                }
                else
                {
                    if (x < 0 || x >= this.Width + TopH || y < 0 || y + t.Height >= this.Height + TopH)
                    {
                        return false;
                    }
                }

            }
            else if (type == PositionType.BottomLeft)
            {
                // BottomLeft checks the thumb's width on the right edge but never its height,
                // whatever the Name.
                if (x < 0 || x + t.Width >= this.Width + TopH || y < 0 || y >= this.Height + TopH)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomRight)
            {
                // BottomRight ignores both the thumb's width and height, testing only its top-left
                // point.
                if (x < 0 || x >= this.Width + TopH || y < 0 || y >= this.Height + TopH)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves the whole plain shape: the dragged thumb moves by the raw change, and every
        /// alternate point and the far rectangle edges move by the rounded change through
        /// MoveAllThumb.
        /// </summary>
        private void Thumb_DragDeltaAll(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            // The new position is computed before the check, but it is written only if the check
            // passes.
            Double x = Canvas.GetLeft(element) + e.HorizontalChange;
            Double y = Canvas.GetTop(element) + e.VerticalChange;
            
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, x);
            Canvas.SetTop(element, y);
            // These rounded deltas can differ from the raw change by up to half a unit per step,
            // so the dragged thumb and the shifted view-model values may drift apart over a long
            // drag.
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            MoveAllThumb(dx, dy);
            DrawLine();
        }

        /// <summary>
        /// Moves a single plain thumb by the drag change and redraws all plain lines; no view-model
        /// value is touched.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLine();
        }


        /// <summary>
        /// Moves one HR thumb within CheckPostionHR's bounds and reconnects the HR lines.
        /// </summary>
        private void Thumb_DragDeltaHR(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostionHR(sender, e,PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            
            DrawLineHR();
        }
        /// <summary>
        /// Same as Thumb_DragDeltaHR for the "_rf" HR thumbs, redrawn by DrawLine_rf_HR.
        /// </summary>
        private void Thumb_DragDelta_rf_HR(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostionHR(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLine_rf_HR();
        }

        /// <summary>
        /// Same move logic for the YZ thumbs, redrawn by DrawLineYZ.
        /// </summary>
        private void Thumb_DragDeltaYZ(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostionHR(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLineYZ();
        }

        /// <summary>
        /// Same move logic for the "_rf" YZ thumbs, redrawn by DrawLine_rf_YZ.
        /// </summary>
        private void Thumb_DragDelta_rf_YZ(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostionHR(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            DrawLine_rf_YZ();
        }

        /// <summary>
        /// Reconnects the twelve "_rf" HR lines between fixed pairs of thumbs; each call reads the
        /// thumbs' current Canvas positions, so it is only correct after any move has been applied.
        /// </summary>
        public void DrawLine_rf_HR()
        {
            // line1 to line3 chain the four base thumbs; the rest link base1 and base4 through
            // thumb5 to thumb10.
            SetLineXY(line1_Rf_HR, thumb_base1_rf_HR, thumb_base2_rf_HR);
            SetLineXY(line2_Rf_HR, thumb_base2_rf_HR, thumb_base3_rf_HR);
            SetLineXY(line3_Rf_HR, thumb_base3_rf_HR, thumb_base4_rf_HR);
            SetLineXY(line4_Rf_HR, thumb_base1_rf_HR, thumb5_rf_HR);
            SetLineXY(line5_Rf_HR, thumb_base4_rf_HR, thumb6_rf_HR);
            SetLineXY(line6_Rf_HR, thumb5_rf_HR, thumb6_rf_HR);
            SetLineXY(line7_Rf_HR, thumb6_rf_HR, thumb8_rf_HR);
            SetLineXY(line8_Rf_HR, thumb5_rf_HR, thumb7_rf_HR);
            SetLineXY(line9_Rf_HR, thumb7_rf_HR, thumb8_rf_HR);
            SetLineXY(line10_Rf_HR, thumb8_rf_HR, thumb10_rf_HR);
            SetLineXY(line11_Rf_HR, thumb7_rf_HR, thumb9_rf_HR);
            SetLineXY(line12_Rf_HR, thumb9_rf_HR, thumb10_rf_HR);
        }

        /// <summary>
        /// Reconnects the twelve HR lines between their fixed thumb pairs. Line names containing
        /// "line3", "line6" or "line10" also get SetLineXY's margin shift.
        /// </summary>
        public void DrawLineHR()
        {
            SetLineXY(line1_HR, thumb_base1_HR, thumb_base2_HR);
            SetLineXY(line2_HR, thumb_base2_HR, thumb_base3_HR);
            SetLineXY(line3_HR, thumb_base3_HR, thumb_base4_HR);
            SetLineXY(line4_HR, thumb_base4_HR, thumb5_HR);
            SetLineXY(line5_HR, thumb4_HR, thumb5_HR);
            SetLineXY(line6_HR, thumb4_HR, thumb_base1_HR);
            SetLineXY(line7_HR, thumb4_HR, thumb6_HR);
            SetLineXY(line8_HR, thumb5_HR, thumb7_HR);
            SetLineXY(line9_HR, thumb6_HR, thumb7_HR);
            SetLineXY(line10_HR, thumb7_HR, thumb9_HR);
            SetLineXY(line11_HR, thumb6_HR, thumb8_HR);
            SetLineXY(line12_HR, thumb8_HR, thumb9_HR);
        }

        /// <summary>
        /// Reconnects ten YZ lines; this method only updates line1 and line4 to line12.
        /// </summary>
        public void DrawLineYZ()
        {
            SetLineXY(line1_YZ, thumb_base1_YZ, thumb_base4_YZ);
            SetLineXY(line4_YZ, thumb_base4_YZ, thumb5_YZ);
            SetLineXY(line5_YZ, thumb4_YZ, thumb5_YZ);
            SetLineXY(line6_YZ, thumb4_YZ, thumb_base1_YZ);
            SetLineXY(line7_YZ, thumb4_YZ, thumb6_YZ);
            SetLineXY(line8_YZ, thumb5_YZ, thumb7_YZ);
            SetLineXY(line9_YZ, thumb6_YZ, thumb7_YZ);
            SetLineXY(line10_YZ, thumb7_YZ, thumb9_YZ);
            SetLineXY(line11_YZ, thumb6_YZ, thumb8_YZ);
            SetLineXY(line12_YZ, thumb8_YZ, thumb9_YZ);
        }

        /// <summary>
        /// Reconnects ten "_rf" YZ lines: line1 and line4 to line12.
        /// </summary>
        public void DrawLine_rf_YZ()
        {
            SetLineXY(line1_Rf_YZ, thumb_base1_rf_YZ, thumb_base4_rf_YZ);
            SetLineXY(line4_Rf_YZ, thumb_base1_rf_YZ, thumb5_rf_YZ);
            SetLineXY(line5_Rf_YZ, thumb_base4_rf_YZ, thumb6_rf_YZ);
            SetLineXY(line6_Rf_YZ, thumb5_rf_YZ, thumb6_rf_YZ);
            SetLineXY(line7_Rf_YZ, thumb6_rf_YZ, thumb8_rf_YZ);
            SetLineXY(line8_Rf_YZ, thumb5_rf_YZ, thumb7_rf_YZ);
            SetLineXY(line9_Rf_YZ, thumb7_rf_YZ, thumb8_rf_YZ);
            SetLineXY(line10_Rf_YZ, thumb8_rf_YZ, thumb10_rf_YZ);
            SetLineXY(line11_Rf_YZ, thumb7_rf_YZ, thumb9_rf_YZ);
            SetLineXY(line12_Rf_YZ, thumb9_rf_YZ, thumb10_rf_YZ);
        }
        /// <summary>
        /// Shifts the alternate points 1 to 8 and the far rectangle edges by the same whole-unit
        /// delta. x0, y0, width and height stay unchanged, so the rectangle keeps its size and only
        /// its far-edge coordinates move.
        /// </summary>
        private void MoveAllThumb(Int32 x, Int32 y)
        {
            vm.CurrParam.bsd_alt_x1 = vm.CurrParam.bsd_alt_x1 + x;
            vm.CurrParam.bsd_alt_x2 = vm.CurrParam.bsd_alt_x2 + x;
            vm.CurrParam.bsd_alt_x3 = vm.CurrParam.bsd_alt_x3 + x;
            vm.CurrParam.bsd_alt_x4 = vm.CurrParam.bsd_alt_x4 + x;
            vm.CurrParam.bsd_alt_x5 = vm.CurrParam.bsd_alt_x5 + x;
            vm.CurrParam.bsd_alt_x6 = vm.CurrParam.bsd_alt_x6 + x;
            vm.CurrParam.bsd_alt_x7 = vm.CurrParam.bsd_alt_x7 + x;
            vm.CurrParam.bsd_alt_x8 = vm.CurrParam.bsd_alt_x8 + x;

            vm.CurrParam.bsd_alt_y1 = vm.CurrParam.bsd_alt_y1 + y;
            vm.CurrParam.bsd_alt_y2 = vm.CurrParam.bsd_alt_y2 + y;
            vm.CurrParam.bsd_alt_y3 = vm.CurrParam.bsd_alt_y3 + y;
            vm.CurrParam.bsd_alt_y4 = vm.CurrParam.bsd_alt_y4 + y;
            vm.CurrParam.bsd_alt_y5 = vm.CurrParam.bsd_alt_y5 + y;
            vm.CurrParam.bsd_alt_y6 = vm.CurrParam.bsd_alt_y6 + y;
            vm.CurrParam.bsd_alt_y7 = vm.CurrParam.bsd_alt_y7 + y;
            vm.CurrParam.bsd_alt_y8 = vm.CurrParam.bsd_alt_y8 + y;
            // Example: x=3, y=-2 adds 3 to every bsd_alt_x and to RecRightUpX, and subtracts 2
            // from every bsd_alt_y and from RecLeftBottonY.
            vm.RecLeftBottonY = vm.RecLeftBottonY + y;
            vm.RecRightUpX = vm.RecRightUpX + x;
        }

        /// <summary>
        /// The "_rf" counterpart of MoveAllThumb, shifting the "_rf" points and far edges.
        /// </summary>
        private void MoveAllThumb_rf(Int32 x, Int32 y)
        {
            // This local reads the view model from DataContext rather than the field; the
            // constructor sets both to the same instance.
            NewClientWpf.Modules.Device.ViewModel.AiParamConfig.BsdCalibrationViewModel vm =
               (NewClientWpf.Modules.Device.ViewModel.AiParamConfig.BsdCalibrationViewModel)this.DataContext;
            vm.CurrParam.bsd_alt_x1_rf = vm.CurrParam.bsd_alt_x1_rf + x;
            vm.CurrParam.bsd_alt_x2_rf = vm.CurrParam.bsd_alt_x2_rf + x;
            vm.CurrParam.bsd_alt_x3_rf = vm.CurrParam.bsd_alt_x3_rf + x;
            vm.CurrParam.bsd_alt_x4_rf = vm.CurrParam.bsd_alt_x4_rf + x;
            vm.CurrParam.bsd_alt_x5_rf = vm.CurrParam.bsd_alt_x5_rf + x;
            vm.CurrParam.bsd_alt_x6_rf = vm.CurrParam.bsd_alt_x6_rf + x;
            vm.CurrParam.bsd_alt_x7_rf = vm.CurrParam.bsd_alt_x7_rf + x;
            vm.CurrParam.bsd_alt_x8_rf = vm.CurrParam.bsd_alt_x8_rf + x;

            vm.CurrParam.bsd_alt_y1_rf = vm.CurrParam.bsd_alt_y1_rf + y;
            vm.CurrParam.bsd_alt_y2_rf = vm.CurrParam.bsd_alt_y2_rf + y;
            vm.CurrParam.bsd_alt_y3_rf = vm.CurrParam.bsd_alt_y3_rf + y;
            vm.CurrParam.bsd_alt_y4_rf = vm.CurrParam.bsd_alt_y4_rf + y;
            vm.CurrParam.bsd_alt_y5_rf = vm.CurrParam.bsd_alt_y5_rf + y;
            vm.CurrParam.bsd_alt_y6_rf = vm.CurrParam.bsd_alt_y6_rf + y;
            vm.CurrParam.bsd_alt_y7_rf = vm.CurrParam.bsd_alt_y7_rf + y;
            vm.CurrParam.bsd_alt_y8_rf = vm.CurrParam.bsd_alt_y8_rf + y;
            vm.RecLeftBottonY_rf = vm.RecLeftBottonY_rf + y;
            vm.RecRightUpX_rf = vm.RecRightUpX_rf + x;
        }

        /// <summary>
        /// Reconnects the ten plain lines between thumb0 to thumb7 from their current Canvas
        /// positions; line3, line6 and line10 also trigger SetLineXY's margin shift on their end
        /// thumbs.
        /// </summary>
        public void DrawLine()
        {
            SetLineXY(line1, thumb0, thumb1);
            SetLineXY(line2, thumb1, thumb2);
            SetLineXY(line3, thumb0, thumb3);
            SetLineXY(line4, thumb2, thumb3);
            SetLineXY(line5, thumb2, thumb5);
            SetLineXY(line6, thumb3, thumb4);
            SetLineXY(line7, thumb4, thumb5);
            SetLineXY(line8, thumb5, thumb6);
            SetLineXY(line9, thumb6, thumb7);
            SetLineXY(line10, thumb4, thumb7);
        }

        /// <summary>
        /// Moves the whole "_rf" shape the same way Thumb_DragDeltaAll moves the plain one, using
        /// MoveAllThumb_rf and DrawLine_rf.
        /// </summary>
        private void Thumb_DragDelta_RfAll(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            Int32 dx = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            Int32 dy = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());
            MoveAllThumb_rf(dx, dy);
            DrawLine_rf();
        }

        /// <summary>
        /// Moves a single "_rf" thumb and redraws the "_rf" lines.
        /// </summary>
        private void Thumb_DragDelta_rf(object sender, DragDeltaEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            //判断控件位置
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(element, Canvas.GetLeft(element) + e.HorizontalChange);
            Canvas.SetTop(element, Canvas.GetTop(element) + e.VerticalChange);
            // Dragging thumbX_rf moves only that thumb and skips the redraw.
            if (element == thumbX_rf)
            {
            }
            else
            {
                DrawLine_rf();
            }
        }

        /// <summary>
        /// Reconnects the ten "_rf" lines using the same pairs as DrawLine, with "_rf" thumbs.
        /// </summary>
        public void DrawLine_rf()
        {
            SetLineXY(line1_rf, thumb0_rf, thumb1_rf);
            SetLineXY(line2_rf, thumb1_rf, thumb2_rf);
            SetLineXY(line3_rf, thumb0_rf, thumb3_rf);
            SetLineXY(line4_rf, thumb2_rf, thumb3_rf);
            SetLineXY(line5_rf, thumb2_rf, thumb5_rf);
            SetLineXY(line6_rf, thumb3_rf, thumb4_rf);
            SetLineXY(line7_rf, thumb4_rf, thumb5_rf);
            SetLineXY(line8_rf, thumb5_rf, thumb6_rf);
            SetLineXY(line9_rf, thumb6_rf, thumb7_rf);
            SetLineXY(line10_rf, thumb4_rf, thumb7_rf);
        }

        /// <summary>
        /// Copies both thumbs' Canvas Left/Top into the line's endpoints. Any exception, such as a
        /// non-Thumb element or a line without a Name, is swallowed, so endpoints already set stay
        /// set and the method returns.
        /// </summary>
        private void SetLineXY(Line line, UIElement thumb1, UIElement thumb2)
        {
            try
            {
                line.X1 = Canvas.GetLeft(thumb1);
                line.X2 = Canvas.GetLeft(thumb2);
                line.Y1 = Canvas.GetTop(thumb1);
                line.Y2 = Canvas.GetTop(thumb2);
                // Matching is by substring, so "line3_rf", "line6_HR" and "line10_Rf_YZ" all
                // qualify. A negative top margin offsets where each end thumb is laid out, while
                // Canvas.GetTop, which the line endpoints use, stays unchanged.
                if (line.Name.Contains("line3") || line.Name.Contains("line6") || line.Name.Contains("line10"))
                {
                    // The first thumb's height sets the offset for both end thumbs; example: a
                    // 12-unit-high thumb1 gives both thumbs a top margin of -12.
                    Double h = ((Thumb)thumb1).Height;
                    ((Thumb)thumb1).Margin = new Thickness
                    {
                        Left = 0,
                        Top = h * -1,
                        Right = 0,
                        Bottom = 0
                    };

                    ((Thumb)thumb2).Margin = new Thickness
                    {
                        Left = 0,
                        Top = h * -1,
                        Right = 0,
                        Bottom = 0
                    };
                    

                }
            }
            catch (Exception)
            {
            }
           
        }
    }
}
