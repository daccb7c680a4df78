/*
 * Dialog where the user drags out up to four rectangular covered areas over a snapshot image. Each
 * area is stored in the view model's Areas as coordinates normalised to the image size. Aggregator
 * events load the image, draw areas that already exist, and close the dialog. A mouse-down records
 * the start point and hit-tests for an existing rectangle to select. Mouse-move creates and
 * resizes the rectangle, and mouse-up (on the canvas, or on the window when released outside the
 * image) asks whether to save it. The fields location and rect carry the drag between these
 * handlers. Each rectangle's Tag holds its area's Index, which links list entries to rectangles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Windows.Controls.Image;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// SetCoveredAreaView.xaml 的交互逻辑
    /// </summary>
    public partial class SetCoveredAreaView : BaseDialog
    {
        /// <summary>
        /// Drag start point in canvas coordinates. Mouse-down sets it; move and up measure the
        /// rectangle from it.
        /// </summary>
        private Point location;
        /// <summary>
        /// Rectangle currently being drawn. It stays set while the save prompt is open, and save or
        /// cancel set it back to null.
        /// </summary>
        private Rectangle rect;
        /// <summary>
        /// The one rectangle outlined in red. Canvas clicks and list clicks share it, so only one
        /// rectangle is highlighted at a time.
        /// </summary>
        private Rectangle currentSelectedRec;
        /// <summary>
        /// List entry painted red alongside the highlighted rectangle.
        /// </summary>
        private TextBlock currentSelectedTxb;
        
        private IEventAggregator _eventAggregator;
        public SetCoveredAreaView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        private void AddVisualToCanvas(Rectangle visual, CoveredAreaModel area, double x, double y)
        {
           
        }

        /// <summary>
        /// All three events are delivered on the UI thread because their handlers touch controls
        /// directly.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<RefreshCoveredAreaImageEvent>()
                .Subscribe(
                    OnRefreshImage, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseSetCoveredAreaWindowEvent>()
                .Subscribe(
                    (p) =>
                    {
                        Close();
                    }, ThreadOption.UIThread);
            _eventAggregator.GetEvent<DrawCoveredAreaEvent>()
                .Subscribe(OnDrawArea,ThreadOption.UIThread);
            // 在图片外松开鼠标时，将矩形补全到图片边缘并提示保存
            this.MouseLeftButtonUp += SetCoveredAreaView_MouseLeftButtonUp;
        }

        /// <summary>
        /// Handles a release outside the image. A release inside it returns early and is left to
        /// the canvas handler. Example: image 400 wide, drag from X=100, release at X=-30; X is
        /// clamped to 0, giving width 100 and left 0.
        /// </summary>
        private void SetCoveredAreaView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(canvas);
            // An unchanged point means a click without a drag, and a null rect means no rectangle
            // was started.
            if (point == location || rect == null)
            {
                return;
            }
            CommonHelper.Info(string.Format("pos: {0},{1},image size:{2},{3}", point.X, point.Y, image.ActualWidth,
                image.ActualHeight));
            if (point.X >= 0 && point.X < image.ActualWidth && point.Y >= 0 && point.Y < image.ActualHeight)
            {
                return;
            }
            // The clamps put the release point on the nearest image edge so the rectangle ends
            // exactly at the border.
            if (point.X < 0)
            {
                point.X = 0;
            }
            if (point.X >= image.ActualWidth)
            {
                point.X = image.ActualWidth;
            }
            if (point.Y < 0)
            {
                point.Y = 0;
            }
            if (point.Y >= image.ActualHeight)
            {
                point.Y = image.ActualHeight;
            }

            if (rect != null)
            {
                // The absolute width and the Min-based left edge let the drag go in any direction
                // from the start point.
                rect.Width = Math.Abs(point.X - location.X);
                rect.Height = Math.Abs(point.Y - location.Y);

                Canvas.SetLeft(rect, Math.Min(point.X, location.X));
                Canvas.SetTop(rect, Math.Min(point.Y, location.Y));
                // The area is saved only on confirm. Deny, cancel and close all route to
                // CancelSaveArea, which removes the drawn rectangle.
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                {
                    WindowType = PopupWindowType.SimpleWindow,
                    Vm = new SimplePopupDialogViewModel()
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("SaveCoveredAreaTip"),
                        YesOrNo = true,
                        ConfirmCommand = new DelegateCommand(() =>
                        {
                            List<int> allIndexes = new List<int>() {1, 2, 3, 4};
                            SetCoveredAreaViewModel vm = DataContext as SetCoveredAreaViewModel;
                            if (vm != null)
                            {
                                // Takes the lowest free slot from 1 to 4. Example: Areas holding
                                // indexes 1 and 3 leaves 2 and 4, so 2 is used. If all four were
                                // taken, FirstOrDefault would give 0.
                                var index = allIndexes.Except(vm.Areas.Select(a => a.Index)).FirstOrDefault();
                                rect.Tag = index;
                                // Gets the rectangle's top-left in canvas space so it can be
                                // divided by the image size.
                                Point topLeft = rect.TranslatePoint(new Point(), canvas);
                                // Coordinates are fractions of the image, rounded to 4 places.
                                // Example: image width 400, left 100, rectangle width 50 gives
                                // TopLeftX 0.25 and BottomRightX 0.375.
                                CoveredAreaModel area = new CoveredAreaModel()
                                {
                                    Name = $"{ResourceHelper.FindKey("CoveredArea")}{index}", Index = index,
                                    TopLeftX = Math.Round(topLeft.X / image.Width, 4),
                                    TopLeftY = Math.Round(topLeft.Y / image.Height, 4),
                                    BottomRightX = Math.Round((topLeft.X + rect.ActualWidth) / image.Width, 4),
                                    BottomRightY = Math.Round((topLeft.Y + rect.ActualHeight) / image.Height, 4),
                                };
                                vm.Areas.Add(area);
                                AddVisualToCanvas(rect, area, topLeft.X + rect.Width / 2, topLeft.Y + rect.Height / 2);
                            }
                            // The rectangle stays on the canvas tagged with its index. Clearing
                            // the field lets the next drag start a new rectangle.
                            rect = null;
                        }),
                        DenyCommand = new DelegateCommand(CancelSaveArea),
                        CancelCommand = new DelegateCommand(CancelSaveArea),
                        CloseCommand = new DelegateCommand(CancelSaveArea),
                    }
                });
            }
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel()
                {
                    Message = message
                });
        }

        /// <summary>
        /// Sizes the image to the full canvas height and keeps its aspect ratio. Example: canvas
        /// height 360 and a 1920x1080 bitmap give ratio 1/3, so the image is 640x360. The Bitmap is
        /// opened only to read its dimensions and is disposed before the BitmapImage loads the same
        /// file.
        /// </summary>
        private void OnRefreshImage(string imgFilePath)
        {
            if (string.IsNullOrEmpty(imgFilePath))
            {
                return;
            }
            using (Bitmap bmp = new Bitmap(imgFilePath))
            {
                double ratio = canvas.ActualHeight*1.0/bmp.Height;
                image.Height = canvas.ActualHeight;
                image.Width = bmp.Width*ratio;
            }
            // The Uri constructor needs a path it can parse as an absolute URI.
            image.Source = new BitmapImage(new Uri(imgFilePath));
            Canvas.SetLeft(image, 0);
            Canvas.SetTop(image, 0);
        }

        /// <summary>
        /// Records the drag start and selects any existing rectangle under the pointer.
        /// </summary>
        private void Canvas_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                location = e.GetPosition(canvas);
                PointHitTestParameters parameters = new PointHitTestParameters(location);
                // The filter and callback together pick the topmost rectangle at the point, or
                // stop on the image.
                VisualTreeHelper.HitTest(canvas, HitTestFilter, HitTestCallback, parameters);
            }
        }

        /// <summary>
        /// Hit results arrive topmost first. Rectangles are appended to the canvas after the image,
        /// so one under the pointer is reached before the image.
        /// </summary>
        private HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            if (result.VisualHit is Image)
            {
                return HitTestResultBehavior.Stop;
            }
            else if (result.VisualHit is Rectangle)
            {
                // Clears the previous outline so only the new selection is highlighted.
                if (currentSelectedRec != null)
                {
                    currentSelectedRec.StrokeThickness = 0;
                    currentSelectedRec.Stroke = null;
                }
                currentSelectedRec = result.VisualHit as Rectangle;
                currentSelectedRec.StrokeThickness = 1;
                currentSelectedRec.Stroke = Brushes.Red;
                return HitTestResultBehavior.Stop;
            }
            else
            {
                return HitTestResultBehavior.Continue;
            }
        }

        /// <summary>
        /// Matches on the type name. The canvas itself is skipped, but its children are still
        /// tested.
        /// </summary>
        private HitTestFilterBehavior HitTestFilter(DependencyObject o)
        {
            string name = o.GetType().Name;
            if (name == "Canvas")
            {
                return HitTestFilterBehavior.ContinueSkipSelf;
            }
            else
            {
                return HitTestFilterBehavior.Continue;
            }
        }

        /// <summary>
        /// While the button is held, this starts a rectangle once the drag is long enough, resizes
        /// it, and discards it if the pointer leaves the image.
        /// </summary>
        private void Canvas_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                SetCoveredAreaViewModel vm = DataContext as SetCoveredAreaViewModel;
                // With four areas already saved, drawing is blocked and a tip is shown instead.
                if ((vm != null) && (vm.Areas.Count == 4))
                {
                    ShowTip(ResourceHelper.FindKey("CoveredAreaSurpassMaxNumTip"));
                    return;
                }
                Point point = e.GetPosition(canvas);
                if ((point != location) && (rect == null))
                {
                    // A rectangle is created only after moving more than 10 units on either axis.
                    // Example: start (50,50), pointer (55,62) gives dy=12, so a rectangle is
                    // created.
                    if (Math.Abs(point.X - location.X) > 10 || Math.Abs(point.Y - location.Y) > 10)
                    {
                        // The masicBrush resource supplies the fill of every covered-area
                        // rectangle.
                        DrawingBrush brush = this.Resources["masicBrush"] as DrawingBrush;
                        rect = new Rectangle() {Fill = brush};
                        canvas.Children.Add(rect);
                    }
                }
                if (rect != null)
                {
                    // Leaving the image bounds mid-drag discards the rectangle. A point exactly on
                    // the right or bottom edge still counts as inside.
                    if (point.X < 0 || point.X > image.ActualWidth || point.Y < 0 || point.Y > image.ActualHeight)
                    {
                        canvas.Children.Remove(rect);
                        rect = null;
                        return;
                    }
                    rect.Width = Math.Abs(point.X - location.X);
                    rect.Height = Math.Abs(point.Y - location.Y);

                    Canvas.SetLeft(rect, Math.Min(point.X, location.X));
                    Canvas.SetTop(rect, Math.Min(point.Y, location.Y));
                }
            }
        }

        /// <summary>
        /// Canvas-side release. A rectangle ending inside the image triggers the same save prompt
        /// as the window-level handler.
        /// </summary>
        private void Canvas_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Released)
            {
                return;
            }
            Point point = e.GetPosition(canvas);
            if (point == location || rect == null)
            {
                return;
            }
            // A release outside the image drops the unsaved rectangle with no prompt.
            if (point.X > image.ActualWidth || point.X < 0 || point.Y > image.ActualHeight || point.Y < 0)
            {
                if (rect != null)
                {
                    canvas.Children.Remove(rect);
                    rect = null;
                    return;
                }
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                WindowType = PopupWindowType.SimpleWindow,
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("VideoSysTip"),
                    Message = ResourceHelper.FindKey("SaveCoveredAreaTip"),
                    YesOrNo = true,
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        List<int> allIndexes = new List<int>() {1, 2, 3, 4};
                        SetCoveredAreaViewModel vm = DataContext as SetCoveredAreaViewModel;
                        if (vm != null)
                        {
                            // Same lowest-free-index rule as the window handler: the first of 1 to
                            // 4 not already in Areas.
                            var index = allIndexes.Except(vm.Areas.Select(a => a.Index)).FirstOrDefault();
                            rect.Tag = index;
                            Point topLeft = rect.TranslatePoint(new Point(), canvas);
                            CoveredAreaModel area = new CoveredAreaModel()
                            {
                                Name = $"{ResourceHelper.FindKey("CoveredArea")}{index}", Index = index,
                                TopLeftX = Math.Round(topLeft.X / image.Width, 4),
                                TopLeftY = Math.Round(topLeft.Y / image.Height, 4),
                                BottomRightX = Math.Round((topLeft.X + rect.ActualWidth) / image.Width, 4),
                                BottomRightY = Math.Round((topLeft.Y + rect.ActualHeight) / image.Height, 4),
                            };
                            vm.Areas.Add(area);
                            AddVisualToCanvas(rect, area, topLeft.X + rect.Width / 2, topLeft.Y + rect.Height / 2);
                        }
                        // Clears the in-progress rectangle, leaving the saved one on the canvas.
                        rect = null;
                    }),
                    DenyCommand = new DelegateCommand(CancelSaveArea),
                    CancelCommand = new DelegateCommand(CancelSaveArea),
                    CloseCommand = new DelegateCommand(CancelSaveArea),
                }
            });
        }

        /// <summary>
        /// Each entry is [x1, y1, x2, y2] as fractions of the image. Example: [0.25, 0.1, 0.5, 0.4]
        /// on a 640x360 image gives left 160, top 36, width 160, height 108.
        /// </summary>
        private void OnDrawArea(double[][] areas)
        {
            if (areas == null)
            {
                return;
            }
            SetCoveredAreaViewModel vm = DataContext as SetCoveredAreaViewModel;
            if (vm != null)
            {
                // Indexes are numbered 1, 2, 3 in array order, and each rectangle's Tag matches
                // its model's Index.
                var index = 1;
                DrawingBrush brush = this.Resources["masicBrush"] as DrawingBrush;
                for (int i = 0; i < areas.Length; i++)
                {
                    rect = new Rectangle() {Fill = brush};
                    rect.Width = Math.Abs(areas[i][0] - areas[i][2]) * image.ActualWidth;
                    rect.Height = Math.Abs(areas[i][1] - areas[i][3]) * image.ActualHeight;
                    rect.Tag = index;
                    canvas.Children.Add(rect);
                    Canvas.SetLeft(rect, areas[i][0]*image.ActualWidth);
                    Canvas.SetTop(rect, areas[i][1]*image.ActualHeight);
                    vm.Areas.Add(new CoveredAreaModel()
                    {
                        Name = $"{ResourceHelper.FindKey("CoveredArea")}{index}",
                        Index = index++,
                        TopLeftX = areas[i][0],
                        TopLeftY = areas[i][1],
                        BottomRightX = areas[i][2],
                        BottomRightY = areas[i][3]
                    });
                    // The rect field is only borrowed during drawing. Resetting it keeps the mouse
                    // handlers from treating the rectangle as a drag in progress.
                    rect = null;
                }
            }
        }

        /// <summary>
        /// Undoes an unsaved drag by taking its rectangle off the canvas. Nothing was added to
        /// Areas, so the list needs no change.
        /// </summary>
        private void CancelSaveArea()
        {
            if (rect != null)
            {
                canvas.Children.Remove(rect);
                rect = null;
            }
        }

        /// <summary>
        /// Delete button on a list entry. It finds the rectangle whose Tag equals the area's Index,
        /// and removes the model only when that rectangle is found.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                CoveredAreaModel area = btn.DataContext as CoveredAreaModel;
                if (area != null)
                {
                    Rectangle rect =
                        canvas.Children.OfType<Rectangle>().FirstOrDefault(r => (int) r.Tag == area.Index);
                    if (rect != null)
                    {
                        canvas.Children.Remove(rect);
                        SetCoveredAreaViewModel vm = DataContext as SetCoveredAreaViewModel;
                        if (vm != null)
                        {
                            vm.Areas.Remove(area);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a list entry moves the red highlight to that text and to the rectangle with the
        /// matching Tag, first clearing the previous pair.
        /// </summary>
        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock txb = sender as TextBlock;
            if (txb != null)
            {
                CoveredAreaModel area = txb.DataContext as CoveredAreaModel;
                if (area != null)
                {
                    if (currentSelectedRec != null)
                    {
                        currentSelectedRec.StrokeThickness = 0;
                        currentSelectedRec.Stroke = null;
                    }
                    if (currentSelectedTxb != null)
                    {
                        currentSelectedTxb.Foreground = Brushes.Black;
                    }
                    currentSelectedTxb = txb;
                    txb.Foreground = Brushes.Red;

                    currentSelectedRec =
                        canvas.Children.OfType<Rectangle>().FirstOrDefault(r => (int) r.Tag == area.Index);
                    if (currentSelectedRec != null)
                    {
                        currentSelectedRec.StrokeThickness = 1;
                        currentSelectedRec.Stroke = Brushes.Red;
                    }
                }
            }
        }
    }
}
