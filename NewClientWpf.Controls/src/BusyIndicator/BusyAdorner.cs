/*
 * Overlays an adorned element with one BusyChrome whose DataContext is that element. Callers set
 * cancel visibility, message and corner radius through the adorner, and FireCancel raises Cancel
 * to any subscribers.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace NewClientWpf.Controls.BusyIndicator
{
    /// <summary>
    /// The busy indicator UI our window "decorator"
    /// </summary>
    public class BusyAdorner : Adorner
    {
        readonly BusyChrome _chrome;

        public BusyAdorner(UIElement adornedElement, string styleKey = null)
            : base(adornedElement)
        {
            IsHitTestVisible = true;

            //Tell the WPF system to add ourself as a "visual child"
            _chrome = new BusyChrome
            {
                DataContext = adornedElement
            };

            // Registering the chrome as a visual child, together with VisualChildrenCount
            // returning 1 and GetVisualChild returning it, is what lets WPF render and hit-test
            // it.
            AddVisualChild(_chrome);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public event EventHandler Cancel;

        public void SetCancel(bool showCancel)
        {
            _chrome.AllowCancel = showCancel;
        }

        public void FireCancel()
        {
            // Copying the delegate to a local means a handler unsubscribing between the null check
            // and the call cannot cause a null invocation.
            var handlers = Cancel;
            if (handlers != null)
            {
                handlers(this, EventArgs.Empty);
            }
        }

        public void SetMessage(string msg)
        {
            _chrome.Message = msg;
        }

        public void SetCornerRadius(int cornerRadius)
        {
            _chrome.CornerRadius = cornerRadius;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _chrome;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // The chrome is stretched over the full bounds given to the adorner.
            _chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
