/*
 * A numeric up-down that shows a speed converted from a stored value, so the bound SpeedValue and
 * the displayed Value are in different units. SpeedValue is passed through
 * CommonHelper.ConvertBySpeedUnit with SpeedUnit to get Value, and user edits go back through
 * ConvertBackBySpeedUnit. The first SpeedValue within Minimum..Maximum sets Value and flips
 * _hasAssigned, after which incoming SpeedValue changes are ignored. Changing SpeedUnit rescales
 * Value, Maximum and Minimum between units 0 and 1 in place.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MIVOMEX.ParamSet.Utilities;
using Xceed.Wpf.Toolkit;

namespace MIVOMEX.ParamSet.Controls
{
    public class MyIntegerUpDown : IntegerUpDown
    {
        public static readonly DependencyProperty SpeedUnitProperty = DependencyProperty.Register("SpeedUnit", typeof(int), typeof(MyIntegerUpDown), new FrameworkPropertyMetadata(OnSpeedUnitChanged));

        public static readonly DependencyProperty SpeedValueProperty = DependencyProperty.Register("SpeedValue", typeof(int), typeof(MyIntegerUpDown), new FrameworkPropertyMetadata(OnSpeedValueChanged));


        public MyIntegerUpDown()
        {
            // Input-method composition is turned off for this control;
            // DisplayDefaultValueOnEmptyText makes cleared text show DefaultValue.
            InputMethod.SetIsInputMethodEnabled(this, false);
            Loaded += MyIntegerUpDown_Loaded;
            ValueChanged += MyIntegerUpDown_ValueChanged;
            DisplayDefaultValueOnEmptyText = true;
        }

        /// <summary>
        /// _hasAssigned is set once SpeedValue has been pushed into Value. _hasLoaded is set on the
        /// first Loaded event. Either one lets Value edits write back to SpeedValue.
        /// </summary>
        bool _hasAssigned;
        bool _hasLoaded;
        /// <summary>
        /// Loaded can fire again when the control is re-added to the visual tree, so the conversion
        /// from SpeedValue into Value runs only once.
        /// </summary>
        private void MyIntegerUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
                return;

            _hasLoaded = true;
            Value = Convert.ToInt32(CommonHelper.ConvertBySpeedUnit(SpeedValue, SpeedUnit));
        }

        /// <summary>
        /// Until the control is loaded or assigned, Value changes such as the initial default are
        /// not written back. This keeps them from overwriting the incoming SpeedValue. Once
        /// _hasAssigned is true, the write-back returns early in OnSpeedValueChanged, so it does
        /// not loop.
        /// </summary>
        private void MyIntegerUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var value = Convert.ToInt32(e.NewValue);
            if (_hasAssigned || _hasLoaded)
            {
                SpeedValue = (int)CommonHelper.ConvertBackBySpeedUnit(value, SpeedUnit);
            }
        }

        public int SpeedUnit
        {
            get { return (int)GetValue(SpeedUnitProperty); }
            set { SetValue(SpeedUnitProperty, value); }
        }

        public int SpeedValue
        {
            get { return (int)GetValue(SpeedValueProperty); }
            set { SetValue(SpeedValueProperty, value); }
        }

        /// <summary>
        /// Only the first in-range SpeedValue reaches Value.
        /// </summary>
        private static void OnSpeedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numeric = d as MyIntegerUpDown;
            if (numeric != null)
            {
                var value = Convert.ToInt32(e.NewValue);
                if (numeric._hasAssigned)
                    return;

                value = Convert.ToInt32(CommonHelper.ConvertBySpeedUnit(value, numeric.SpeedUnit));
                // An out-of-range value is not shown. Instead SpeedValue is replaced by
                // DefaultValue, or Maximum when there is no default, converted back. That
                // re-enters this callback while _hasAssigned is still false, so the substitute is
                // then checked and shown.
                if (value > numeric.Maximum || value < numeric.Minimum)
                {
                    if (numeric.DefaultValue != null)
                        numeric.SpeedValue = (int)CommonHelper.ConvertBackBySpeedUnit((int)numeric.DefaultValue, numeric.SpeedUnit);
                    else
                        numeric.SpeedValue = (int)CommonHelper.ConvertBackBySpeedUnit((int)numeric.Maximum, numeric.SpeedUnit);
                }
                else
                {
                    numeric.Value = value;
                    numeric._hasAssigned = true;
                }
            }
        }

        /// <summary>
        /// Value is converted before the bounds. The check afterwards resets any value left outside
        /// the new range to Maximum.
        /// </summary>
        private static void OnSpeedUnitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numeric = d as MyIntegerUpDown;
            if (numeric != null)
            {
                var oldUnit = (int)e.OldValue;
                var newUnit = (int)e.NewValue;

                if (numeric.Value != null && numeric.Maximum != null && numeric.Minimum != null)
                {
                    var value = numeric.Value.Value;
                    numeric.Value = ConvertData(value, oldUnit, newUnit);
                }

                if (numeric.Maximum != null && numeric.Minimum != null)
                {
                    // Maximum is truncated and Minimum is rounded up, so both integer bounds stay
                    // inside the converted range. For example, Max 100 and Min 1 going from unit 0
                    // to 1 give 62.137 → 62 and 0.621 → 1.
                    numeric.Maximum = (int)ConvertThresholdData(numeric.Maximum.Value, oldUnit, newUnit);
                    numeric.Minimum = (int)Math.Ceiling(ConvertThresholdData(numeric.Minimum.Value, oldUnit, newUnit));
                    if (numeric.Value < numeric.Minimum || numeric.Value > numeric.Maximum)
                        numeric.Value = numeric.Maximum;
                }
            }
        }

        /// <summary>
        /// Only the 1→0 and 0→1 pairs change the value; any other pair returns it unchanged.
        /// Convert.ToInt32 rounds to the nearest integer, so 100 going from 1 to 0 gives 160.93 →
        /// 161.
        /// </summary>
        private static int ConvertData(int speed, int prevSpeedUnit, int curSpeedUnit)
        {
            if (prevSpeedUnit == 1 && curSpeedUnit == 0)
            {
                speed = Convert.ToInt32(speed * 1.609344027868);
            }
            else if (prevSpeedUnit == 0 && curSpeedUnit == 1)
            {
                speed = Convert.ToInt32(speed * (0.62137119223733));
            }
            return speed;
        }

        /// <summary>
        /// Uses the same factors as ConvertData but returns an unrounded double, so the caller can
        /// choose the rounding direction for each bound.
        /// </summary>
        private static double ConvertThresholdData(int speed, int prevSpeedUnit, int curSpeedUnit)
        {
            double result = speed;
            if (prevSpeedUnit == 1 && curSpeedUnit == 0)
            {
                result = speed * 1.609344027868;
            }
            else if (prevSpeedUnit == 0 && curSpeedUnit == 1)
            {
                result = speed * (0.62137119223733);
            }
            return result;
        }
    }
}
