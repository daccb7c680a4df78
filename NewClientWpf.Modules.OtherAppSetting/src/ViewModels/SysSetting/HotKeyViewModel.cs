/*
 * Lets the user record a snapshot hot key and shows a confirmation tip on save. The view routes
 * key events through the two commands: the preview handler blocks unwanted keystrokes, then the
 * key-down handler rewrites the text in CurrentData.SnapshotHotKey from the keys now held. The
 * event aggregator is resolved in the constructor and is used later by Save.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System.Windows.Input;
using CommonServiceLocator;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    public class HotKeyViewModel : SysSetingBase
    {
        public HotKeyViewModel()
        {
            // CurrentData is created before the commands exist, so the handlers always find a
            // model to read and write.
            CurrentData = new HotKeyParamModel();
            InitIoc();
            InitCommand();
        }

        private IEventAggregator _eventAggregator;

        #region 属性

        public HotKeyParamModel CurrentData { get; }

        /// <summary>
        /// 快捷键设置处理			
        /// </summary>
        public ICommand PreviewKeyDownCommand { get; private set; }

        /// <summary>
        /// 快捷键设置处理			
        /// </summary>
        public ICommand KeyDownCommand { get; private set; }

        #endregion

        /// <summary>
        ///  初始化依赖注入
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            PreviewKeyDownCommand = new DelegateCommand<KeyEventArgs>(this.OnPreviewKeyDown);
            KeyDownCommand = new DelegateCommand<KeyEventArgs>(this.OnKeyDown);
        }

        #region 处理按键，限制只有设置的快捷键生效

        /// <summary>
        /// 快捷键设置处理			
        /// </summary>
        /// <param name="e"></param>
        private void OnPreviewKeyDown(KeyEventArgs e)
        {
            //禁用快捷键，则输入的时候直接置为已处理
            if (!CurrentData.EnableSnapshotHotKey) e.Handled = true;
            // True when any of Alt, Ctrl or Shift is held.
            bool hasSystemKey = (e.KeyboardDevice.Modifiers & ModifierKeys.Alt) != 0
                || (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0
                || (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0;       //是否有系统控制键Ctrl Alt Shift
            // Pressing "5" alone is suppressed, while "K" alone or Ctrl+5 gets through; a
            // keystroke already marked handled above stays handled.
            if (!(e.Key >= Key.A && e.Key <= Key.Z) && (!hasSystemKey))   //非A至Z且没系统控制键则置为已处理
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 快捷键设置处理
        /// </summary>
        /// <param name="e"></param>
        private void OnKeyDown(KeyEventArgs e)
        {
            string systemKey = string.Empty;
            string otherKey = string.Empty;
            // Cleared first so each keystroke replaces the previous text.
            CurrentData.SnapshotHotKey = string.Empty;
            // Only one modifier is recorded, with Ctrl ahead of Alt and Alt ahead of Shift, so
            // Ctrl+Shift+S gives "Ctrl + S".
            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            {
                systemKey = "Ctrl + ";
            }
            else if (e.KeyboardDevice.IsKeyDown(Key.LeftAlt) || e.KeyboardDevice.IsKeyDown(Key.RightAlt))
            {
                systemKey = "Alt + ";
            }
            else if (e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift))
            {
                systemKey = "Shift + ";
            }
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            // Keys outside A to Z leave this empty, so holding only Ctrl gives "Ctrl + ".
            if (key >= Key.A && key <= Key.Z) otherKey = string.Format("{0}", key);

            CurrentData.SnapshotHotKey = systemKey + otherKey;
        }

        #endregion

        /// <summary>
        /// 保存参数
        /// </summary>
        public override void Save()
        {
            var tip = ResourceHelper.FindKey("SaveSuccess");
            // Publishes the localized success message.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = tip });
        }
    }
}
