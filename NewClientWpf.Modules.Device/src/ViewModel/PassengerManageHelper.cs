/*
 * Talks to a web server over HTTP to log in, upload portrait images and add or delete passenger
 * records, reporting each outcome through caller-supplied callbacks. GetToken builds the base URL
 * from the current user's server address and the configured web port, and logs in only when no
 * token is cached yet. The token and URL are kept in public fields for later calls. Upload methods
 * post an image as multipart form data, then pass the server's returned file name and path, a
 * trimmed display name and an MD5 hash of the file to AddPassengerAsync. Server replies are JSON
 * whose "code" field is compared with HttpResponseCode.Ok, and failures become callback messages
 * and debug log lines rather than exceptions, except in GetFileMD5Hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class PassengerManageHelper
    {
        private static PassengerManageHelper _Instance;

        /// <summary>
        /// Creates the helper on first access and returns that same object afterwards, so the
        /// cached token and base URL are shared by every caller that goes through Instance. Objects
        /// built directly with the public constructor start with their own empty token and URL.
        /// </summary>
        public static PassengerManageHelper Instance
        {
            get { if (_Instance == null) _Instance = new PassengerManageHelper(); return _Instance; }
        }

        private readonly AppGlobalData _appGlobalData;
        private readonly IEventAggregator _eventAggregator;
        public string currBaseUrl;
        /// <summary>
        /// Set only by a successful Login. While it holds a value, GetToken skips logging in again.
        /// </summary>
        public string CurrToken;
        /// <summary>
        /// Both dependencies come from the service locator, so it must be configured before
        /// Instance is first read, or construction fails.
        /// </summary>
        public PassengerManageHelper()
        {
            this._appGlobalData = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
            this._eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
        /// <summary>
        /// Declared async void, so callers cannot await it and learn the outcome only through
        /// OnGetToken. The callback gets the login result when a login was needed, and true when a
        /// token was already cached.
        /// </summary>
        public async void GetToken(Action<bool> OnGetToken)
        {
            var appGData = CommonServiceLocator.ServiceLocator.Current
              .GetInstance<AppGlobalData>();
            string strProtocol = appGData.UseSSL ? "https://" : "http://";
           
            // The URL is rebuilt on every call, even when the cached token is reused, so a changed
            // server IP or port takes effect for later requests without a new login.
            currBaseUrl = string.Format("{0}{1}:{2}/",strProtocol, UserHelper.Instance.CurrentUser.ServerIp, this._appGlobalData.WebPort);
        
            if(string.IsNullOrEmpty(CurrToken))
            {
                var loginOk = await Login(currBaseUrl, UserHelper.Instance.CurrentUser.UserName, UserHelper.Instance.CurrentUsrPwd);
                if (OnGetToken != null)
                    OnGetToken(loginOk);
            }
            else if (OnGetToken != null)
                OnGetToken(true);
        }

        /// <summary>
        /// Uploads each path in order and, for each accepted upload, awaits AddPassengerAsync
        /// before moving on, so passengers are added one at a time. OnActionResult's third argument
        /// flags the final list entry. Returns the result object of the last file processed, or
        /// null for an empty list.
        /// </summary>
        public async Task<UploadFileResult> UpLoadImgList(List<string> lsImgs, string urlBase, string token,Action<bool, string,bool> OnActionResult)
        {
            int currIdx = 0;
            UploadFileResult currUploadRet = null;
            foreach (var image in lsImgs)
            {
                currIdx++;
                var imagePath = image;
                currUploadRet = new UploadFileResult();
                // The leading slash makes HttpClient resolve the endpoint from the host root of
                // BaseAddress, so any path segment inside urlBase is not kept.
                var endpoint = "/apipost/driver/portrait";
                try
                {
                    using (var client = new HttpClient())
                    {
                        using (var content = new MultipartFormDataContent())
                        {
                            using (var fs = new FileStream(imagePath, FileMode.Open))
                            {
                              
                                var imageContent = new StreamContent(fs);
                                content.Add(imageContent, "file", Path.GetFileName(imagePath));

                                // A new HttpClient per file means the Authorization header is
                                // added once per client and never accumulates across iterations.
                                client.DefaultRequestHeaders.Add("Authorization", token);
                                client.BaseAddress = new Uri(urlBase);
                                var response =
                                    await client.PostAsync(endpoint, content);

                                if (response.IsSuccessStatusCode)
                                {
                                    var responseString = await response.Content.ReadAsStringAsync();

                                    CommonHelper.LogDebug(responseString);

                                    var jobject = JsonConvert.DeserializeObject<JObject>(responseString);

                                    // The JSON "code" field, not the HTTP status, decides success.
                                    // An HTTP 200 carrying a non-OK code falls through to the
                                    // failure callback below.
                                    currUploadRet.Result = jobject.GetToken<int>("$.code");

                                    if (currUploadRet.Result == HttpResponseCode.Ok)
                                    {
                                        currUploadRet.SvrFilePath = jobject.GetToken<string>("$.data.imgUrl");
                                        currUploadRet.SvrFileName = jobject.GetToken<string>("$.data.newFileName");
                                        Dictionary<string, string> paramDict = new Dictionary<string, string>();
                                        var name = string.Empty;
                                        name = System.IO.Path.GetFileNameWithoutExtension(image);
                                        // Display names longer than 30 characters are cut to their
                                        // first 29, e.g. a 35-character file name becomes 29
                                        // characters, while one of exactly 30 is kept whole.
                                        if (name.Length > 30)
                                        {
                                            name = name.Substring(0, 29);
                                        }
                                        var faceId = PassengerManageHelper.GetFileMD5Hash(imagePath);
                                        paramDict.Add("name", name);
                                        paramDict.Add("faceId", faceId);
                                        paramDict.Add("portrait", currUploadRet.SvrFileName);
                                        paramDict.Add("fileName", currUploadRet.SvrFilePath);
                                        // Paths are compared by value, so any entry equal to the
                                        // final path also reports isLast as true.
                                        var isLast = image == lsImgs[lsImgs.Count - 1];
                                        await this.AddPassengerAsync(paramDict,  urlBase, Path.GetFileName(currUploadRet.SvrFilePath), token,OnActionResult, isLast);
                                        // continue skips the failure callback below, because
                                        // AddPassengerAsync has already reported this file's
                                        // outcome.
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Only an HTTP-level failure shows the tip window. A non-OK
                                    // code in the body is reported through the callback alone.
                                    ShowTip(ResourceHelper.FindKey("BlackListPicUpLoadFail"));
                                }
                                if (null != OnActionResult)
                                    OnActionResult(false, ResourceHelper.FindKey("BlackListPicUpLoadFail"), image == lsImgs[lsImgs.Count - 1]);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception, such as a missing file, reports isLast as false even for the
                    // final entry, and the loop then continues with the next path.
                    if (null != OnActionResult)
                        OnActionResult(false, ex.Message,false);
                    CommonHelper.LogDebug("UpLoadImg:" + ex.Message);
                }
            }

            return currUploadRet;
        }

        /// <summary>
        /// Uploads one image, hashes a temporary copy of it and starts AddPassengerAsync without
        /// awaiting it. The returned result therefore reflects only the upload step, and the add
        /// outcome arrives later through OnActionResult with isLast false.
        /// </summary>
        public async Task<UploadFileResult> UpLoadImg(string imagePath,string urlBase, string token,string name, Action<bool, string,bool> OnActionResult)
        {
            UploadFileResult currUploadRet = new UploadFileResult();
            var endpoint = "/apipost/driver/portrait";
            try
            {
                using (var client = new HttpClient())
                {
                    using (var content = new MultipartFormDataContent())
                    {
                        using (var fs = new FileStream(imagePath, FileMode.Open))
                        {                         
                            var imageContent = new StreamContent(fs);
                            content.Add(imageContent, "file", Path.GetFileName(imagePath));

                            var tempPath = Path.GetTempPath();
                            // The copy's name is the current millisecond (0 to 999) prefixed to
                            // the file name, e.g. 42 and "a.jpg" give "42a.jpg". An existing file
                            // of that name is deleted first because File.Copy without the
                            // overwrite flag throws when the target exists.
                            var  tempFullName = Path.Combine(tempPath,
                            DateTime.Now.Millisecond.ToString() + Path.GetFileName(imagePath));
                            if (File.Exists(tempFullName))
                                File.Delete(tempFullName);
                            File.Copy(imagePath, tempFullName);

                            client.DefaultRequestHeaders.Add("Authorization", token);
                            client.BaseAddress = new Uri(urlBase);
                            var response =
                                await client.PostAsync(endpoint, content);

                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();

                                CommonHelper.LogDebug(responseString);

                                var jobject = JsonConvert.DeserializeObject<JObject>(responseString);
                                currUploadRet.Result = jobject.GetToken<int>("$.code");

                                if (currUploadRet.Result == HttpResponseCode.Ok)
                                {
                                    currUploadRet.SvrFilePath = jobject.GetToken<string>("$.data.imgUrl");
                                    currUploadRet.SvrFileName = jobject.GetToken<string>("$.data.newFileName");
                                    Dictionary<string, string> paramDict = new Dictionary<string, string>();
                                    // With no name supplied, the server's file name with any
                                    // ".jpg" text removed is used. Either way the name is then
                                    // capped at 30 characters, e.g. a 12-character name stays 12
                                    // and a 45-character one becomes 30.
                                    if (string.IsNullOrEmpty(name))
                                        name = currUploadRet.SvrFileName.Replace(".jpg", "");
                                    name = name.Substring(0, Math.Min(30, name.Length));
                                    // The hash is taken from the temporary copy, whose bytes match
                                    // the uploaded original.
                                    var faceId = PassengerManageHelper.GetFileMD5Hash(tempFullName);
                                    paramDict.Add("name", name);
                                    paramDict.Add("faceId", faceId);
                                    paramDict.Add("portrait", currUploadRet.SvrFileName);
                                    paramDict.Add("fileName", currUploadRet.SvrFilePath);                                 
                                    this.AddPassengerAsync(paramDict,  urlBase, name, token,OnActionResult,  false);
                                }
                                else
                                {
                                    // Unlike the list variant, the raw response body is passed as
                                    // the message here. An HTTP failure passes an empty message
                                    // and shows no tip.
                                    OnActionResult(false, responseString,false);
                                }
                            }
                            else
                            {
                                OnActionResult(false, "",false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (null != OnActionResult)
                    OnActionResult(false, ex.Message,false);
                CommonHelper.LogDebug(ex.Message);
            }

            
            return currUploadRet;
        }



        #region Method
        /// <summary>
        /// Returns the MD5 digest as 32 lowercase hex characters, two per byte, e.g. byte 0x0A
        /// becomes "0a". Any failure is rethrown wrapped with the file path, so callers see a
        /// single exception type.
        /// </summary>
        public static string GetFileMD5Hash(string filePath)
        {
            try
            {
                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(filePath))
                    {
                        var hash = md5.ComputeHash(stream);
                        StringBuilder stringBuilder = new StringBuilder(hash.Length * 2);
                        foreach (var hb in hash)
                        {
                            stringBuilder.AppendFormat("{0:x2}", hb);
                        }

                        return stringBuilder.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error computing MD5 hash for file " + filePath, ex);
            }
        }

        /// <summary>
        /// Sends the account and a hex MD5 of UserHelper's stored current password as query
        /// parameters on a GET. Returns true only when the reply is non-empty JSON whose code
        /// equals HttpResponseCode.Ok, in which case CurrToken is replaced. Every other outcome,
        /// including exceptions, yields false and leaves CurrToken unchanged.
        /// </summary>
        public async Task<bool> Login(string urlBase, string userName, string password)
        {
            bool result = false;
            try
            {
                var md5 = MD5.Create();
                var hashCode = md5.ComputeHash(Encoding.UTF8.GetBytes(UserHelper.Instance.CurrentUsrPwd));
                // BitConverter yields dash-separated byte pairs such as "0A-1B"; removing the
                // dashes leaves 32 uppercase hex characters, unlike the lowercase form from
                // GetFileMD5Hash.
                var hashHex = BitConverter.ToString(hashCode).Replace("-", "");

                // urlBase must end with a slash, as currBaseUrl does, because this path is
                // appended by plain string concatenation.
                var requestUri = urlBase + "apipost/loginToken?account=" + userName+"&password="+hashHex;
                
                var client = new HttpClient();
                
                var httpResponse = await client.GetAsync(requestUri); 
                if (httpResponse.IsSuccessStatusCode)
                {
                    var jsonString = await httpResponse.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(jsonString))
                    {
                        return result;
                    }

                    var loginUser = JsonConvert.DeserializeObject<JObject>(jsonString);

                    if (null == loginUser)
                    {
                        return result;
                    }

                    if (loginUser.GetToken<int>("$.code") == HttpResponseCode.Ok)
                    {
                        var tokenHead = loginUser.GetToken<string>("$.data.tokenHead");
                        CurrToken = loginUser.GetToken<string>("$.data.token");
                        var user = loginUser.GetToken<int>("$.data.userId");
                        result = true;
                    }

                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug(e.Message);
            }

            return result;
        }

        /// <summary>
        /// Requests deletion with a GET whose id query parameter is the ids string as given.
        /// Returns the server's code, or 0 when the HTTP status fails or an exception occurs.
        /// OnActionResult receives true with an empty message only on an OK code.
        /// </summary>
        public async Task<int> DeletePassengerAsync( string ids, string baseUrl, string token, Action<bool,string> OnActionResult)
        {
            int result = 0;
            try
            {
                HttpClient httpClient = new HttpClient();

                httpClient.BaseAddress = new System.Uri(baseUrl);

                var formData = new MultipartFormDataContent();

                var uriqStr = "/apipost/passenger/delete?id=" + ids;
                httpClient.DefaultRequestHeaders.Add("Authorization", token);
                HttpResponseMessage response = await httpClient.GetAsync(uriqStr);
  


                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    CommonHelper.LogDebug(responseString);
                    var jobject = JsonConvert.DeserializeObject<JObject>(responseString);

                    result = jobject.GetToken<int>("$.code");
                        
                    if (result == HttpResponseCode.Ok)
                    {
                        if (null != OnActionResult)
                            OnActionResult(true, string.Empty);
                        CommonHelper.LogDebug("DeletePassengerAsync   :");
                    }
                    else
                    {
                        CommonHelper.LogDebug(string.Format("DeletePassengerAsync Error: {0}", result));
                        // When the looked-up message equals the text of resource key "10006", the
                        // numeric code is reported instead, e.g. "Code: 123".
                        var name = ErrorHelper.GetErrorString(result, 30000);
                        if (ResourceHelper.FindKey("10006") != name)
                        {
                            if (null != OnActionResult)
                                OnActionResult(false, name);
                        }
                        else
                        if (null != OnActionResult)
                                OnActionResult(false, string.Format("Code: {0}", result));
                    }
                }
                else if (null != OnActionResult)
                    OnActionResult(false, string.Format("Code: {0}", (int)response.StatusCode));
            }
            catch (Exception e)
            {
                // The exception message goes only to the debug log, and the callback gets an empty
                // message.
                if (null != OnActionResult)
                    OnActionResult(false, string.Empty);
                CommonHelper.LogDebug(e.Message);
            }

            return result;
        }


        /// <summary>
        /// Posts every entry of paramDict plus the current user's id as multipart form fields. On
        /// an OK code the callback gets true and fileName. Otherwise it gets the same message rules
        /// as DeletePassengerAsync. isLast is passed through unchanged to every callback.
        /// </summary>
        public async Task<int> AddPassengerAsync(Dictionary<string, string> paramDict, string baseUrl, string fileName,string token, Action<bool, string, bool> OnActionResult, bool isLast)
        {
            int result = 0;
            try
            {

                HttpClient httpClient = new HttpClient();

                httpClient.BaseAddress = new System.Uri(baseUrl);

                var formData = new MultipartFormDataContent();
                // The caller's dictionary itself gains a "userId" key, so passing the same
                // dictionary twice makes Add throw on the duplicate key, which lands in the catch
                // below.
                paramDict.Add("userId", UserHelper.Instance.CurrentUser.UserId.ToString());
                foreach (var dictItem in paramDict)
                {
                    formData.Add(new StringContent(dictItem.Value), dictItem.Key);
                }

                var uriqStr = "/apipost/passenger/add";
                httpClient.DefaultRequestHeaders.Add("Authorization", token);
                HttpResponseMessage response = await httpClient.PostAsync(uriqStr, formData);


                
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    CommonHelper.LogDebug(responseString);
                    var jobject = JsonConvert.DeserializeObject<JObject>(responseString);

                    result = jobject.GetToken<int>("$.code");
                        
                    if (result == HttpResponseCode.Ok)
                    {
                        if (null != OnActionResult)
                            OnActionResult(true, fileName, isLast);
                        CommonHelper.LogDebug("AddPassengerAsync");
                    }
                    else
                    {
                        CommonHelper.LogDebug(string.Format("AddPassengerAsync Error: {0}", result));
                        // A non-OK code is translated through ErrorHelper, and the raw code is
                        // shown whenever the translation equals the resource text for key "10006".
                        var name = ErrorHelper.GetErrorString(result, 30000);
                        if (ResourceHelper.FindKey("10006") != name)
                        {
                            if (null != OnActionResult)
                                OnActionResult(false, name, isLast);
                        }
                        else
                        if (null != OnActionResult)
                            OnActionResult(false, string.Format("Code: {0}", result), isLast);
                    }
                }
                else if (null != OnActionResult)
                    OnActionResult(false, string.Format("Code: {0}", (int)response.StatusCode), isLast);
            }
            catch (Exception e)
            {
                if (null != OnActionResult)
                    OnActionResult(false, string.Empty, isLast);
                CommonHelper.LogDebug(e.Message);
            }

            return result;
        }
        #endregion Method
        /// <summary>
        /// Publishes the message as a TipWindowViewModel through the event aggregator's
        /// ShowTipEvent, leaving the display to that event's subscribers.
        /// </summary>
        private void ShowTip(string msg)
        {
            var tipArgs = new TipWindowViewModel()
            {
                Message = msg,
            };
            this._eventAggregator.GetEvent<ShowTipEvent>().Publish(tipArgs);
        }
    }
}
