/*
 * Edits two rectangular calibration regions: one stored in the dsm_calibration_* values of the
 * view model's CurrParam, the other in the dsm_calibration_copilot_* values. Each region has
 * corners (x0, y0) and (x1, y1). Drag handlers for the body and for each corner test the dragged
 * thumb's proposed position against the window bounds, then add the rounded drag delta to the
 * coordinates that handle controls. After every change, CheckRec or CheckRec_Copilot recomputes
 * the view model's rectangle location and size from the corners, so crossed corners still give a
 * positive size. No handler moves a thumb on the canvas directly; only view-model values change.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// DsmCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class DsmCalibrationView : Window
    {
        /// <summary>
        /// Kept as a field so the drag handlers can write corner coordinates and rectangle geometry
        /// back to it.
        /// </summary>
        DsmCalibrationViewModel Vm;

        /// <summary>
        /// Builds the view model for the device id, gives it this window and makes it the
        /// DataContext; the window can be dragged with the mouse, and the Loaded handler lays out
        /// thumb1.
        /// </summary>
        public DsmCalibrationView(string devId)
        {
            InitializeComponent();
            Vm = new DsmCalibrationViewModel(devId);
            Vm.Window = this;
            this.DataContext = Vm;

            this.MouseDown += (sender, args) =>
            {
                try
                {
                    this.DragMove();
                }
                catch { }

            };
            this.Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// Runs on Loaded so the window's Width is available. thumb1 becomes a square with side
        /// Width/3 (both dimensions use Width) and is centred. Example: Width 600 and Height 400
        /// give a 200 by 200 square at left 200, top 100.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.thumb1.Width = this.Width/3;
            this.thumb1.Height = this.Width/3;
            Canvas.SetLeft(this.thumb1, (this.Width - this.thumb1.Width) / 2);
            Canvas.SetTop(this.thumb1, (this.Height - this.thumb1.Height) / 2);
            
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.DragMove();
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
        }
        /// <summary>
        /// Moves the whole copilot rectangle. The dragged element's proposed position is checked
        /// twice: first with the size of thumbX_Copilot, then with its own size through
        /// CheckPostion_Copilot. All four corners get the same shift, so the size is kept and only
        /// the location changes. Example: x0 100 and x1 300 with a change of 12.4 become 112 and
        /// 312, still 200 wide.
        /// </summary>
        private void Thumb_DragDeltaAll_Copilot(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;

            double xOffect = Canvas.GetLeft(uIElement) + e.HorizontalChange;
            double yOffect = Canvas.GetTop(uIElement) + e.VerticalChange;

            if (xOffect < 0 || xOffect + this.thumbX_Copilot.Width >= this.Width || yOffect < 0 || yOffect + this.thumbX_Copilot.Height >= this.Height)
            {
                return;
            }
            if (!CheckPostion_Copilot(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // Convert.ToInt32 on a double rounds to the nearest integer and sends halves to even,
            // so 2.5 becomes 2 and 3.5 becomes 4. The fraction is dropped on each event, not
            // carried into the next.
            double xChange = e.HorizontalChange;
            double yChange = e.VerticalChange;
            Vm.CurrParam.dsm_calibration_copilot_y0 = Vm.CurrParam.dsm_calibration_copilot_y0 + Convert.ToInt32(yChange);
            Vm.CurrParam.dsm_calibration_copilot_x0 = Vm.CurrParam.dsm_calibration_copilot_x0 + Convert.ToInt32(xChange);
            Vm.CurrParam.dsm_calibration_copilot_y1 = Vm.CurrParam.dsm_calibration_copilot_y1 + Convert.ToInt32(yChange);
            Vm.CurrParam.dsm_calibration_copilot_x1 = Vm.CurrParam.dsm_calibration_copilot_x1 + Convert.ToInt32(xChange);
           
            CheckRec_Copilot();
        }
       
        /// <summary>
        /// Top-left corner handle for the copilot region: moves only x0 and y0, leaving the
        /// opposite corner fixed.
        /// </summary>
        private void Thumb_DragDeltaNWSE_Copilot(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            // Math.Round with 0 digits also rounds halves to even, and the result is converted
            // back to int through a string. A delta smaller than 0.5 in magnitude becomes 0 and
            // leaves the corner where it is.
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange,0).ToString());
            int yOffect =Convert.ToInt32(Math.Round(e.VerticalChange,0).ToString());

           
            if(!CheckPostion_Copilot(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Vm.CurrParam.dsm_calibration_copilot_y0 = Vm.CurrParam.dsm_calibration_copilot_y0 + yOffect;
            Vm.CurrParam.dsm_calibration_copilot_x0 = Vm.CurrParam.dsm_calibration_copilot_x0 + xOffect;
            CheckRec_Copilot();

            Console.WriteLine(string.Format("x:{0} y:{1}", xOffect, yOffect));
        }
        /// <summary>
        /// Rebuilds the copilot rectangle from its corners. The location on each axis is the
        /// smaller coordinate, and the size is the absolute difference. Example: x0 300 and x1 250
        /// give width 50 at x 250, while equal corners give size 0 at x1 or y1. Must run after
        /// every corner change, or the view model's rectangle values keep their old geometry.
        /// </summary>
        private void CheckRec_Copilot()
        {
            if (Vm.CurrParam.dsm_calibration_copilot_x1 > Vm.CurrParam.dsm_calibration_copilot_x0)
            {
                Vm.RecWidth_Copilot = Math.Abs(Vm.CurrParam.dsm_calibration_copilot_x1 - Vm.CurrParam.dsm_calibration_copilot_x0);
                Vm.RecLocX_Copilot = Vm.CurrParam.dsm_calibration_copilot_x0;
            }
            else
            {
                Vm.RecWidth_Copilot = Math.Abs(Vm.CurrParam.dsm_calibration_copilot_x0 - Vm.CurrParam.dsm_calibration_copilot_x1);
                Vm.RecLocX_Copilot = Vm.CurrParam.dsm_calibration_copilot_x1;
            }

            if (Vm.CurrParam.dsm_calibration_copilot_y1 > Vm.CurrParam.dsm_calibration_copilot_y0)
            {
                Vm.RecHeight_Copilot = Math.Abs(Vm.CurrParam.dsm_calibration_copilot_y1 - Vm.CurrParam.dsm_calibration_copilot_y0);
                Vm.RecLocY_Copilot = Vm.CurrParam.dsm_calibration_copilot_y0;
            }
            else
            {
                Vm.RecHeight_Copilot = Math.Abs(Vm.CurrParam.dsm_calibration_copilot_y0 - Vm.CurrParam.dsm_calibration_copilot_y1);
                Vm.RecLocY_Copilot = Vm.CurrParam.dsm_calibration_copilot_y1;
            }

        }
        /// <summary>
        /// Bottom-left corner handle: moves x0 and y1 and uses the BottomLeft rule, which checks
        /// the whole thumb width but only the thumb's top edge vertically.
        /// </summary>
        private void Thumb_DragDeltaNESW_Copilot(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion_Copilot(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            Vm.CurrParam.dsm_calibration_copilot_y1 = Vm.CurrParam.dsm_calibration_copilot_y1 + yOffect;
            Vm.CurrParam.dsm_calibration_copilot_x0 = Vm.CurrParam.dsm_calibration_copilot_x0 + xOffect;
            CheckRec_Copilot();
        }
       
        /// <summary>
        /// Top-right corner handle: moves x1 and y0 after the TopRight bounds check.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp_Copilot(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion_Copilot(sender, e, PositionType.TopRight))
            {
                return;
            }
            Vm.CurrParam.dsm_calibration_copilot_y0 = Vm.CurrParam.dsm_calibration_copilot_y0 + yOffect;
            Vm.CurrParam.dsm_calibration_copilot_x1 = Vm.CurrParam.dsm_calibration_copilot_x1 + xOffect;
            CheckRec_Copilot();
        }
        /// <summary>
        /// Bottom-right corner handle: moves x1 and y1 after the BottomRight check, which tests
        /// only the thumb's top-left point.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton_Copilot(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion_Copilot(sender, e, PositionType.BottomRight))
            {
                return;
            }
            Vm.CurrParam.dsm_calibration_copilot_y1 = Vm.CurrParam.dsm_calibration_copilot_y1 + yOffect;
            Vm.CurrParam.dsm_calibration_copilot_x1 = Vm.CurrParam.dsm_calibration_copilot_x1 + xOffect;
            CheckRec_Copilot();
        }
        /// <summary>
        /// Returns false when the dragged thumb's new top-left point (canvas position plus delta)
        /// would fall outside the window's Width and Height. The type decides which thumb
        /// dimensions are added: TopLeft adds both, TopRight only Height, BottomLeft only Width,
        /// and BottomRight neither. Example: with Height 300, thumb height 10, top 285 and a change
        /// of +8, the new top is 293; since 303 &gt;= 300, TopLeft fails, while BottomLeft passes.
        /// </summary>
        private bool CheckPostion_Copilot(object sender, DragDeltaEventArgs e, PositionType type)
        {
            Thumb t = (Thumb)(e.Source as UIElement);
            double xOffect = Canvas.GetLeft(t) + e.HorizontalChange;
            double yOffect = Canvas.GetTop(t) + e.VerticalChange;
            switch (type)
            {
                case (PositionType.TopLeft):

                    if (xOffect < 0 || xOffect + t.Width >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.TopRight):
                    if (xOffect < 0 || xOffect >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.BottomLeft):
                    if (xOffect < 0 || xOffect + t.Width >= this.Width || yOffect < 0 || yOffect >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.BottomRight):
                    if (xOffect < 0 || xOffect >= this.Width || yOffect < 0 || yOffect >= this.Height)
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }

            return true;
        }






        /// <summary>
        /// Moves the whole rectangle of the other region in the same way as
        /// Thumb_DragDeltaAll_Copilot. It pre-checks with the size of thumbX and updates the
        /// dsm_calibration_* values, then calls CheckRec.
        /// </summary>
        private void Thumb_DragDeltaAll(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;

            double xOffect = Canvas.GetLeft(uIElement) + e.HorizontalChange;
            double yOffect = Canvas.GetTop(uIElement) + e.VerticalChange;

            if (xOffect < 0 || xOffect + this.thumbX.Width >= this.Width || yOffect < 0 || yOffect + this.thumbX.Height >= this.Height)
            {
                return;
            }
            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            double xChange = e.HorizontalChange ;
            double yChange = e.VerticalChange ;
            Vm.CurrParam.dsm_calibration_y0 = Vm.CurrParam.dsm_calibration_y0+Convert.ToInt32(yChange);
            Vm.CurrParam.dsm_calibration_x0 =Vm.CurrParam.dsm_calibration_x0+Convert.ToInt32(xChange);
            Vm.CurrParam.dsm_calibration_y1 = Vm.CurrParam.dsm_calibration_y1+Convert.ToInt32(yChange);
            Vm.CurrParam.dsm_calibration_x1 = Vm.CurrParam.dsm_calibration_x1 + Convert.ToInt32(xChange); 
            CheckRec();
        }

        /// <summary>
        /// Top-left corner handle for this region: shifts x0 and y0 by the rounded delta once the
        /// TopLeft bounds check passes.
        /// </summary>
        private void Thumb_DragDeltaNWSE(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange,0).ToString());
            int yOffect =Convert.ToInt32(Math.Round(e.VerticalChange,0).ToString());

           
            if(!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            Vm.CurrParam.dsm_calibration_y0 = Vm.CurrParam.dsm_calibration_y0 + yOffect;
            Vm.CurrParam.dsm_calibration_x0 = Vm.CurrParam.dsm_calibration_x0 + xOffect;
            CheckRec();
        }
        /// <summary>
        /// Applies the same rule as CheckRec_Copilot to the dsm_calibration_* corners, writing
        /// RecLocX, RecLocY, RecWidth and RecHeight. Example: y0 40 and y1 120 give height 80 at y
        /// 40.
        /// </summary>
        private void CheckRec()
        {
            if (Vm.CurrParam.dsm_calibration_x1 > Vm.CurrParam.dsm_calibration_x0)
            {
                Vm.RecWidth = Math.Abs(Vm.CurrParam.dsm_calibration_x1 - Vm.CurrParam.dsm_calibration_x0);
                Vm.RecLocX = Vm.CurrParam.dsm_calibration_x0;
            }
            else
            {
                Vm.RecWidth = Math.Abs(Vm.CurrParam.dsm_calibration_x0 - Vm.CurrParam.dsm_calibration_x1);
                Vm.RecLocX = Vm.CurrParam.dsm_calibration_x1;
            }


            if (Vm.CurrParam.dsm_calibration_y1 > Vm.CurrParam.dsm_calibration_y0)
            {
                Vm.RecHeight = Math.Abs(Vm.CurrParam.dsm_calibration_y1 - Vm.CurrParam.dsm_calibration_y0);
                Vm.RecLocY = Vm.CurrParam.dsm_calibration_y0;
            }
            else
            {
                Vm.RecHeight = Math.Abs(Vm.CurrParam.dsm_calibration_y0 - Vm.CurrParam.dsm_calibration_y1);
                Vm.RecLocY = Vm.CurrParam.dsm_calibration_y1;
            }
        }
        /// <summary>
        /// Bottom-left corner handle: x0 and y1 change, checked with the BottomLeft rule.
        /// </summary>
        private void Thumb_DragDeltaNESW(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion(sender, e, PositionType.BottomLeft))
            {
                return;
            }

            Vm.CurrParam.dsm_calibration_y1 = Vm.CurrParam.dsm_calibration_y1 + yOffect;
            Vm.CurrParam.dsm_calibration_x0 = Vm.CurrParam.dsm_calibration_x0 + xOffect;
            CheckRec();
        }
        /// <summary>
        /// Top-right corner handle: x1 and y0 change, checked with the TopRight rule.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightUp(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion(sender, e, PositionType.TopRight))
            {
                return;
            }
            Vm.CurrParam.dsm_calibration_y0 = Vm.CurrParam.dsm_calibration_y0 + yOffect;
            Vm.CurrParam.dsm_calibration_x1 = Vm.CurrParam.dsm_calibration_x1 + xOffect;
            CheckRec();
        }
        /// <summary>
        /// Bottom-right corner handle: x1 and y1 change, checked with the BottomRight rule.
        /// </summary>
        private void Thumb_DragDeltaNESW_RightBotton(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            int xOffect = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yOffect = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion(sender, e, PositionType.BottomRight))
            {
                return;
            }
            Vm.CurrParam.dsm_calibration_y1 = Vm.CurrParam.dsm_calibration_y1 + yOffect;
            Vm.CurrParam.dsm_calibration_x1 = Vm.CurrParam.dsm_calibration_x1 + xOffect;
            CheckRec();
        }
        /// <summary>
        /// Same bounds test as CheckPostion_Copilot, used by this region's handlers. The event
        /// source must be a Thumb; otherwise the cast or the following Canvas.GetLeft call throws.
        /// </summary>
        private bool CheckPostion(object sender, DragDeltaEventArgs e, PositionType type)
        {
            Thumb t = (Thumb)(e.Source as UIElement);
            double xOffect = Canvas.GetLeft(t) + e.HorizontalChange;
            double yOffect = Canvas.GetTop(t) + e.VerticalChange;
            switch (type)
            {
                case (PositionType.TopLeft):

                    if (xOffect < 0 || xOffect + t.Width >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.TopRight):
                    if (xOffect < 0 || xOffect >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.BottomLeft):
                    if (xOffect < 0 || xOffect + t.Width >= this.Width || yOffect < 0 || yOffect >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.BottomRight):
                    if (xOffect < 0 || xOffect >= this.Width || yOffect < 0 || yOffect >= this.Height)
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }

            return true;
        }
       
    }
}
