/*
 * Downloads a URL to a local file with HttpWebRequest, copying the response body in 1 KB chunks.
 * Two overloads report through callbacks: success callbacks run on a thread-pool task started
 * after the streams are closed, while failure callbacks run on the calling thread before the
 * method returns. The first of these adds progress reporting and skips the download when the
 * target file already exists. The awaitable overload reports its result as a bool. Caught
 * exceptions are logged by message through CommonHelper.Info.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace NewClientWpf.Util
{
    
    public static class FileDownloadHelper
    {

        /// <summary>
        /// 下载文件,带进度条
        /// </summary>
        /// <param name="url"></param>
        /// <param name="saveFilePath"></param>
        /// <param name="fileSize"></param>
        /// <param name="reportDownloadProgress">下载进度委托，参数：进度</param>
        /// <param name="sucCallback"></param>
        /// <param name="failedCallback"></param>
        public static void DownloadFile(string url, string saveFilePath, int fileSize, Action<double> reportDownloadProgress, Action<string> sucCallback, Action failedCallback)
        {
            //存在则不重复下载
            if (System.IO.File.Exists(saveFilePath))
            {
                // Any existing file at the path counts as already downloaded, whatever its size.
                // Progress 1 and the success callback then run synchronously on the caller's
                // thread.
                reportDownloadProgress?.Invoke(1);
                sucCallback?.Invoke(saveFilePath);
                return;
            }
           
            var req = WebRequest.Create(url) as HttpWebRequest;
            if (req == null)
            {
                if (failedCallback != null)
                    failedCallback();
                return;
            }

            // Errors from creating the request are thrown before any try, so they reach the
            // caller instead of failedCallback. The response object is never disposed.
            HttpWebResponse res;
            try
            {
                // GetResponse throws a WebException for error status codes such as 404, so those
                // also end in failedCallback here.
                res = req.GetResponse() as HttpWebResponse;
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
                if (failedCallback != null)
                    failedCallback();
                return;
            }
            if (res == null)
            {
                if (failedCallback != null)
                    failedCallback();
                return;
            }

            try
            {
                System.IO.Stream stream = res.GetResponseStream();
                if (stream == null)
                {
                    if (failedCallback != null)
                        failedCallback();
                    return;
                }
                // FileMode.Create truncates any file at the path. The file is created only after a
                // response stream has been obtained.
                System.IO.Stream outStream = (new System.IO.FileStream(saveFilePath, System.IO.FileMode.Create));
                try
                {
                    int update = 0;
                    int readSize;//返回件大小
                    //定义缓冲区1K                     
                    byte[] bytes = new byte[1024];
                    readSize = stream.Read(bytes, 0, bytes.Length);
                    while (readSize > 0)
                    {
                        update += readSize;
                        // update is the running byte total. With fileSize 4096, the third 1 KB
                        // read reports 0.75. Once the total passes fileSize, or when fileSize is
                        // zero or negative, no further progress is sent, so the division never has
                        // a zero divisor.
                        if (update <= fileSize)
                        {
                            float per = update * 1.0f / fileSize; //计算进度
                            //notify progress 进度委托通知界面更新进度条
                            reportDownloadProgress?.Invoke(per);
                        }
                        outStream.Write(bytes, 0, readSize);
                        readSize = stream.Read(bytes, 0, bytes.Length);
                    }
                   


                }
                catch(Exception e)
                {
                    CommonHelper.Info(e.Message);
                    if (failedCallback != null)
                        failedCallback();
                    // A failure mid-transfer removes the partial file from disk.
                    outStream.Close();
                    try { System.IO.File.Delete(saveFilePath); } catch { }
                    return;
                }
                finally
                {
                    outStream.Close();
                    if (stream != null) stream.Close();

                }
                // The final progress of 1 and the success callback run on a background task, not
                // on the caller's thread.
                System.Threading.Tasks.Task.Factory.StartNew(() => { reportDownloadProgress?.Invoke(1); sucCallback?.Invoke(saveFilePath); });
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
                if (failedCallback != null)
                    failedCallback();
            }
        }

        /// <summary>
        /// 下载文件,不带进度条
        /// </summary>
        /// <param name="url"></param>
        /// <param name="saveFilePath"></param>
        /// <param name="sucCallback"></param>
        /// <param name="failedCallback"></param>
        public static void DownloadFile(string url, string saveFilePath, Action<string> sucCallback, Action failedCallback)
        {
            // No existing-file check and no progress: the download always runs and replaces any
            // file at the path.
            var req = WebRequest.Create(url) as HttpWebRequest;
            if (req == null)
            {
                if (failedCallback != null)
                    failedCallback();
                return;
            }

            HttpWebResponse res;
            try
            {
                res = req.GetResponse() as HttpWebResponse;
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
                if (failedCallback != null)
                    failedCallback();
                return;
            }
            if (res == null)
            {
                if (failedCallback != null)
                    failedCallback();
                return;
            }

            try
            {

                System.IO.Stream stream = res.GetResponseStream();                    
                if (stream == null)
                {
                    if (failedCallback != null)
                        failedCallback();
                    return;
                }
                System.IO.Stream outStream = (new System.IO.FileStream(saveFilePath, System.IO.FileMode.Create));
                try
                {
                    int readSize;//返回件大小

                    byte[] bytes = new byte[1024];
                    readSize = stream.Read(bytes, 0, bytes.Length);
                    while (readSize > 0)
                    {
                        outStream.Write(bytes, 0, readSize);
                        readSize = stream.Read(bytes, 0, bytes.Length);
                    }



                }
                catch (Exception e)
                {
                    CommonHelper.Info(e.Message);
                    if (failedCallback != null)
                        failedCallback();
                    // Unlike the progress overload, a mid-transfer failure here leaves the partial
                    // file on disk.
                    return;
                }
                finally
                {
                    outStream.Close();
                    if (stream != null) stream.Close();

                }
                System.Threading.Tasks.Task.Factory.StartNew(() => {  sucCallback?.Invoke(saveFilePath); });
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
                if (failedCallback != null)
                    failedCallback();
            }
        }

        /// <summary>
        /// 不带进度
        /// </summary>
        /// <param name="url"></param>
        /// <param name="saveFilePath"></param>
        /// <returns></returns>

        public static async Task<bool> DownloadFile(string url, string saveFilePath)
        {
            // Returns false when no HTTP request can be built, when no response or stream is
            // produced, or when copying fails.
            var req = WebRequest.Create(url) as HttpWebRequest;
            if (req == null)
            {
                return false;
            }

            // This is awaited outside the try, so an error status or network failure faults the
            // returned task with its exception instead of returning false.
            var res = await req.GetResponseAsync() as HttpWebResponse;
            if (res == null)
            {
                return false;
            }
            try
            {
                // The using blocks dispose both streams, including on the early return. The copy
                // loop reads synchronously after the awaited response.
                using (System.IO.Stream stream = res.GetResponseStream())
                {
                    if (stream == null)
                    {
                        return false;
                    }

                    using (System.IO.Stream outStream = (new System.IO.FileStream(saveFilePath, System.IO.FileMode.Create)))
                    {

                        int readSize;//返回件大小

                        byte[] bytes = new byte[1024];

                        readSize = stream.Read(bytes, 0, bytes.Length);
                        while (readSize > 0)
                        {

                            outStream.Write(bytes, 0, readSize);

                            readSize = stream.Read(bytes, 0, bytes.Length);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                CommonHelper.Info(e.Message);
                return false;
            }
        }
    }
}
