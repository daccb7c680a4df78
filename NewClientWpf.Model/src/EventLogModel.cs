/*
 * Holds one event log entry with its time, type code, text and an alarm flag, each stored through
 * the inherited Set helper.
 */
using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class EventLogModel : ObservableBase
    {
        private string _eventContent;
        private DateTime _eventTime;

        private int _eventType;
        private bool _isAlarm;

        public DateTime EventTime
        {
            get => _eventTime;
            set => Set(() => EventTime, ref _eventTime, value);
        }

        public int EventType
        {
            get => _eventType;
            set => Set(() => EventType, ref _eventType, value);
        }

        public string EventContent
        {
            get => _eventContent;
            set => Set(() => EventContent, ref _eventContent, value);
        }

        /// <summary>
        /// IsAlarm is set independently of EventType, and the class does not derive one from the
        /// other.
        /// </summary>
        public bool IsAlarm
        {
            get => _isAlarm;
            set => Set(() => IsAlarm, ref _isAlarm, value);
        }
    }
}
