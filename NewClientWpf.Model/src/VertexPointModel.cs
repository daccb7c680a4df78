using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One vertex of a polygon area, in degrees.
    /// </summary>
    public class VertexPointModel : ObservableBase
    {
        private string _vertexName;
        public string VertexName
        {
            get { return _vertexName; }
            set { Set(() => VertexName, ref _vertexName, value); }
        }

        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set { Set(() => Latitude, ref _latitude, value); }
        }

        private double _longitude;
        public double Longitude
        {
            get { return _longitude; }
            set { Set(() => Longitude, ref _longitude, value); }
        }
    }
}
