using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace NewClientWpf.Controls.UserControls.DateTimePicker
{
    /// <summary>
    /// The drop-down of DateTimePicker: a calendar for the date and hour, minute and second
    /// lists for the time, as the picker's DateTimeType asks. OK reports the choice as
    /// "yyyy-MM-dd HH:mm:ss" through DateTimeOK; in Date mode a picked day is reported at once
    /// unless DateConfirm asks for OK. Days given to AddDay are the days that hold data; with
    /// ShowHasData they are shown in bold.
    /// </summary>
    public partial class TDateTimeView : UserControl
    {
        private const string Format = "yyyy-MM-dd HH:mm:ss";
        private readonly DateTimeType _type;
        private readonly HashSet<DateTime> _dataDays = new HashSet<DateTime>();

        public TDateTimeView(string dateTime, DateTimeType type)
        {
            InitializeComponent();
            _type = type;
            cbHour.ItemsSource = Enumerable.Range(0, 24).Select(i => i.ToString("00")).ToList();
            cbMinute.ItemsSource = Enumerable.Range(0, 60).Select(i => i.ToString("00")).ToList();
            cbSecond.ItemsSource = Enumerable.Range(0, 60).Select(i => i.ToString("00")).ToList();

            // The picker's fields start at "0000-01-01 00:00:00" before a value is set; today is
            // shown instead of a date that cannot be parsed.
            DateTime value;
            if (!DateTime.TryParseExact(dateTime, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) || value.Year < 1900)
            {
                value = DateTime.Now;
            }
            calendar.SelectedDate = value.Date;
            calendar.DisplayDate = value.Date;
            cbHour.SelectedIndex = value.Hour;
            cbMinute.SelectedIndex = value.Minute;
            cbSecond.SelectedIndex = value.Second;

            calendar.Visibility = type == DateTimeType.Time ? Visibility.Collapsed : Visibility.Visible;
            pnlTime.Visibility = type == DateTimeType.Date ? Visibility.Collapsed : Visibility.Visible;
            calendar.Loaded += (s, e) => MarkDataDays();
        }

        /// <summary>
        /// Raised with the chosen value as "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public event Action<string> DateTimeOK;

        /// <summary>
        /// Raised when a day is picked in the calendar.
        /// </summary>
        public event Action OnSelectValue;

        /// <summary>
        /// Raised with the first day of the month the calendar moved to.
        /// </summary>
        public event Action<DateTime> OnSelectMonth;

        public bool ShowHasData { get; set; }

        public bool DateConfirm { get; set; }

        public void AddDay(List<DateTime> days)
        {
            days?.ForEach(d => _dataDays.Add(d.Date));
            MarkDataDays();
        }

        public void ClearSelectDays()
        {
            _dataDays.Clear();
            MarkDataDays();
        }

        private DateTime SelectedValue
        {
            get
            {
                var date = _type == DateTimeType.Time ? DateTime.Now.Date : (calendar.SelectedDate ?? DateTime.Now.Date);
                return date.AddHours(Math.Max(cbHour.SelectedIndex, 0))
                    .AddMinutes(Math.Max(cbMinute.SelectedIndex, 0))
                    .AddSeconds(Math.Max(cbSecond.SelectedIndex, 0));
            }
        }

        private void Calendar_OnSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            OnSelectValue?.Invoke();
            if (_type == DateTimeType.Date && !DateConfirm && calendar.SelectedDate.HasValue)
            {
                DateTimeOK?.Invoke(SelectedValue.ToString(Format, CultureInfo.InvariantCulture));
            }
        }

        private void Calendar_OnDisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            var shown = e.AddedDate ?? calendar.DisplayDate;
            OnSelectMonth?.Invoke(new DateTime(shown.Year, shown.Month, 1));
            Dispatcher.BeginInvoke(new Action(MarkDataDays));
        }

        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            DateTimeOK?.Invoke(SelectedValue.ToString(Format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Bolds the shown days that hold data.
        /// </summary>
        private void MarkDataDays()
        {
            foreach (var button in FindDayButtons(calendar))
            {
                var isDataDay = ShowHasData && button.DataContext is DateTime && _dataDays.Contains(((DateTime)button.DataContext).Date);
                button.FontWeight = isDataDay ? FontWeights.Bold : FontWeights.Normal;
            }
        }

        private static IEnumerable<CalendarDayButton> FindDayButtons(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is CalendarDayButton)
                {
                    yield return (CalendarDayButton)child;
                }
                foreach (var button in FindDayButtons(child))
                {
                    yield return button;
                }
            }
        }
    }
}
