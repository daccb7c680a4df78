/*
 * Time-of-day picker that shows hour, minute and second in three content parts. The Time
 * dependency property drives the display through its change callback, and editing the parts writes
 * a new Time back with the date fixed at 1970-01-01. When UseAsStartEnd is set and the DataContext
 * is a TimeIntervalModel, the edited time is also copied into the start or end of the first or
 * second time list. IsTimeListOne and IsStart choose which one. Invalid parts restore the display
 * from Time when focus leaves.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.UserControls
{
    /// <summary>
    /// MyDateTimePicker.xaml 的交互逻辑
    /// </summary>
    public partial class MyDateTimePicker : UserControl
    {
        #region 依赖属性
        /// <summary>
        /// Each change of value, whether from a binding or from code, runs
        /// OnPropertyChangedCallback, which redraws the three parts.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(DateTime), typeof(MyDateTimePicker), new PropertyMetadata(default(DateTime), new PropertyChangedCallback(OnPropertyChangedCallback)));

        /// <summary>
        /// 指定当前控件当前时间
        /// </summary>
        public DateTime Time
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Only when this is true does losing focus also write the time into the DataContext's time
        /// lists.
        /// </summary>
        public static readonly DependencyProperty UseAsStartEndProperty =
            DependencyProperty.Register("UseAsStartEnd", typeof(bool), typeof(MyDateTimePicker), new PropertyMetadata(false));

        /// <summary>
        /// 是否用于时间列表
        /// </summary>
        public bool UseAsStartEnd
        {
            get { return (bool)GetValue(UseAsStartEndProperty); }
            set { SetValue(UseAsStartEndProperty, value); }
        }

        /// <summary>
        /// Picks StartTime when true and EndTime when false as the field that receives the edited
        /// time.
        /// </summary>
        public static readonly DependencyProperty IsStartProperty =
            DependencyProperty.Register("IsStart", typeof(bool), typeof(MyDateTimePicker), new PropertyMetadata(false));

        /// <summary>
        /// 是否开始时间
        /// </summary>
        public bool IsStart
        {
            get { return (bool)GetValue(IsStartProperty); }
            set { SetValue(IsStartProperty, value); }
        }

        /// <summary>
        /// Picks TimeListOne when true and TimeListTwo when false as the list that receives the
        /// edited time.
        /// </summary>
        public static readonly DependencyProperty IsTimeListOneProperty =
            DependencyProperty.Register("IsTimeListOne", typeof(bool), typeof(MyDateTimePicker), new PropertyMetadata(false));

        public bool IsTimeListOne
        {
            get { return (bool)GetValue(IsTimeListOneProperty); }
            set { SetValue(IsTimeListOneProperty, value); }
        }
        #endregion

        #region 构造函数
        public MyDateTimePicker()
        {
            InitializeComponent();
            // All three parts share one handler, so leaving any of them re-reads all three.
            this.hourPart.LostFocus += HourPart_LostFocus;
            this.minutePart.LostFocus += HourPart_LostFocus;
            this.secondPart.LostFocus += HourPart_LostFocus;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 属性改变通知回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all pickers, so the cast recovers the instance
            // whose Time changed.
            var owner = d as MyDateTimePicker;

            if (owner == null)
            {
                return;
            }
            //获取当前值
            var val = (DateTime)e.NewValue;

            //根据父级属性值确定时间
            owner.UpdateUI(val);
        }

        /// <summary>
        /// A failed TryParse leaves 0, so an empty or non-numeric part counts as zero. For example,
        /// parts "7", "" and "5" give 07:00:05.
        /// </summary>
        private void HourPart_LostFocus(object sender, RoutedEventArgs e)
        {
            int.TryParse(hourPart.Content.ToString(), out int hour);
            int.TryParse(minutePart.Content.ToString(), out int minute);
            int.TryParse(secondPart.Content.ToString(), out int second);
            // Only the time of day matters, so the date is pinned to 1970-01-01. Values outside
            // 0-23, 0-59 or 0-59 are not accepted and the display reverts to the current Time.
            if (hour < 0 || hour > 23 || minute < 0 || minute > 59 || second < 0 || second > 59)
            {
                UpdateUI(this.Time);
                return;
            }
            // If the value differs from the current Time, the change callback rewrites the parts
            // in plain form, so "07" shows again as "7".
            this.Time = new DateTime(1970, 1, 1, hour, minute, second);
            if (UseAsStartEnd)
            {
                // Without a TimeIntervalModel DataContext only Time is updated, and no list is
                // touched.
                if (!(DataContext is TimeIntervalModel timeInterval))
                {
                    return;
                }
                if (IsTimeListOne)
                {
                    if (IsStart)
                    {
                        timeInterval.TimeListOne.StartTime = Time;
                    }
                    else
                    {
                        timeInterval.TimeListOne.EndTime = Time;
                    }
                }
                else
                {
                    if (IsStart)
                    {
                        timeInterval.TimeListTwo.StartTime = Time;
                    }
                    else
                    {
                        timeInterval.TimeListTwo.EndTime = Time;
                    }
                }
            }
        }

        private void HourPart_TextInput(object sender, TextCompositionEventArgs e)
        {
            int.TryParse(hourPart.Content.ToString(), out int hour);
            int.TryParse(minutePart.Content.ToString(), out int minute);
            int.TryParse(secondPart.Content.ToString(), out int second);
            // This repeats the LostFocus parsing without writing into the time lists, so only the
            // Time property follows the typed text. Out-of-range parts are left to LostFocus.
            if (hour < 0 || hour > 23 || minute < 0 || minute > 59 || second < 0 || second > 59)
            {
                return;
            }
            this.Time = new DateTime(1970, 1, 1, hour, minute, second);
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateUI(DateTime dt)
        {
            // ToString adds no zero padding, so 09:05:03 shows as 9, 5 and 3.
            hourPart.Content = dt.Hour.ToString();
            minutePart.Content = dt.Minute.ToString();
            secondPart.Content = dt.Second.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Routed event arguments that carry a DateTime in NewValue as well as the routed event and its
    /// source.
    /// </summary>
    public class DateTimeRoutedEventArgs : RoutedEventArgs
    {
        public DateTimeRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DateTime NewValue { get; set; }
    }
}
