/*
 * A window for leg calibration of one device channel, in which the user drags thumbs on a canvas
 * and four lines are redrawn between pairs of thumbs. The constructor builds the view model from
 * the device id, channel and calibration type, hands it this window and makes it the DataContext.
 * Each drag handler asks CheckPostion whether the thumb's next position stays inside the window,
 * moves the thumb by the drag delta, then calls DrawLine so the lines follow. Lines are also drawn
 * once on Loaded, when the thumbs have their initial canvas positions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// LegsCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class LegsCalibrationView : Window
    {
        LegsCalibrationViewModel vm;

        public LegsCalibrationView(string devId,int channel,CalibrationType type)
        {
            InitializeComponent();

            var viewMode = new LegsCalibrationViewModel(devId, channel,type);

            // The view model gets a reference back to this window.
            viewMode.Window = this;

            DataContext = viewMode;

            // 窗体拖动
            this.MouseDown += (a, b) => {

                // DragMove throws when the left mouse button is not the one pressed, for example
                // on a right-click, so any exception here is swallowed and the window just doesn't
                // move.
                try { DragMove(); } catch (Exception) { };
            };

            this.Loaded += MainWindow_Loaded;
           
            // Kept so MenuItem_Click can reach the view model without casting DataContext.
            vm = viewMode;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DrawLine();
        }

        /// <summary>
        /// 左上到右下 , 缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDeltaNWSE(object sender, DragDeltaEventArgs e)
        {
            var s = e.Source;           

            // Deltas are rounded to whole pixels, so 2.6 moves by 3 and -1.4 by -1, while
            // CheckPostion tests the unrounded delta.
            int xChange = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yChange = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion(sender, e,PositionType.TopLeft))
            {
                return;
            }

            var thumb = (Thumb)sender;

            Canvas.SetLeft(thumb, Canvas.GetLeft((Thumb)sender) + xChange);
            Canvas.SetTop(thumb, Canvas.GetTop((Thumb)sender) + yChange);

            DrawLine();
        }

       
        private void Thumb_DragDeltaNESW(object sender, DragDeltaEventArgs e)
        {
            var s = e.Source;

            int xChange = Convert.ToInt32(Math.Round(e.HorizontalChange, 0).ToString());
            int yChange = Convert.ToInt32(Math.Round(e.VerticalChange, 0).ToString());

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            var thumb = (Thumb)sender;

            Canvas.SetLeft(thumb, Canvas.GetLeft((Thumb)sender) + xChange);
            Canvas.SetTop(thumb, Canvas.GetTop((Thumb)sender) + yChange);

            DrawLine();
        }

        private bool CheckPostion(Object sender,DragDeltaEventArgs e,PositionType type)
        {
            // e.Source must be a Thumb, or the cast throws.
            var source = (Thumb)(e.Source as UIElement);

            var nextX = Canvas.GetLeft(source) + e.HorizontalChange;
            var nextY = Canvas.GetTop(source) + e.VerticalChange;

            if (type == PositionType.TopLeft)
            {

                // The thumb's far edge must stay strictly inside the window: with Width 800 and a
                // 10-wide thumb, nextX 790 gives 800 >= 800 and the move is refused.
                if (nextX < 0 || nextX + source.Width >= this.Width || nextY < 0 || nextY + source.Height >= this.Height) {

                    return false;
                }
            }
            else if (type == PositionType.TopRight)
            {
                if(nextX < 0 || nextX >= this.Width || nextY < 0 || nextY + source.Height >= this.Height)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomLeft)
            {
                if (nextX < 0 || nextX+ source.Width >= this.Width || nextY < 0 || nextY >= this.Height)
                {
                    return false;
                }
            }
            else if (type == PositionType.BottomRight)
            {
                if (nextX < 0 || nextX >= this.Width || nextY < 0 || nextY >= this.Height)
                {
                    return false;
                }
            }

            return true;
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var source = e.Source as UIElement;

            if (!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }

            // Unlike the two handlers above, this one moves by the raw fractional delta.
            Canvas.SetLeft(source, Canvas.GetLeft(source) + e.HorizontalChange);
            Canvas.SetTop(source, Canvas.GetTop(source) + e.VerticalChange);

            DrawLine();
        }

        /// <summary>
        /// Each line joins the top-left corners of two thumbs, since both ends are read from
        /// Canvas.Left and Canvas.Top.
        /// </summary>
        public void DrawLine()
        {
            SetLineXY(line1, RecPoint1S, RecPoint1E);
            SetLineXY(line2, RecPoint2S, RecPoint2E);
            SetLineXY(line3, RecPoint3S, RecPoint3E);
            SetLineXY(line4, RecPoint4S, RecPoint4E);
        }

        private void SetLineXY(Line line ,UIElement thumb1,UIElement thumb2)
        {
            line.X1 = Canvas.GetLeft(thumb1);
            line.X2 = Canvas.GetLeft(thumb2);
            line.Y1 = Canvas.GetTop(thumb1);
            line.Y2 = Canvas.GetTop(thumb2);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag must hold an integer text, or Convert throws; that number is
            // passed to ReMoveLine.
            vm.ReMoveLine(Convert.ToInt32(((MenuItem)sender).Tag.ToString()));
        }
    }
}
