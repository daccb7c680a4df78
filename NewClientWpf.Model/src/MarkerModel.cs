using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A map marker (point, line or area) of the user.
    /// </summary>
    public class MarkerModel : ObservableBase
    {
        private uint _markerId;
        public uint MarkerId { get => _markerId; set => Set(() => MarkerId, ref _markerId, value); }
        private string _markerName;
        public string MarkerName { get => _markerName; set => Set(() => MarkerName, ref _markerName, value); }
        private int _markerType;
        public int MarkerType { get => _markerType; set => Set(() => MarkerType, ref _markerType, value); }
        private string _markerTypeDesc;
        public string MarkerTypeDesc { get => _markerTypeDesc; set => Set(() => MarkerTypeDesc, ref _markerTypeDesc, value); }
        private int _tabType;
        public int TabType { get => _tabType; set => Set(() => TabType, ref _tabType, value); }
        private string _tabTypeDesc;
        public string TabTypeDesc { get => _tabTypeDesc; set => Set(() => TabTypeDesc, ref _tabTypeDesc, value); }
        private string _markerColor;
        public string MarkerColor { get => _markerColor; set => Set(() => MarkerColor, ref _markerColor, value); }
        private string _longitude;
        public string Longitude { get => _longitude; set => Set(() => Longitude, ref _longitude, value); }
        private string _latitude;
        public string Latitude { get => _latitude; set => Set(() => Latitude, ref _latitude, value); }
        private uint _radius;
        public uint Radius { get => _radius; set => Set(() => Radius, ref _radius, value); }
        private int _mapType;
        public int MapType { get => _mapType; set => Set(() => MapType, ref _mapType, value); }
        private int _zoomLevel;
        public int ZoomLevel { get => _zoomLevel; set => Set(() => ZoomLevel, ref _zoomLevel, value); }
        private int _zoomMapType;
        public int ZoomMapType { get => _zoomMapType; set => Set(() => ZoomMapType, ref _zoomMapType, value); }
        private int _markerHandle;
        public int MarkerHandle { get => _markerHandle; set => Set(() => MarkerHandle, ref _markerHandle, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
