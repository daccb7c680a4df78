/*
 * Drives a dialog that uploads an image with a name to a web server. Picking a file copies it to a
 * temp folder, checks its size, hashes it and prefills Name from the file name; the upload command
 * then sends the chosen file through PassengerManageHelper. On load, the view model builds the
 * server base URL from the SSL setting, the current user's server IP and the web port, and logs in
 * for a token if none is held. The token is static, so every instance shares it and later dialogs
 * reuse it. Close publishes an event and leaves closing the dialog to its subscribers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;


namespace NewClientWpf.Modules.Device.ViewModel
{
    public class AddPassengerViewModel : BaseDialogViewModel
    {

        /// <summary>
        /// Shared across instances. OnLoaded logs in only while this is empty, and Login overwrites
        /// it on success.
        /// </summary>
        private static string currToken = string.Empty;
        /// <summary>
        /// Built by OnLoaded as scheme, server IP, colon, web port and a trailing slash; Login
        /// appends its request path to it.
        /// </summary>
        private string currBaseUrl = string.Empty;
        private PassengerManageHelper CurrPassengerManage;


        /// <summary>
        /// Uppercase hex MD5 of the copied image, written by OnSelectImg.
        /// </summary>
        private static string faceMd5 = string.Empty;
        private static string imageName = string.Empty;


        private List<string> LsHasFace;

        /// <summary>
        /// Path of the file the user chose. OnUpload requires it to exist, and it is cleared after
        /// a successful upload or when the image is over the size limit.
        /// </summary>
        private string ImgPathTemp = string.Empty;

        private UploadFileResult currUploadRet = new UploadFileResult();

        private string _errText;
        public string ErrText
        {
            get { return _errText; }
            set
            {
                Set(() => ErrText, ref _errText, value);
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                Set(() => Name, ref _Name, value);
            }
        }

        private string _IdNumber;
        public string IdNumber
        {
            get { return _IdNumber; }
            set
            {
                Set(() => IdNumber, ref _IdNumber, value);
            }
        }

        private string _Remark;
        public string Remark
        {
            get { return _Remark; }
            set
            {
                Set(() => Remark, ref _Remark, value);
            }
        }


        private string _ImgPath;
        public string ImgPath
        {
            get { return _ImgPath; }
            set
            {
                Set(() => ImgPath, ref _ImgPath, value);
            }
        }

        private string _TxtMsg;
        public string TxtMsg
        {
            get { return _TxtMsg; }
            set
            {
                Set(() => TxtMsg, ref _TxtMsg, value);
            }
        }

        public ICommand UploadCommand { get; private set; }

        public ICommand GetCommand { get; private set; }

        public ICommand SelectImgCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly IUserLogService _userLogService;
        private readonly AppGlobalData _appGlobalData;

        #region ctor
        public AddPassengerViewModel(List<string> lsHasFace)
        {
            this.LsHasFace = lsHasFace;

            _appGlobalData = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            InitCommand();
        }
        #endregion



        #region 方法

        private void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = msg });
        }

        private void Subscribe()
        {
        }

        private void InitCommand()
        {
            UploadCommand = new DelegateCommand(OnUpload);
            SelectImgCommand = new DelegateCommand(OnSelectImg);
            CancelCommand = new DelegateCommand(Close);
        }

        /// <summary>
        /// Login is started without being awaited. currToken is set once its response arrives, and
        /// stays empty if the login fails.
        /// </summary>
        public override void OnLoaded()
        {
            var baseUrl = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>().UseSSL ? "https://" : "http://";

            currBaseUrl =
                    $"{baseUrl}{UserHelper.Instance.CurrentUser.ServerIp}:{_appGlobalData.WebPort}/";

            if (string.IsNullOrEmpty(currToken))
            {
                Login(currBaseUrl, UserHelper.Instance.CurrentUser.UserName, UserHelper.Instance.CurrentUsrPwd);
            }

        }

        /// <summary>
        /// Uploads only when a file was chosen and still exists. On success the callback shows a
        /// tip and clears Name and both image paths for the next entry; otherwise it appends the
        /// helper's message to the failure tip.
        /// </summary>
        private async void OnUpload()
        {
            if (!string.IsNullOrEmpty(ImgPathTemp) && System.IO.File.Exists(ImgPathTemp))
            {
              await  PassengerManageHelper.Instance.UpLoadImg(ImgPathTemp, currBaseUrl, currToken, Name,
                    (result, msg, isLast) =>
                  {
                      if (result)
                      {
                          ShowTip(ResourceHelper.FindKey("BlackListAddSuccess"));
                          Name = string.Empty;
                          ImgPath = string.Empty;
                          ImgPathTemp = string.Empty;
                      }
                      else
                      {
                          ShowTip(ResourceHelper.FindKey("BlackListPicUpLoadFail") + msg);
                      }
                  });
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("BlackListPicNotNull"));
            }
        }


        private void OnSelectImg()
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = ResourceHelper.FindKey("BlackListSelectFile") ?? "";
                dlg.Filter = ResourceHelper.FindKey("BlackListImageFile") ?? "";
                dlg.FilterIndex = 1;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ImgPathTemp = dlg.FileName;
                    // The file is copied into IvmsTempDir under the system temp folder, replacing
                    // any earlier copy with the same name.
                    var rootPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "IvmsTempDir");
                    Directory.CreateDirectory(rootPath);
                    var filePath = System.IO.Path.Combine(rootPath, Path.GetFileName(ImgPathTemp));
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    File.Copy(ImgPathTemp, filePath);
                    // The size check runs on the original file after the copy. Anything of
                    // 1,048,577 bytes or more is rejected and ImgPathTemp is cleared, so OnUpload
                    // refuses it.
                    FileInfo fileInfo = new FileInfo(ImgPathTemp);
                    if (fileInfo.Length > 1024 * 1024)
                    {
                        ImgPathTemp = string.Empty;
                        ShowTip(ResourceHelper.FindKey("FaceImageNotLargerThen1M"));
                        return;
                    }
                    var fileBytes = File.ReadAllBytes(filePath);
                    // Hashes the copy and formats it as uppercase hex with the dashes removed,
                    // giving 32 characters.
                    faceMd5 = BitConverter.ToString(MD5.Create().ComputeHash(fileBytes)).Replace("-", "");
                    ImgPath = filePath;
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    // Prefills Name from the file name without its extension, cut to 50
                    // characters; a 60-character name keeps its first 50.
                    Name = fileName.Substring(0, Math.Min(50, fileName.Length));

                }
            }
        }


        /// <summary>
        /// Sends the account and the MD5 hex of UserHelper's current password as query parameters.
        /// Success needs an HTTP success status, a non-empty JSON body and a code equal to
        /// HttpResponseCode.Ok. The token is then stored both in currToken and in
        /// HttpRequsetHelper.CurrToken. Any exception is logged and the method returns false.
        /// </summary>
        public async Task<bool> Login(string urlBase, string userName, string password)
        {
            var result = false;
            try
            {
                var pwd = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(UserHelper.Instance.CurrentUsrPwd))).Replace("-", "");
                var loginRequsetUrl = urlBase + "apipost/loginToken?account=" + userName + "&password=" + pwd;
                var http = new HttpClient();

                var responseMessage =
                    await http.GetAsync(loginRequsetUrl);

                if (responseMessage.IsSuccessStatusCode)
                {
                    string loginRequsetUrlRet = await responseMessage.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(loginRequsetUrlRet))
                    {
                        return result;
                    }

                    CommonHelper.LogDebug("loginToken response received, length: " + loginRequsetUrlRet.Length);

                    var reciveData = JsonConvert.DeserializeObject<JObject>(loginRequsetUrlRet);
                    if (reciveData == null)
                    {
                        return false;
                    }
                    var responseCode = reciveData.GetToken<int>("$.code");
                    if (responseCode == HttpResponseCode.Ok)
                    {
                        var tokenHead = reciveData.GetToken<string>("$.data.tokenHead");
                        var token = reciveData.GetToken<string>("$.data.token");
                        currToken = token;
                        HttpRequsetHelper.CurrToken = currToken;

                        var userId= reciveData.GetToken<int>("$.data.userId");
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Publishes the fixed save-failed message with ShowConfirm set to false, unlike ShowTip.
        /// </summary>
        private void ShowSaveFailedTip()
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("SaveFailed"), ShowConfirm = false });
        }

        /// <summary>
        /// Publishes CloseAddMarkerEvent with a null payload; the event's subscribers do the
        /// closing.
        /// </summary>
        private void Close()
        {
            _eventAggregator.GetEvent<CloseAddMarkerEvent>().Publish(null);
        }

        public override void OnUnloaded()
        {
        }
        #endregion
    }
}
