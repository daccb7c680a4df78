/*
 * A date-and-time input control built from six digit-only text boxes (year, month, day, hour,
 * minute, second) plus a button that opens a calendar popup. Typing and focus loss go through
 * CheckInPut, which clamps each box to its range. When all six boxes are filled on focus loss,
 * CheckInPut assembles them into DateTimeValue. Its change callback writes zero-padded strings
 * back into DateTimePickerViewModel, the data context for the text boxes. The popup's
 * TDateTimeView is created on the first button click and reused afterwards. SelectDays,
 * ClearSelectDays and SelectMonth pass highlighted days and the shown month between the calendar
 * and the host.
 */
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Controls.UserControls.DateTimePicker
{
    /// <summary>
    /// DateTimePicker.xaml 的交互逻辑
    /// </summary>
    public partial class DateTimePicker : UserControl
    {
        /// <summary>
        /// Resolved from the service locator in the constructor and used only to subscribe to the
        /// theme change event.
        /// </summary>
        private IEventAggregator _eventAggregator;
        DateTimePickerViewModel _VM;
        /// <summary>
        /// Stays null until the icon button is first clicked, so the SelectDays and ClearSelectDays
        /// callbacks check it before forwarding anything.
        /// </summary>
        public TDateTimeView dtView;

        /// <summary>
        /// Holds the six padded strings shown in the boxes; DateTimeValueChanged rewrites all of
        /// them whenever DateTimeValue changes.
        /// </summary>
        public DateTimePickerViewModel VM
        {
            get { return _VM; }
            set { _VM = value; }
        }

        /// <summary>
        /// No default value is given, so the property starts at default(DateTime) and the view
        /// model keeps its own initial strings until a value is set.
        /// </summary>
        public static readonly DependencyProperty DateTimeValueProperty = DependencyProperty.Register("DateTimeValue", typeof(DateTime), typeof(DateTimePicker),
            new PropertyMetadata(new PropertyChangedCallback(DateTimeValueChanged)));//选择的DateTime

        public static readonly DependencyProperty DateTimeTypeProperty = DependencyProperty.Register("DateTimeType", typeof(DateTimeType), typeof(DateTimePicker), new PropertyMetadata(new PropertyChangedCallback(DateTimeTypeChanged)));

        //应该单选还 多选
        public static readonly DependencyProperty CanMultiSelectProperty = DependencyProperty.Register("CanMultiSelect", typeof(bool), typeof(DateTimePicker),
            new PropertyMetadata(false, new PropertyChangedCallback(CanMultiSelectChanged)));//是否多选模式
        /// <summary>
        /// The DateTime.Now default is read once, when the static field is initialized, and then
        /// shared by every instance that never sets SelectMonth.
        /// </summary>
        public static readonly DependencyProperty SelectMonthProperty = DependencyProperty.Register("SelectMonth", typeof(DateTime), typeof(DateTimePicker),
            new PropertyMetadata(DateTime.Now, new PropertyChangedCallback(SelectMonthChanged)));//应该选择的年月设置

        //选择的时间集合
        public static readonly DependencyProperty SelectDaysProperty = DependencyProperty.Register("SelectDays", typeof(ObservableCollection<DateTime>), typeof(DateTimePicker), new PropertyMetadata(null, new PropertyChangedCallback(OnDatesChanged)));

        //判断清除选中的时间集合
        public static readonly DependencyProperty ClearSelectDaysProperty = DependencyProperty.Register("ClearSelectDays", typeof(bool), typeof(DateTimePicker), new PropertyMetadata(false, new PropertyChangedCallback(OnClearSelectDaysChanged)));

        /// <summary>
        /// Only a change to true with an existing calendar clears it; to clear again, the host must
        /// first set false, because an unchanged value raises no callback.
        /// </summary>
        public bool ClearSelectDays
        {
            get { return (bool)GetValue(ClearSelectDaysProperty); }
            set { SetValue(ClearSelectDaysProperty, value); }
        }
        /// <summary>
        /// Only assigning a new collection raises OnDatesChanged; adding items to the same
        /// collection does not reach the calendar.
        /// </summary>
        public ObservableCollection<DateTime> SelectDays
        {
            get { return (ObservableCollection<DateTime>)GetValue(SelectDaysProperty); }
            set { SetValue(SelectDaysProperty, value); }
        }
        /// <summary>
        /// Forwards a true ClearSelectDays to the calendar's ClearSelectDays; a false value or a
        /// calendar that was never opened is ignored.
        /// </summary>
        private static void OnClearSelectDaysChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue is bool)
            {
                var dateTimeView = obj as DateTimePicker;
                if (dateTimeView.dtView != null && (bool)args.NewValue)
                {
                    dateTimeView.dtView.ClearSelectDays();
                }
            }
        }
        /// <summary>
        /// Copies the new collection into a List and hands it to the calendar's AddDay; with no
        /// calendar yet, iconBtn_Click later sends SelectDays itself through AddSelectDay.
        /// </summary>
        private static void OnDatesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue is ObservableCollection<DateTime>)
            {
                var dateTimeView = obj as DateTimePicker;
                if (dateTimeView.dtView != null)
                {
                    List<DateTime> ls = new List<DateTime>();
                    foreach (var i in (ObservableCollection<DateTime>)args.NewValue)
                    {
                        ls.Add(i);
                    }
                    dateTimeView.dtView.AddDay(ls);
                }
            }
        }

        /// <summary>
        /// Used when the calendar is first built; a null collection leaves the calendar without
        /// highlighted days.
        /// </summary>
        private void AddSelectDay(ObservableCollection<DateTime> days)//这个方法是调用日历进行渲染
        {
            if (days == null)
            {
                return;
            }
            dtView.AddDay(days.ToList());
        }

        public DateTime SelectMonth
        {
            get { return (DateTime)GetValue(SelectMonthProperty); }
            set { SetValue(SelectMonthProperty, value); }
        }

        public DateTimeType DateTimeType//类型
        {
            get { return (DateTimeType)GetValue(DateTimeTypeProperty); }
            set { SetValue(DateTimeTypeProperty, value); }
        }
        /// <summary>
        /// Two stores are kept in step here: the plain DateTime property and the dependency
        /// property.
        /// </summary>
        public DateTime DateTimeValue//具体的日期
        {
            get
            {
                // The stored value is returned as is, independent of the current culture.
                return (DateTime)GetValue(DateTimeValueProperty);
            }
            // A binding or style writes through SetValue and skips this setter, so the DateTime
            // property follows only assignments made through this property or the popup's confirm
            // handler.
            set
            {
                DateTime = value;
                SetValue(DateTimeValueProperty, value);
            }
        }
        /// <summary>
        /// Reads and writes the CanMultiSelect dependency property; iconBtn_Click copies it to the
        /// calendar and uses it to choose DateConfirm.
        /// </summary>
        public bool ShowHasData//是否显示历史数据的属性
        {
            get { return (bool)GetValue(CanMultiSelectProperty); }
            set { SetValue(CanMultiSelectProperty, value); }
        }


        /// <summary>
        /// 属性判断的方法
        /// </summary>
        public static void CanMultiSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        public static void SelectDaysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        public static void SelectMonthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Sets the date icon first and swaps it for the time icon only in Time mode. Time shows
        /// only the time panel and Date only the date panel, both at 115 width. Any other type
        /// shows both panels at 175.
        /// </summary>
        public static void DateTimeTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimePicker dateTimeView = d as DateTimePicker;
            if (dateTimeView != null)
            {
                var r = new Uri(ResourceHelper.FindKey("dateImg"), UriKind.RelativeOrAbsolute);
                dateTimeView.iconBtn.icon.Source = new System.Windows.Media.Imaging.BitmapImage(r);
                if (dateTimeView.DateTimeType == DateTimeType.Time)
                {
                    dateTimeView.pnlDate.Visibility = Visibility.Collapsed;
                    dateTimeView.pnlTime.Visibility = Visibility.Visible;
                    dateTimeView.MinWidth = 115;
                    r = new Uri(ResourceHelper.FindKey("timeImg"), UriKind.RelativeOrAbsolute);
                    dateTimeView.iconBtn.icon.Source = new System.Windows.Media.Imaging.BitmapImage(r);
                }
                else if (dateTimeView.DateTimeType == DateTimeType.Date)
                {
                    dateTimeView.pnlTime.Visibility = Visibility.Collapsed;
                    dateTimeView.pnlDate.Visibility = Visibility.Visible;
                    dateTimeView.MinWidth = 115;
                }
                else
                {
                    dateTimeView.pnlDate.Visibility = Visibility.Visible;
                    dateTimeView.pnlTime.Visibility = Visibility.Visible;
                    dateTimeView.MinWidth = 175;
                }
            }
        }

        /// <summary>
        /// Splits the new value into padded strings. For example, 2024-03-05 09:07:00 gives Year
        /// "2024", Month "03", Day "05", Hour "09", Minute "07" and Second "00".
        /// </summary>
        public static void DateTimeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimePicker dateTimeView = d as DateTimePicker;
            if (dateTimeView != null)
            {
                dateTimeView.VM.Year = ((DateTime)e.NewValue).Year.ToString().PadLeft(4, '0');
                dateTimeView.VM.Month = ((DateTime)e.NewValue).Month.ToString().PadLeft(2, '0');
                dateTimeView.VM.Day = ((DateTime)e.NewValue).Day.ToString().PadLeft(2, '0');
                dateTimeView.VM.Hour = ((DateTime)e.NewValue).Hour.ToString().PadLeft(2, '0');
                dateTimeView.VM.Minute = ((DateTime)e.NewValue).Minute.ToString().PadLeft(2, '0');
                dateTimeView.VM.Second = ((DateTime)e.NewValue).Second.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// The view model must exist before DataContext is set, and both precede any DateTimeValue
        /// change, because DateTimeValueChanged dereferences VM.
        /// </summary>
        public DateTimePicker()
        {
            InitializeComponent();
            VM = new DateTimePickerViewModel();

            txtDateTime.DataContext = VM;

            // The handler runs on the UI thread because OnChangedTheme touches controls.
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            //订阅主题切换事件
            _eventAggregator.GetEvent<PubStubEvents.ThemeChangedEvent>().Subscribe(OnChangedTheme, ThreadOption.UIThread);
            this.Loaded += DateTimePicker_Loaded;
        }

        /// <summary>
        /// Applies the icon once on load, since a DateTimeType set in XAML may be handled before
        /// the theme resources resolve the image.
        /// </summary>
        private void DateTimePicker_Loaded(object sender, RoutedEventArgs e)
        {
            OnChangedTheme(0);
        }
        /// <summary>
        /// Month texts treated as 31-day months in both one- and two-digit forms; any month text
        /// not listed is limited to 30 days, with February narrowed further by CheckLeapMonth.
        /// </summary>
        private List<string> LsMonth = new List<string>() { "1", "3", "5", "7", "8", "10", "12", "01", "03", "05", "07", "08" };
        private void txt_MouseEnter(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// Runs the full check on focus loss: empty boxes are filled from the current time and a
        /// complete set is committed to DateTimeValue.
        /// </summary>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            CheckInPut(sender as TextBox, true);
        }
        /// <summary>
        /// The icon and date panel depend only on DateTimeType; the theme number is not read.
        /// Resource keys are looked up again so the image matches the active theme's resources.
        /// </summary>
        private void OnChangedTheme(int theme)
        {
            Uri resourceLocater = null;

            if (this.DateTimeType == DateTimeType.Time)
            {
                pnlDate.Visibility = Visibility.Collapsed;
                this.MinWidth = 115;
                resourceLocater = new Uri(ResourceHelper.FindKey("timeImg"), UriKind.RelativeOrAbsolute);
                iconBtn.icon.Source = new System.Windows.Media.Imaging.BitmapImage(resourceLocater);
            }
            else
            {
                pnlDate.Visibility = Visibility.Visible;
                resourceLocater = new Uri(ResourceHelper.FindKey("dateImg"), UriKind.RelativeOrAbsolute);
                iconBtn.icon.Source = new System.Windows.Media.Imaging.BitmapImage(resourceLocater);
            }
        }
        /// <summary>
        /// Clamps the day box for February: 1 to 29 in a leap year and 1 to 28 otherwise. It
        /// returns early if either the year or the day box is empty.
        /// </summary>
        private void CheckLeapMonth()
        {

            if (string.IsNullOrEmpty(txtYear.Text) || string.IsNullOrEmpty(txtDay.Text))
            {
                return;
            }

            int day = int.Parse(txtDay.Text);
            int y = int.Parse(txtYear.Text);
            // Gregorian rule: 2024 and 2000 are leap years, while 1900 is not because it is
            // divisible by 100 but not by 400.
            if ((y % 4 == 0 && y % 100 != 0) || y % 400 == 0)
            {
                if (day > 29)
                {
                    txtDay.Text = "29";
                }
                else if (day < 1)
                {
                    txtDay.Text = "01";
                }
            }
            else
            {
                if (day > 28)
                {
                    txtDay.Text = "28";
                }
                else if (day < 1)
                {
                    txtDay.Text = "01";
                }
            }
        }
        /// <summary>
        /// 判断输入数值是否合法
        /// </summary>
        /// <param name="txtBox">当前文本输入框</param>
        /// <param name="isLostFocusCheck">是否失去焦点判断</param>
        private void CheckInPut(TextBox txtBox, bool isLostFocusCheck = false)
        {
            // Handles both typing (isLostFocusCheck false) and focus loss (true). While typing, an
            // empty box is left alone so the user can clear and retype.
            string txt = txtBox.Text;
            int val = 0;
            if (!isLostFocusCheck)
            {
                if (string.IsNullOrEmpty(txt))
                {
                    return;
                }
            }
            if (!string.IsNullOrEmpty(txt))
            {
                // element_TextInput blocks typed non-digits and MaxLength caps the width. Pasted
                // text can still hold non-digits, which are stripped before the check runs again.
                if (!int.TryParse(txt, out val))
                {
                    // Stripping digits changes the text, so a later TextChanged check sees the
                    // cleaned value; this pass stops here.
                    txtBox.Text = Regex.Replace(txt, "[^0-9]", "");
                    return;
                }
            }
            // The box is identified by comparing its Name with each field's Name, so every box
            // needs a distinct name.
            if (txtBox.Name == txtYear.Name)
            {
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtBox.Text = DateTime.Now.Year.ToString();
                        return;
                    }
                }
                // Keeps the year inside DateTime's range, 1 to 9999, with 1 shown as "0001".
                if (val > DateTime.MaxValue.Year)
                {
                    txtBox.Text = DateTime.MaxValue.Year.ToString();
                }
                else if (val < DateTime.MinValue.Year)
                {
                    txtBox.Text = DateTime.MinValue.Year.ToString().PadLeft(4, '0');
                }
                // February's day is re-checked when the year box is left, not on each typed
                // digit, so a partly typed year does not cut day 29.
                if (isLostFocusCheck && (txtMonth.Text == "2" || txtMonth.Text == "02"))
                {
                    CheckLeapMonth();
                }
            }
            else if (txtBox.Name == txtMonth.Name)
            {
                // An empty month on focus loss becomes the current month, padded to two digits.
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtMonth.Text = DateTime.Now.Month.ToString().PadLeft(2, '0');
                        return;
                    }
                }
                if (val > 12)
                {
                    txtBox.Text = "12";

                }
                else if (val < 1)
                {
                    txtBox.Text = "01";
                }
                // Changing the month can invalidate the day. For example, month "4" with day "31"
                // makes the day 30. Month "02" with day "31" first becomes 30, then CheckLeapMonth
                // gives 29 or 28 by year.
                if (txtDay.Text != "")
                {
                    if (!LsMonth.Contains(txtMonth.Text))
                    {
                        txtDay.Text = Math.Min(Convert.ToInt32(txtDay.Text), 30).ToString();
                        if (txtMonth.Text == "2" || txtMonth.Text == "02")
                        {
                            CheckLeapMonth();
                        }
                    }
                }
            }
            else if (txtBox.Name == txtDay.Name)
            {
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtDay.Text = System.DateTime.Now.Day.ToString().PadLeft(2, '0');
                        return;
                    }
                }
                // The day limit depends on the month text: listed months allow 1 to 31, February
                // defers to CheckLeapMonth, and other months allow 1 to 30.
                if (LsMonth.Contains(txtMonth.Text))
                {
                    if (val > 31)
                    {
                        txtBox.Text = "31";
                    }
                    else if (val < 1)
                    {
                        txtBox.Text = "01";
                    }
                }
                else if (txtMonth.Text == "2" || txtMonth.Text == "02")
                {
                    CheckLeapMonth();
                }
                else if (val > 30)
                {
                    txtDay.Text = "30";
                }
                else if (val < 1)
                {
                    txtDay.Text = "01";
                }
            }
            else if (txtBox.Name == txtHour.Name)
            {
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtHour.Text = System.DateTime.Now.Hour.ToString().PadLeft(2, '0');
                        return;
                    }
                }
                // Hours run from 0 to 23; minutes and seconds below use 0 to 59.
                if (val > 23)
                {
                    txtBox.Text = "23";
                }
                else if (val < 0)
                {
                    txtBox.Text = "00";
                }
            }
            else if (txtBox.Name == txtMinute.Name)
            {
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtMinute.Text = System.DateTime.Now.Minute.ToString().PadLeft(2, '0');
                        return;
                    }
                }
                if (val > 59)
                {
                    txtBox.Text = "59";
                }
                else if (val < 0)
                {
                    txtBox.Text = "00";
                }
            }
            else if (txtBox.Name == txtSecond.Name)
            {
                if (isLostFocusCheck)
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        txtSecond.Text = System.DateTime.Now.Second.ToString().PadLeft(2, '0');
                        return;
                    }
                }
                if (val > 59)
                {
                    txtBox.Text = "59";
                }
                else if (val < 0)
                {
                    txtBox.Text = "00";
                }
            }
            // Commits only on focus loss and only when every box has text, so a partly filled
            // control never changes DateTimeValue.
            if (isLostFocusCheck)
            {
                if (!string.IsNullOrEmpty(txtYear.Text) && !string.IsNullOrEmpty(txtMonth.Text) && !string.IsNullOrEmpty(txtDay.Text)
                    && !string.IsNullOrEmpty(txtHour.Text) && !string.IsNullOrEmpty(txtMinute.Text) && !string.IsNullOrEmpty(txtSecond.Text))
                {
                    // Builds text such as "2024-3-5 9:7:0" and parses it. Setting DateTimeValue
                    // then writes padded strings back into the view model through
                    // DateTimeValueChanged.
                    DateTimeValue = System.Convert.ToDateTime(string.Format("{0}-{1}-{2} {3}:{4}:{5}", txtYear.Text, txtMonth.Text, txtDay.Text, txtHour.Text, txtMinute.Text, txtSecond.Text));
                }
            }
        }
        /// <summary>
        /// Runs on every text change, so clamping happens while typing; filling empty boxes and
        /// committing the value are left to focus loss.
        /// </summary>
        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            CheckInPut(sender as TextBox, false);

        }

        /// <summary>
        /// Enter always moves to the next box. The arrow keys move focus only when the caret is at
        /// the edge with nothing selected, so they still move the caret inside a box.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (e.Key == Key.Enter)
            {
                //Enter按键
                MoveFocus(true);//向后移动焦点
            }
            else if (e.Key == Key.Right)
            {
                //右方向键
                if (txt.SelectionStart == txt.Text.Length && txt.SelectionLength == 0)
                {
                    MoveFocus(true);//向后移动焦点
                }
            }
            else if (e.Key == Key.Left)//左方向键
            {
                if (txt.SelectionStart == 0 && txt.SelectionLength == 0)
                {
                    MoveFocus(false);//向前移动焦点
                }
            }
        }

        /// <summary>
        /// 移动控件焦点
        /// </summary>
        /// <param name="IsNext">True 下一个/ False 上一个</param>
        private void MoveFocus(bool IsNext = true)
        {
            // The request moves keyboard focus from the focused element; focus then leaves this
            // picker if it is in its last or first box.
            var focusedItem = Keyboard.FocusedElement as UIElement;
            if (IsNext)
            {
                focusedItem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else
            {
                focusedItem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }


            // After the move, an exact TextBox has all its text selected, so the next keystrokes
            // replace the old value.
            var focused = Keyboard.FocusedElement as UIElement;
            if (focused != null)
            {
                if (focused.GetType() == typeof(TextBox))
                {
                    ((TextBox)focused).SelectAll();
                }
            }
        }

        /// <summary>
        /// Marking non-digit input as handled stops it before it reaches the box; pasted text is
        /// filtered later by CheckInPut.
        /// </summary>
        private void element_TextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9]+");
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// The string argument is not read; all setup comes from the parameterless constructor.
        /// </summary>
        public DateTimePicker(string txt)
            : this()
        {

        }

        /// <summary>
        /// Clears any background set on the text box while the mouse was over it.
        /// </summary>
        private void element_MouseLeave(object sender, MouseEventArgs e)
        {
            var txt = sender as TextBox;
            txt.Background = null;
        }

        /// <summary>
        /// A second click closes an open popup. Otherwise the calendar is created once, seeded with
        /// the current view-model strings and DateTimeType, and then reused.
        /// </summary>
        private void iconBtn_Click(object sender, RoutedEventArgs e)
        {
            if (popChioce.IsOpen)
            {
                popChioce.IsOpen = false;
                return;
            }
            if (dtView == null)
            {
                dtView = new TDateTimeView(string.Format("{0}-{1}-{2} {3}:{4}:{5}", VM.Year, VM.Month, VM.Day, VM.Hour, VM.Minute, VM.Second), this.DateTimeType);
                dtView.ShowHasData = ShowHasData;
                dtView.OnSelectMonth += OnSelectMonth;
                // The calendar asks for confirmation only when ShowHasData is on and the picker is
                // in Date mode.
                if (ShowHasData && this.DateTimeType == DateTimeType.Date)
                    dtView.DateConfirm = true;
                else
                    dtView.DateConfirm = false;

                // Passes the highlighted days already bound to SelectDays; later replacements
                // arrive through OnDatesChanged.
                AddSelectDay(SelectDays);
                // The calendar reports its choice as "yyyy-MM-dd HH:mm:ss" text. The result goes
                // to both DateTime and DateTimeValue, and the popup closes.
                dtView.DateTimeOK += (dateTimeStr) =>
                {
                    try
                    {
                        // TryParseExact uses the invariant culture, so the calendar's fixed format
                        // parses the same way under any system locale.
                        DateTime.TryParseExact(dateTimeStr, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out DateTime t);
                        DateTime = t;
                        DateTimeValue = t;//设定值
                        popChioce.IsOpen = false;
                    }
                    catch { }
                };
                // After a selection, StaysOpen stays true for about one second so the popup is not
                // closed by outside clicks. The reset goes through the dispatcher because it runs
                // on a worker task.
                dtView.OnSelectValue += () =>
                {
                    popChioce.StaysOpen = true;
                    Task.Factory.StartNew(() =>
                    {
                        System.Threading.Thread.Sleep(1000);//一秒后执行
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            popChioce.StaysOpen = false;
                        });
                    });
                };
                // The calendar becomes the popup's content only once, inside this first-creation
                // block.
                popChioce.Child = dtView;
            }
            popChioce.IsOpen = true;


        }

        /// <summary>
        /// Passes the calendar's shown month to the SelectMonth dependency property so a binding
        /// host can react to month navigation.
        /// </summary>
        private void OnSelectMonth(DateTime date)
        {
            SelectMonth = date;
        }

        /// <summary>
        /// A plain CLR property with no change notification, updated by the DateTimeValue setter
        /// and by the calendar's confirm handler.
        /// </summary>
        public DateTime DateTime { get; set; }
    }

    /// <summary>
    /// Holds the six fields as padded strings; each setter goes through the base class Set with a
    /// property expression.
    /// </summary>
    public class DateTimePickerViewModel : NewClientWpf.Infrastructure.BaseDialogViewModel
    {
        /// <summary>
        /// The initial strings stand until DateTimeValue first changes; iconBtn_Click formats them
        /// into the calendar's starting text.
        /// </summary>
        string _Year = "0000";
        public string Year
        {
            get
            {
                return _Year;
            }
            set
            {
                Set(() => Year, ref _Year, value);
            }
        }
        string _Month = "01";
        public string Month
        {
            get
            {
                return _Month;
            }
            set
            {
                Set(() => Month, ref _Month, value);
            }
        }

        string _Day = "01";
        public string Day
        {
            get
            {
                return _Day;
            }
            set
            {
                Set(() => Day, ref _Day, value);
            }
        }

        string _Hour = "00";
        public string Hour
        {
            get
            {
                return _Hour;
            }
            set
            {
                Set(() => Hour, ref _Hour, value);
            }
        }

        string _Minute = "00";
        public string Minute
        {
            get
            {
                return _Minute;
            }
            set
            {
                Set(() => Minute, ref _Minute, value);
            }
        }

        string _Seconde = "00";
        public string Second
        {
            get
            {
                return _Seconde;
            }
            set
            {
                Set(() => Second, ref _Seconde, value);
            }
        }
    }
}
