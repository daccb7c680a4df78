using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using CommonServiceLocator;
using NetworkCommonLib;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Turns positions into addresses one after another on a background worker, through the
    /// address service of the configured map type. Each address is published with the request id
    /// on UpdateVehicleLocationEvent and, for an instant request, also written to the row that
    /// asked for it. A registered vehicle's request is dropped when it is unregistered before its
    /// turn comes.
    /// </summary>
    public class PositionManager
    {
        public static readonly PositionManager Instance = new PositionManager();

        private readonly object _locker = new object();
        private readonly ConcurrentDictionary<long, PositionParam> _registered = new ConcurrentDictionary<long, PositionParam>();
        private readonly ConcurrentDictionary<long, object> _sources = new ConcurrentDictionary<long, object>();
        private BlockingCollection<PositionParam> _requests;

        private PositionManager()
        {
        }

        /// <summary>
        /// Called at login; the address lookup (PositionToAddressHelper) needs no session.
        /// </summary>
        public void SetAddrSession(string session)
        {
        }

        /// <summary>
        /// Starts the worker once the map is up (the lookup needs no map handle); requests made
        /// before it start it too.
        /// </summary>
        public void Initialize(int mapHandle)
        {
            Start();
        }

        /// <summary>
        /// Stops the worker and forgets the registered vehicles and waiting rows.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                _requests?.CompleteAdding();
                _requests = null;
            }

            foreach (var param in _registered.Values)
            {
                param.ShouldProcessThisRequest = false;
            }

            _registered.Clear();
            _sources.Clear();
        }

        /// <summary>
        /// The address of a monitored vehicle; a new position of the same id replaces the old one.
        /// </summary>
        public void Register(PositionParam param)
        {
            if (param == null) return;
            param.ShouldProcessThisRequest = true;
            if (_registered.TryGetValue(param.Id, out var old))
            {
                old.ShouldProcessThisRequest = false;
            }

            _registered[param.Id] = param;
            Enqueue(param);
        }

        public void UnRegister(long id)
        {
            if (_registered.TryRemove(id, out var param))
            {
                param.ShouldProcessThisRequest = false;
            }
        }

        /// <summary>
        /// One address for a row; source (may be null), any row with a string Location, gets the
        /// address there (and an address row HasGetDetailAddr set).
        /// </summary>
        public void AddInstantRequest(PositionParam param, object source)
        {
            if (param == null) return;
            param.ShouldProcessThisRequest = true;
            if (source != null)
            {
                _sources[param.Id] = source;
            }

            Enqueue(param);
        }

        /// <summary>
        /// The requests and the rows are paired by index.
        /// </summary>
        public void AddInstantRequests(List<PositionParam> requests, List<AddrDetailBaseModel> sources)
        {
            for (int i = 0; i < requests.Count; i++)
            {
                AddInstantRequest(requests[i], sources != null && i < sources.Count ? sources[i] : null);
            }
        }

        private void Enqueue(PositionParam param)
        {
            Start();
            lock (_locker)
            {
                _requests?.Add(param);
            }
        }

        private void Start()
        {
            lock (_locker)
            {
                if (_requests != null) return;
                var requests = new BlockingCollection<PositionParam>();
                _requests = requests;
                Task.Factory.StartNew(() =>
                {
                    foreach (var param in requests.GetConsumingEnumerable())
                    {
                        Resolve(param);
                    }
                }, TaskCreationOptions.LongRunning);
            }
        }

        private void Resolve(PositionParam param)
        {
            if (!param.ShouldProcessThisRequest) return;
            double.TryParse(param.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat);
            double.TryParse(param.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lng);
            var address = PositionToAddressHelper.GetAddress(lat, lng);
            if (!param.ShouldProcessThisRequest) return;

            _sources.TryRemove(param.Id, out var source);
            if (source is AddrDetailBaseModel row)
            {
                row.Location = address;
                row.HasGetDetailAddr = true;
            }
            else if (source?.GetType().GetProperty("Location", typeof(string)) is PropertyInfo location && location.CanWrite)
            {
                location.SetValue(source, address);
            }

            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<UpdateVehicleLocationEvent>()
                .Publish(new VehicleAddrJsonModel { Id = (int)param.Id, Location = address });
        }
    }
}
