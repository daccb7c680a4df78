/*
 * Keeps a single map from RecordKey to RecordValue for the whole process, reached through the
 * static Instance because the constructor is private. A ConcurrentDictionary backs the map, so
 * callers on any thread can store, remove and look up a record status by key.
 */
using System.Collections.Concurrent;

namespace NewClientWpf.Util
{
    public class RecordStatusHelper
    {
        public static readonly RecordStatusHelper Instance = new RecordStatusHelper();
        private RecordStatusHelper() {}

        private ConcurrentDictionary<RecordKey, RecordValue> _devRecordStatusDict = new ConcurrentDictionary<RecordKey, RecordValue>();

        public void AddOrUpdate(RecordKey k, RecordValue v)
        {
            if (_devRecordStatusDict.ContainsKey(k))
            {
                _devRecordStatusDict[k] = v;
                return;
            }
            _devRecordStatusDict.TryAdd(k, v);
        }

        public bool Remove(RecordKey k)
        {
            RecordValue tmp;
            // Returns false when the key was absent; the removed value is discarded.
            return _devRecordStatusDict.TryRemove(k, out tmp);
        }

        public bool GetDevRecordStatus(RecordKey k, out RecordValue v)
        {
            return _devRecordStatusDict.TryGetValue(k, out v);
        }
    }
}
