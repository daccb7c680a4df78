/*
 * Shows a busy overlay by placing a BusyAdorner in the adorner layer while IsBusy is true. The
 * callbacks for IsBusy, Text, CornerRadius and ShowCancel pass new values to the adorner once it
 * exists. Values set before then are applied when ShowAdorner builds it. The adorner is created on
 * the first true IsBusy and afterwards only switched between Visible and Hidden. Its Cancel event
 * is re-raised through this control's Cancel event.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace NewClientWpf.Controls.BusyIndicator
{
	public class BusyIndicator : Control
	{
		public BusyIndicator()
		{
			Loaded += ControlBusyDecorator_Loaded;
		}


		public static readonly DependencyProperty BusyChromeStyleProperty
		  = DependencyProperty.Register("BusyChromeStyle", typeof(string), typeof(BusyIndicator), new UIPropertyMetadata(""));

		public string BusyChromeStyle
		{
			get { return (string)GetValue(BusyChromeStyleProperty); }
			set { SetValue(BusyChromeStyleProperty, value); }
		}


		public static readonly DependencyProperty IsBusyProperty
		  = DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new UIPropertyMetadata(false, OnIsBusyPropertyChangedCallback));

		public bool IsBusy
		{
			get { return (bool)GetValue(IsBusyProperty); }
			set { SetValue(IsBusyProperty, value); }
		}

		public static readonly DependencyProperty TextProperty
		  = DependencyProperty.Register("Text", typeof(string), typeof(BusyIndicator), new UIPropertyMetadata("", OnTextPropertyChangedCallback));

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public static readonly DependencyProperty CornerRadiusProperty
		  = DependencyProperty.Register("CornerRadius", typeof(int), typeof(BusyIndicator), new UIPropertyMetadata(0, OnCornerRadiusPropertyChangedCallback));

		public int CornerRadius
		{
			get { return (int)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}



		/// <summary>
		/// Null until ShowAdorner finds an adorner layer; after that it is reused rather than
		/// rebuilt.
		/// </summary>
		private BusyAdorner _adorner;

		private void ControlBusyDecorator_Loaded(object sender, RoutedEventArgs e)
		{

		}

		public static readonly DependencyProperty ShowCancelProperty =
		  DependencyProperty.Register("ShowCancel", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, OnShowCancelPropertyChanged));

		public bool ShowCancel
		{
			get { return (bool)GetValue(ShowCancelProperty); }
			set { SetValue(ShowCancelProperty, value); }
		}

		private static void OnShowCancelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BusyIndicator control = d as BusyIndicator;
			if (control == null) { return; }
			control.SetCancel((bool)e.NewValue);
		}

		public event EventHandler Cancel;
		/// <summary>
		/// Does nothing before the adorner exists; ShowAdorner applies ShowCancel itself when it
		/// creates or reshows the adorner.
		/// </summary>
		public void SetCancel(bool showCancel)
		{
			if (_adorner != null)
			{
				_adorner.SetCancel(showCancel);
			}
			
		}

		private void ShowAdorner()
		{
			// Reuse path: an adorner that still has a visual parent is made visible again with the
			// current ShowCancel. One that has lost its parent falls through and is replaced by a
			// new one.
			if (_adorner != null && VisualTreeHelper.GetParent(_adorner) != null)
			{
				_adorner.SetCancel(this.ShowCancel);
				 _adorner.Visibility = System.Windows.Visibility.Visible;
				return;
			}

			// With no adorner layer above this control, nothing is shown and _adorner stays as it
			// was.
			AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
			if (layer != null)
			{
				
				// The overlay adorns this control's parent element rather than the control itself;
				// a parent that is not a UIElement gives null here.
				UIElement adornedElement = (this).Parent as UIElement;
				_adorner = new BusyAdorner(adornedElement, BusyChromeStyle);
				_adorner.SetCornerRadius(CornerRadius);
				_adorner.SetMessage(Text);
				_adorner.SetCancel(this.ShowCancel);
				// The handler reads this.Cancel when the adorner raises its event, so handlers
				// added to Cancel later are still called.
				_adorner.Cancel += (s1,e1) => { 
					if(this.Cancel != null) {
						this.Cancel(s1, e1); 
					}
				};
				layer.Add(_adorner);
			}
		}

		private void HideAdorner()
		{
			//hide
			if (_adorner != null)
			{
				 // Hidden keeps the adorner in the layer so ShowAdorner can reuse it; the cancel
				 // option is also switched off while hidden.
				 _adorner.Visibility = System.Windows.Visibility.Hidden;
				 _adorner.SetCancel(false);
			}

		}

		public static void OnIsBusyPropertyChangedCallback
		  (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BusyIndicator control = d as BusyIndicator;
			if (control == null) { return; }

			if ((bool)e.NewValue)
			{
				control.ShowAdorner();
			}
			else
			{
				control.HideAdorner();
			}

		}

		public static void OnTextPropertyChangedCallback
		   (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BusyIndicator control = d as BusyIndicator;
			// A null Text is passed to the adorner as an empty message.
			string textMessage = String.Empty;
			if (e.NewValue != null)
			{
				textMessage = e.NewValue.ToString();
			}
			if (control == null) { return;}

			if (control._adorner != null)
			{
				control._adorner.SetMessage(textMessage);
			}

		}


		public static void OnCornerRadiusPropertyChangedCallback
		 (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BusyIndicator control = d as BusyIndicator;
			// The new value is already an int because the property is registered as int; the
			// conversion only unboxes it.
			int newVal = Convert.ToInt32(e.NewValue);
			if (control == null) { return; }

			if (control._adorner != null)
			{
				control._adorner.SetCornerRadius(newVal);
			}

		}

	}
}
