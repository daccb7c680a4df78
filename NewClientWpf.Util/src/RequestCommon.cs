/*
 * Sends synchronous HTTP requests through HttpWebRequest and returns the whole response body as a
 * UTF-8 string. Network failures and error statuses come back as exceptions from GetResponse.
 */
using System.Text;
using System.IO;
using System.Net;

namespace NewClientWpf.Util
{
	/// <summary>
	/// http post请求
	/// </summary>
	public class RequestCommon
	{
		/// <summary>
		/// post类请求
		/// </summary>
		/// <param name="strUrl">url,如果是get请求,参数直接写在URL中</param>
		/// <param name="param">post发送的参数json</param>
		/// <returns></returns>
		public static string Post(string strUrl, string param = "")
		{
			Encoding encoding = Encoding.GetEncoding("UTF-8");
			// The body is the raw UTF-8 bytes of param, so the caller must already have formatted
			// it to match the form content type. An empty param sends a zero-length body.
			byte[] bs = Encoding.UTF8.GetBytes(param);
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
			req.Method = "POST";
			req.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";
			req.ContentLength = bs.Length;

			using (Stream reqStream = req.GetRequestStream())
				reqStream.Write(bs, 0, bs.Length);
			using (WebResponse wr = req.GetResponse())
			using (StreamReader sr = new StreamReader(wr.GetResponseStream(), encoding))
				return sr.ReadToEnd();
		}

		public static string Get(string strUrl)
		{
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
			req.Method = "Get";
			// Gives up after 2000 milliseconds, while Post keeps the default timeout.
			req.Timeout = 2000;
			using (WebResponse wr = req.GetResponse())
			using (StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8))
				return sr.ReadToEnd();
		}
	}
}
