/*
 * Lets the user place four draggable thumbs on a canvas and draws a closed outline through them.
 * Each drag of a thumb is first tested against the window's Width and Height. If the test passes,
 * the thumb's canvas position moves by the drag delta and all four lines are recomputed from the
 * thumbs' current positions. The window builds its own view model from the device id, and the user
 * can move the window by dragging it.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// AisleOvercrowdingCalibrationView.xaml 的交互逻辑
    /// </summary>
    public partial class AisleOvercrowdingCalibrationView : Window
    {
        /// <summary>
        /// Creates the view model for the given device id, gives it a reference back to this window
        /// and makes it the DataContext.
        /// </summary>
        public AisleOvercrowdingCalibrationView(string devId)
        {
            InitializeComponent();
            AisleOvercrowdingCalibrationViewModel Vm = new AisleOvercrowdingCalibrationViewModel(devId);
            Vm.Window = this;
            this.DataContext = Vm;
            this.MouseDown += (sender, args) =>
            {
                // DragMove throws when the left button is not held, for example on a right-button
                // press, so the exception is swallowed here.
                try
                {
                    this.DragMove();
                }
                catch { }
            };
            this.Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Left-button presses that reach the window also start a window drag.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.DragMove();
        }

        /// <summary>
        /// Shared by every thumb. When the thumb would leave the window, the whole delta is
        /// rejected rather than clamped, so a fast drag toward an edge stops short of it. The check
        /// always uses the TopLeft rule, which keeps the full thumb inside.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var uIElement = e.Source as UIElement;
            if(!CheckPostion(sender, e, PositionType.TopLeft))
            {
                return;
            }
            Canvas.SetLeft(uIElement, Canvas.GetLeft(uIElement) + e.HorizontalChange);
            Canvas.SetTop(uIElement, Canvas.GetTop(uIElement) + e.VerticalChange);
            DrawLine();

        }
        /// <summary>
        /// Computes where the thumb's top-left point would land after this delta and tests it
        /// against the window's Width and Height. TopLeft requires the whole thumb inside, TopRight
        /// and BottomRight test only the left edge horizontally, and BottomLeft and BottomRight
        /// test only the top edge vertically. Example: with Width 400, thumb width 10, left 385 and
        /// a change of +6, the new left is 391; since 391 + 10 &gt;= 400, TopLeft fails, while
        /// TopRight accepts it.
        /// </summary>
        private bool CheckPostion(object sender, DragDeltaEventArgs e, PositionType type)
        {
            Thumb t = (Thumb)(e.Source as UIElement);
            double xOffect = Canvas.GetLeft(t) + e.HorizontalChange;
            double yOffect = Canvas.GetTop(t) + e.VerticalChange;
            Console.WriteLine("xOffect:" + xOffect + " yOffect" + yOffect);
            switch (type)
            {
                case (PositionType.TopLeft):

                    if (xOffect < 0 || xOffect + t.Width >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
                    {
                        return false;
                    }
                    break;
                case (PositionType.TopRight):
                    if (xOffect < 0 || xOffect  >= this.Width || yOffect < 0 || yOffect + t.Height >= this.Height)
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
        /// Joins the two thumbs with a line whose ends sit 5 right and 5 down from each thumb's
        /// top-left canvas position.
        /// </summary>
        private void SetLineXY(Line line, UIElement thumb1, UIElement thumb2)
        {
            line.X1 = Canvas.GetLeft(thumb1) + 5;
            line.X2 = Canvas.GetLeft(thumb2) + 5;
            line.Y1 = Canvas.GetTop(thumb1) + 5;
            line.Y2 = Canvas.GetTop(thumb2) + 5;
        }

        /// <summary>
        /// Closes the outline thumb0 → thumb1 → thumb2 → thumb3 → thumb0 from the current canvas
        /// positions, so it must run after any thumb is moved.
        /// </summary>
        public void DrawLine()
        {
            SetLineXY(this.line1, this.thumb0, this.thumb1);
            SetLineXY(this.line2, this.thumb1, this.thumb2);
            SetLineXY(this.line3, this.thumb2, this.thumb3);
            SetLineXY(this.line4, this.thumb3, this.thumb0);
        }
    }
}
