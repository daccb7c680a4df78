// Stand-in for LiveCharts' line series: a series with its curve smoothness and point shape; no line is drawn.
using System.Windows;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class LineSeries : Series
    {
        public static readonly DependencyProperty LineSmoothnessProperty = DependencyProperty.Register("LineSmoothness", typeof(double), typeof(LineSeries), new PropertyMetadata(0.7));
        public static readonly DependencyProperty PointGeometryProperty = DependencyProperty.Register("PointGeometry", typeof(Geometry), typeof(LineSeries), null);

        public double LineSmoothness
        {
            get { return (double)GetValue(LineSmoothnessProperty); }
            set { SetValue(LineSmoothnessProperty, value); }
        }

        public Geometry PointGeometry
        {
            get { return (Geometry)GetValue(PointGeometryProperty); }
            set { SetValue(PointGeometryProperty, value); }
        }
    }
}
