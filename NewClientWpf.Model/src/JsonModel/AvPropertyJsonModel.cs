/*
 * Carries a device audio and video capability query: the request names devices in one string, and
 * the reply's "data" object is bound into AvPropertyModel with every numeric field taken as sent,
 * without range checks or mapping.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class AvPropertyRequestModel : RequestBaseModel
	{
		[JsonProperty("devIdno")]
		public string devIdnos
		{
			get;
			set;
		}
	}

	public class AvPropertyResponseModel : ResponseBaseModel
	{
		/// <summary>
		/// Stays null when the reply has no "data" key, so check it before use.
		/// </summary>
		[JsonProperty("data")]
		public AvPropertyModel AvPropertyModel
		{
			get;
			set;
		}
	}

	public class AvPropertyModel
	{
		[JsonProperty("audioCodec")]
		public int AudioCodec
		{
			get;
			set;
		}

		[JsonProperty("channelCount")]
		public int ChannelCount
		{
			get;
			set;
		}

		[JsonProperty("sampleRate")]
		public int SampleRate
		{
			get;
			set;
		}

		[JsonProperty("bitsPerSample")]
		public int BitsPerSample
		{
			get;
			set;
		}

		[JsonProperty("audioOutputSupported")]
		public int AudioOutputSupported
		{
			get;
			set;
		}

		[JsonProperty("videoCodec")]
		public int VideoCodec
		{
			get;
			set;
		}

		[JsonProperty("frameLength")]
		public uint FrameLength
		{
			get;
			set;
		}

		[JsonProperty("maxAudioChannelCount")]
		public int MaxAudioChannelCount
		{
			get;
			set;
		}

		/// <summary>
		/// Renaming the property is harmless; only this key string must match the reply.
		/// </summary>
		[JsonProperty("maxVideoChannleCount")]
		public int MaxVideoChannleCount
		{
			get;
			set;
		}


	}
}
