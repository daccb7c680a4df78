/*
 * A behavior for a StatusBarItem that makes the item's background pulse from red to a light blue
 * while Enable is true and JumpCondition is above zero; otherwise it sets the foreground to red
 * and stops the pulse. The Enable and JumpCondition change callbacks make that same decision. The
 * storyboard is built once per instance in the constructor, with a random duration and start
 * delay. Its target is set in OnAttached. Property changes made before attachment are ignored
 * because AssociatedObject is still null.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace NewClientWpf.Modules.Statistatics
{
    public class JumpAnimationBehavior : Behavior<StatusBarItem>
    {
        /// <summary>
        /// Treated as a count: only values above zero can start the animation.
        /// </summary>
        public static readonly DependencyProperty JumpConditionProperty = DependencyProperty.Register("JumpCondition", typeof(int), typeof(JumpAnimationBehavior),
            new PropertyMetadata(0, OnJumpConditionChanged));
        public static readonly DependencyProperty EnableProperty = DependencyProperty.Register("Enable", typeof(bool), typeof(JumpAnimationBehavior), 
            new PropertyMetadata(false, OnEnableChanged));

        private readonly Storyboard _jumpStoryboard;
        private readonly ColorAnimation _colorAnimation;

        public bool Enable
        {
            get { return (bool)GetValue(EnableProperty); }
            set { SetValue(EnableProperty, value); }
        }

        /// <summary>
        /// Each instance gets its own timing, so items that start together drift apart.
        /// </summary>
        public JumpAnimationBehavior()
        {
            _jumpStoryboard = new Storyboard();

            _colorAnimation = new ColorAnimation
            {
                From = Colors.Red,
                To = Color.FromRgb(173, 204, 251)
            };

            var random = new Random(DateTime.Now.Millisecond);
            // Duration falls between 1500 and 2000 ms and the start delay between 0 and 500 ms;
            // for example, NextDouble returning 0.5 gives 1750 ms, and a later 0.5 gives a 250 ms
            // delay.
            double durationMillisecond = 1500 + random.NextDouble() * 500;
            _colorAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(durationMillisecond));
            _colorAnimation.BeginTime = TimeSpan.FromMilliseconds(random.NextDouble() * 500);
            // The first 80% of each cycle speeds up and the last 20% slows down.
            _colorAnimation.AccelerationRatio = 0.8;
            _colorAnimation.DecelerationRatio = 0.2;
            _colorAnimation.RepeatBehavior = RepeatBehavior.Forever;

            _jumpStoryboard.Children.Add(_colorAnimation);
        }

        public int JumpCondition
        {
            get { return (int)GetValue(JumpConditionProperty); }
            set { SetValue(JumpConditionProperty, value); }
        }

        /// <summary>
        /// Enabling starts the pulse only if JumpCondition is already positive, while disabling
        /// always stops it and resets the foreground to red.
        /// </summary>
        private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var jump = d as JumpAnimationBehavior;
            if (jump == null || jump.AssociatedObject == null)
                return;

            if ((bool)e.NewValue)
            {
                if (jump.JumpCondition > 0)
                {
                    jump.AssociatedObject.Foreground = Brushes.White;
                    jump.BeginAnimation();
                }
                else
                {
                    jump.AssociatedObject.Foreground = Brushes.Red;
                    jump.StopAnimation();
                }
            }
            else
            {
                jump.AssociatedObject.Foreground = Brushes.Red;
                jump.StopAnimation();
            }
        }

        private static void OnJumpConditionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var jump = d as JumpAnimationBehavior;
            if (jump == null || jump.AssociatedObject == null)
                return;

            // If the new value does not parse, tmpValue is 0, which takes the stop branch.
            int.TryParse(e.NewValue.ToString(), out int tmpValue);
            if (jump.Enable && tmpValue > 0)
            {
                jump.AssociatedObject.Foreground = Brushes.White;
                jump.BeginAnimation();
            }
            else
            {
                jump.AssociatedObject.Foreground = Brushes.Red;
                jump.StopAnimation();
            }
        }

        private void BeginAnimation()
        {
            // Passing true makes the storyboard controllable, which the Stop call in StopAnimation
            // needs in order to act on this element.
            _jumpStoryboard.Begin(AssociatedObject, true);
        }

        private void StopAnimation()
        {
            _jumpStoryboard.Stop(AssociatedObject);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The target is set here because the item and its Name are only known once the
            // behavior is attached.
            Storyboard.SetTargetName(_colorAnimation, AssociatedObject.Name);
            // This path expects the item's Background to be a SolidColorBrush.
            Storyboard.SetTargetProperty(_colorAnimation, new PropertyPath("(StatusBarItem.Background).(SolidColorBrush.Color)"));
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            _jumpStoryboard.Stop();
        }
    }
}
