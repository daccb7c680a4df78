/*
 * Loads, edits and saves the logo settings for the login screen and the client window, which live
 * in the CONFIG section of app.ini in the application base directory. The constructor sets a
 * left-layout default, resolves the event aggregator, builds the commands and fills the layout
 * choices. The view fires LoadedCommand, which reads the three ini keys into CurrentData. The
 * selection commands open a file dialog and update CurrentData, and the login logo is accepted
 * only at one fixed size. Save writes the same three keys back, publishes SetClientLogoEvent and
 * then shows a success or failure tip.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Input;
using CommonServiceLocator;
using Image = System.Drawing.Image;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    public class LogoSettingViewModel : SysSetingBase
    {
        /// <summary>
        /// Resolved in InitIoc. Every handler publishes logs or tips through it, so InitIoc must
        /// run before any command can execute.
        /// </summary>
        private IEventAggregator _eventAggregator;

        public LogoSettingViewModel()
        {
            // Left stays the layout until OnLoaded reads the ini, so the layout choice has a valid
            // value even if reading fails.
            CurrentData = new LogoSettingParamModel(){ClientLogoLocation = ((int)LogoLocationEnum.Left).ToString()};
            InitIoc();
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        /// The instance never changes, only its properties, so Save writes exactly what the bound
        /// view edited.
        /// </summary>
        public LogoSettingParamModel CurrentData { get; }
        public List<KeyValueModel> LogoLocationDataSource { get; private set; }

        public ICommand SelectLoginLogoCommand { get; private set; }
        public ICommand SelectClientLogoCommand { get; private set; }

        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }


        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
           
            SelectLoginLogoCommand = new DelegateCommand(OnSelectLoginLogo);
            SelectClientLogoCommand = new DelegateCommand(OnSelectClientLogo);
        }

        private void OnLoaded()
        {
            try
            {
                // Save builds the same path, so loading and saving always touch the same file.
                var configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
                CurrentData.LoginLogoSettingPath = IniFileHelper.ReadIniData("CONFIG",
                    "LOGINLOGOPATH", null, configFilePath);
                // The default path mirrors the loaded login path, and OnSelectLoginLogo later
                // updates both together.
                CurrentData.LoginLogoSettingDefaultPath = CurrentData.LoginLogoSettingPath;
                CurrentData.ClientLogoSettingPath = IniFileHelper.ReadIniData("CONFIG",
                    "CLIENTLOGOPATH", null, configFilePath);
                // Falls back to the Left value string when CLIENTLOGOLAYOUT is missing.
                CurrentData.ClientLogoLocation = IniFileHelper.ReadIniData("CONFIG", "CLIENTLOGOLAYOUT",
                    ((int) LogoLocationEnum.Left).ToString(), configFilePath);
            }
            catch (Exception ex)
            {
                // A failure is only logged. CurrentData keeps whatever values were read before the
                // exception, plus the constructor default.
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog(){ExceptionInfo = ex,Content = "read logosetting failed."});
            }
        }

        private void OnUnloaded()
        {
        }

        /// <summary>
        /// The chosen client logo path is accepted as is, with no size or format check, unlike the
        /// login logo.
        /// </summary>
        private void OnSelectClientLogo()
        {
            var ofDlg = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect = false,
                InitialDirectory = "c:\\",
                FilterIndex = 1,
                RestoreDirectory = true,
                Filter = ResourceHelper.FindKey("PngFileSelectFilter")
            };

            if (ofDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CurrentData.ClientLogoSettingPath = ofDlg.FileName;
            }
        }

        private void OnSelectLoginLogo()
        {
            var ofDlg = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect = false,
                InitialDirectory = "c:\\",
                FilterIndex = 1,
                RestoreDirectory = true,
                Filter = ResourceHelper.FindKey("PngFileSelectFilter")
            };

            if (ofDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                bool isValid;
                try
                {
                    // Image.FromFile throws for files that are not readable images. Disposing the
                    // image right after measuring releases its hold on the file.
                    using (var image = Image.FromFile(ofDlg.FileName))
                    {
                        isValid = IsImageValid(image.PhysicalDimension.Width, image.PhysicalDimension.Height);
                    }
                }
                catch (Exception ex)
                {
                    // An unreadable file counts as invalid, so the user gets a log entry and also
                    // the size tip.
                    isValid = false;
                    _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog(){ExceptionInfo = ex,Content = "load login logo failed."});
                }
                if (isValid)
                {
                    CurrentData.LoginLogoSettingPath = ofDlg.FileName;
                    CurrentData.LoginLogoSettingDefaultPath = ofDlg.FileName;
                }
                else
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel(){Message = ResourceHelper.FindKey("InvalidPngSizeTip"),ShowConfirm = true});
                }
            }
        }

        /// <summary>
        /// Accepts only exact physical dimensions of 376 by 283, within 0.001. For example, a 376 x
        /// 284 image returns false and shows InvalidPngSizeTip.
        /// </summary>
        private bool IsImageValid(double width,double height)
        {
            return (Math.Abs(width - 376) < 0.001 && Math.Abs(height - 283) < 0.001);
        }


        private void InitDataSource()
        {
            // Values are the enum integers as strings. This matches what ClientLogoLocation holds
            // and what Save stores in the ini.
            LogoLocationDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("ClientLogoLeftHeader"),Value = ((int)LogoLocationEnum.Left).ToString()},
                new KeyValueModel(){Name = ResourceHelper.FindKey("ClientLogoRightHeader"),Value = ((int)LogoLocationEnum.Right).ToString()}
            };
        }


        public override void Save()
        {
            var messageTip = ResourceHelper.FindKey("SaveSuccess");
            try
            {
                var configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
                IniFileHelper.WriteIniData("CONFIG", "LOGINLOGOPATH",
                    CurrentData.LoginLogoSettingPath, configFilePath);

                IniFileHelper.WriteIniData("CONFIG", "CLIENTLOGOPATH",
                    CurrentData.ClientLogoSettingPath, configFilePath);

                IniFileHelper.WriteIniData("CONFIG", "CLIENTLOGOLAYOUT",
                    CurrentData.ClientLogoLocation, configFilePath);

                // Runs after all three writes. If Convert.ToInt32 throws on a non-numeric layout
                // string, the ini is already written but the event is not published.
                _eventAggregator.GetEvent<SetClientLogoEvent>().Publish(new SetClientLogoEventParam(){LogoLayout = Convert.ToInt32(CurrentData.ClientLogoLocation),LogoPath = CurrentData.ClientLogoSettingPath});
            }
            catch (Exception ex)
            {
                // Replaces the success text, so the single tip below reports the failure.
                messageTip = ResourceHelper.FindKey("SaveFailed").ToString();
                _eventAggregator.GetEvent<AddClientLogEvent>()
                    .Publish(new ClientLog {ExceptionInfo = ex, Content = "save logosetting failed."});
            }

            // Published on both paths. messageTip keeps the SaveSuccess text unless the catch
            // replaced it.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() {Message = messageTip}); 
        }
    }
}
