/*
 * Radio button that swaps the Source of an Image named Part_Image in its control template among
 * three icon URIs: normal, hover and pressed. The mouse enter/leave and checked/unchecked handlers
 * each look the image up and set one icon directly. Changes to any of the three properties, and
 * template application, go through RefreshIcon instead, which uses the image cached in
 * OnApplyTemplate. While the button is checked the pressed icon stays, and hover events leave it
 * alone. An empty or null URI for the needed state leaves the current image as it is.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace NewClientWpf.Controls
{
    /// <summary>
    /// 根据状态切换图标的单选按钮
    /// </summary>
    public class CustomRadioButton : RadioButton
    {
        #region 模块定义区

        #region MouseOverIconUri属性
        /// <summary>
        /// Icon for the hover state. Only the MouseEnter handler shows it, and only while the
        /// button is not checked.
        /// </summary>
        public static readonly DependencyProperty MouseOverIconUriProperty = DependencyProperty.Register("MouseOverIconUri", typeof(string), typeof(CustomRadioButton), new PropertyMetadata(null, OnMouseOverIconUriChanged));
        #endregion

        #region MousePressedIconUri属性
        /// <summary>
        /// Icon for the checked state, despite the name: it is chosen by IsChecked, not by a mouse
        /// button being held down.
        /// </summary>
        public static readonly DependencyProperty MousePressedIconUriProperty = DependencyProperty.Register("MousePressedIconUri", typeof(string), typeof(CustomRadioButton), new PropertyMetadata(null, OnMousePressedUriChanged));
        #endregion

        #region NormalIconUri属性
        /// <summary>
        /// Icon for the unchecked state, shown by RefreshIcon, the Unchecked handler and
        /// MouseLeave.
        /// </summary>
        public static readonly DependencyProperty NormalIconUriProperty = DependencyProperty.Register("NormalIconUri", typeof(string), typeof(CustomRadioButton), new PropertyMetadata(null, OnNormalIconUriChanged));

        #endregion

        #endregion

        #region 构造函数
        /// <summary>
        /// Wires the four state handlers on this instance, so the sender each handler receives is
        /// this button.
        /// </summary>
        public CustomRadioButton()
        {
            MouseEnter += CustomRadioButton_MouseEnter;
            MouseLeave += CustomRadioButton_MouseLeave;
            Checked += CustomRadioButton_Checked;
            Unchecked += CustomRadioButton_Unchecked;
        }

        #endregion

        #region 属性

        #region MouseOverIconUri
        public string MouseOverIconUri
        {
            get { return (string)GetValue(MouseOverIconUriProperty); }
            set { SetValue(MouseOverIconUriProperty, value); }
        }
        #endregion

        #region MousePressedIconUri
        public string MousePressedIconUri
        {
            get { return (string)GetValue(MousePressedIconUriProperty); }
            set { SetValue(MousePressedIconUriProperty, value); }
        }
        #endregion

        #region NormalIconUri

        public string NormalIconUri
        {
            get { return (string)GetValue(NormalIconUriProperty); }
            set { SetValue(NormalIconUriProperty, value); }
        }
        #endregion

        #endregion

        #region 方法
        private static void OnNormalIconUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so the changed object is cast
            // back to reach its own RefreshIcon.
            var control = d as CustomRadioButton;
            if (control == null)
            {
                return;
            }
            // Refreshes the icon from the new value.
            control.RefreshIcon(control);
        }
        private static void OnMousePressedUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomRadioButton;
            if (control == null)
            {
                return;
            }
            control.RefreshIcon(control);
        }

        /// <summary>
        /// 光标指向图标
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnMouseOverIconUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomRadioButton;
            if (control == null)
            {
                return;
            }
            control.RefreshIcon(control);
        }

        /// <summary>
        /// 更新显示的图标
        /// </summary>
        /// <param name="radionBtn"></param>
        private void RefreshIcon(CustomRadioButton radionBtn)
        {
            // _image stays null until OnApplyTemplate has run, or when the template has no Image
            // named Part_Image. Property changes made before then only take effect once the
            // template is applied.
            if (_image == null)
            {
                return;
            }
            string url0 = radionBtn.NormalIconUri;
            // IsChecked is a nullable bool, and null (the indeterminate state) counts as
            // unchecked, so it gets the normal icon. RefreshIcon chooses only between the normal
            // and pressed icons, never the hover one.
            if (radionBtn.IsChecked != null)
            {
                if ((bool)radionBtn.IsChecked)
                {
                    url0 = radionBtn.MousePressedIconUri;
                }
            }
            // With no URI for the current state, the previous Source is kept rather than cleared.
            // For example, a checked button with MousePressedIconUri unset keeps whatever icon was
            // last shown.
            if (string.IsNullOrEmpty(url0))
            {
                return;
            }
            // Both absolute and relative URI strings are accepted.
            _image.Source = new BitmapImage(new System.Uri(url0, System.UriKind.RelativeOrAbsolute));
        }

        private void CustomRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(MousePressedIconUri))
            {
                return;
            }
            // Unlike RefreshIcon, the handlers look the image up in the template on every event.
            // Before the template is applied GetTemplateChild yields null, and the event is
            // ignored.
            var image = (sender as CustomRadioButton)?.GetElement("Part_Image") as Image;
            if (image == null)
            {
                return;
            }
            image.Source = new BitmapImage(new System.Uri(MousePressedIconUri, System.UriKind.RelativeOrAbsolute));
        }

        private void CustomRadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(NormalIconUri))
            {
                return;
            }
            var image = (sender as CustomRadioButton)?.GetElement("Part_Image") as Image;
            if (image == null)
            {
                return;
            }
            image.Source = new BitmapImage(new System.Uri(NormalIconUri, System.UriKind.RelativeOrAbsolute));
        }

        private void CustomRadioButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // While the button is checked the pressed icon must stay, so leaving does not restore
            // the normal one. Trace with normal a.png, hover c.png and pressed b.png: enter shows
            // c.png, leave shows a.png, a click shows b.png, and any later enter or leave keeps
            // b.png.
            if (IsChecked != null)
            {
                if ((bool)IsChecked)
                {
                    return;
                }
            }
            if (string.IsNullOrEmpty(NormalIconUri))
            {
                return;
            }
            var image = (sender as CustomRadioButton)?.GetElement("Part_Image") as Image;
            if (image == null)
            {
                return;
            }
            image.Source = new BitmapImage(new System.Uri(NormalIconUri, System.UriKind.RelativeOrAbsolute));
        }

        private void CustomRadioButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (IsChecked != null)
            {
                if ((bool)IsChecked)
                {
                    return;
                }
            }
            if (string.IsNullOrEmpty(MouseOverIconUri))
            {
                return;
            }
            var image = (sender as CustomRadioButton)?.GetElement("Part_Image") as Image;
            if (image == null)
            {
                return;
            }
            image.Source = new BitmapImage(new System.Uri(MouseOverIconUri, System.UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// 获取ControlTemplate中各个元素
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DependencyObject GetElement(string name)
        {
            // Exposes the protected GetTemplateChild to code outside the class. It returns null if
            // the template is not applied or has no element of that name.
            return GetTemplateChild(name);
        }

        /// <summary>
        /// 读取ControlTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Cached so that RefreshIcon can update the image when an icon URI changes later. The
            // icon shown here matches the current checked state.
            _image = GetTemplateChild("Part_Image") as Image;
            RefreshIcon(this);
        }
        #endregion


        /// <summary>
        /// Template image cached by OnApplyTemplate and read only by RefreshIcon.
        /// </summary>
        private Image _image;
    }
}
