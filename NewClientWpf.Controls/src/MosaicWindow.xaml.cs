/*
 * Shows an image loaded from an absolute path and lets the user drag out one semi-transparent
 * black rectangle over it on a canvas, then reports that rectangle as fractions of the canvas size
 * together with a mosaic level. Mouse down clears the canvas and records the anchor, mouse move
 * grows the rectangle from that anchor, and the OK button reads the first canvas child, fills the
 * proportion properties and MosaicLevel, and closes with DialogResult true. Callers read those
 * properties after the dialog closes.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace NewClientWpf.Modules.Record.View
{
    /// <summary>
    /// 实现鼠标框选部分图片
    /// </summary>
    public partial class MosaicWindow : BaseDialog
    {
        private readonly string imagePath;
        private IEventAggregator _iEventAggregator;
        /// <summary>
        /// Anchor point of the current drag in canvas coordinates, set on left mouse down.
        /// </summary>
        Point location;
        /// <summary>
        /// Rectangle for the current drag; it is reset to null on mouse down and mouse up so the
        /// next drag builds a new one.
        /// </summary>
        Rectangle rect = null;
        /// <summary>
        /// Tiled grid background, built once in Canvas_Loaded.
        /// </summary>
        DrawingBrush _gridBrush;
        /// <summary>
        /// X轴起始位置
        /// </summary>
        public float proportionX_start { get; private set; }
        /// <summary>
        /// Y轴起始位置
        /// </summary>
        public float proportionY_start { get; private set; }
        /// <summary>
        /// X轴结束位置
        /// </summary>
        public float proportionX_end { get; private set; }
        /// <summary>
        /// Y轴结束位置
        /// </summary>
        public float proportionY_end { get; private set; }
        /// <summary>
        /// 马赛克级别
        /// </summary>
        public int MosaicLevel { get; set; }

        public MosaicWindow(string imagePath)
        {
            InitializeComponent();

            _iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.imagePath = imagePath;
            // The image is loaded after InitializeComponent so that ImgShow already exists.
            ReadImg();
        }


        private void canvas_LeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (canvas.Children.Count > 0)
            {
                // Clearing here keeps at most one rectangle on the canvas, which btnOk_Click
                // relies on when it reads Children[0].
                canvas.Children.Clear();
            }

            location = e.GetPosition(canvas);
            rect = null;
        }

        private void canvas_LeftMouseUp(object sender, MouseButtonEventArgs e)
        {
            rect = null;
        }

        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(canvas);

                // A rectangle is added only once the pointer has left the anchor and no attached
                // rectangle exists, so later moves in the same drag resize that one.
                if (p != location && (rect == null || rect.Parent == null))
                {
                    rect = new Rectangle() { Fill = Brushes.Black };
                    rect.Opacity = 0.7;
                    canvas.Children.Add(rect);
                }
                else if (rect == null)
                {
                    // With the pointer still on the anchor, a rectangle is created but not added,
                    // so a click without movement leaves the canvas empty.
                    rect = new Rectangle() { Fill = Brushes.Black };
                    rect.Opacity = 0.7;
                }

                // Size uses absolute offsets and the top-left corner uses the smaller coordinates,
                // so dragging in any direction works; anchor (100,50) and pointer (40,80) give
                // left 40, top 50, width 60, height 30.
                rect.Width = Math.Abs(p.X - location.X);
                rect.Height = Math.Abs(p.Y - location.Y);

                Canvas.SetLeft(rect, Math.Min(p.X, location.X));
                Canvas.SetTop(rect, Math.Min(p.Y, location.Y));
            }
        }

        /// <summary>
        /// 读取图片
        /// </summary>
        private void ReadImg()
        {
            try
            {
                string path = System.IO.Path.GetDirectoryName(imagePath);
                var img = new BitmapImage();
                img.BeginInit();
                // OnLoad reads the whole file during EndInit so the file is not kept open, and
                // Freeze makes the bitmap immutable.
                img.CacheOption = BitmapCacheOption.OnLoad;
                img.UriSource = new Uri(imagePath, UriKind.Absolute);
                img.EndInit();
                img.Freeze();
                ImgShow.Source = img;
            }
            catch (Exception ex)
            {
                var temp = "snapshot from video popup menu: read image failed,"
                    + "image path(" + imagePath + "),"
                    + "error info(" + ex.Message + "),"
                    + "stack trace(" + ex.StackTrace + ")";

                // On failure the error is only logged, and ImgShow keeps no source.
                CommonHelper.LogDebug(temp);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty canvas means no area was drawn, so a tip is published and the dialog stays
            // open.
            if (canvas.Children.Count == 0)
            {
                _iEventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("PleaseDrawTheArea")
                });

                return;
            }

            // The canvas size divides each edge; on a 400x300 canvas, a 200x150 rectangle at
            // (100,60) gives start 0.25, 0.2 and end 0.75, 0.7.
            double width = canvas.ActualWidth;
            double height = canvas.ActualHeight;

            Rectangle rectangle1 = (Rectangle)canvas.Children[0];
            double width1 = rectangle1.Width;
            double height1 = rectangle1.Height;
            // Translating the rectangle's origin gives its top-left corner in canvas coordinates.
            Point point = rectangle1.TranslatePoint(new Point(), canvas);

            // The mosaic level comes from the Tag of the selected combo box item.
            MosaicLevel = Convert.ToInt32((cbxLevel.SelectedItem as ComboBoxItem).Tag);

            //起始位置
            proportionX_start = (float)(point.X * 1.0 / width);
            proportionY_start = (float)(point.Y * 1.0 / height);
            //结束位置
            proportionX_end = (float)((point.X + width1) * 1.0 / width);
            proportionY_end = (float)((point.Y + height1) * 1.0 / height);

            // Setting DialogResult closes the modal dialog, after which callers read the
            // proportions and MosaicLevel.
            DialogResult = true;
        }

        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            // The guard builds the brush only on the first Loaded event.
            if (_gridBrush == null)
            {
                // Each 20x20 tile is a black square with a one-pixel light gray outline, and
                // absolute viewport units with Tile mode repeat it across the canvas as a grid at
                // 20% opacity.
                _gridBrush = new DrawingBrush(new GeometryDrawing(new SolidColorBrush(Colors.Black),
                                 new System.Windows.Media.Pen(new SolidColorBrush(Colors.LightGray), 1.0),
                                 new RectangleGeometry(new Rect(0, 0, 20, 20))));
                _gridBrush.Stretch = Stretch.None;
                _gridBrush.TileMode = TileMode.Tile;
                _gridBrush.Viewport = new Rect(0, 0, 20, 20);
                _gridBrush.ViewportUnits = BrushMappingMode.Absolute;
                _gridBrush.Opacity = 0.2;
                canvas.Background = _gridBrush;
            }
        }
    }
}
