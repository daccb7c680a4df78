/*
 * Defines the JSON shapes for announcements: a paged query request, a request that sets a handling
 * status on chosen announcements, and the item each returned announcement is read into. Both
 * requests derive from RequestBaseModel, so their serialized form also holds that base type's
 * members, and JsonProperty fixes every wire name whatever the C# name is.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class GetAnnouncementRequest : RequestBaseModel
	{
		[JsonProperty("type")]
		public int AnnounceType
		{
			get;
			set;
		}

		[JsonProperty("status")]
		public int AnnounceStatus
		{
			get;
			set;
		}
		[JsonProperty("valid")]
		public int AnnounceValid
		{
			get;
			set;
		}

		/// <summary>
		/// Dates go as plain strings; nothing here parses or checks their format.
		/// </summary>
		[JsonProperty("startDate")]
		public string StartDate
		{
			get;
			set;
		}

		[JsonProperty("endDate")]
		public string EndDate
		{
			get;
			set;
		}

		[JsonProperty("page")]
		public int PageIndex
		{
			get;
			set;
		}

		[JsonProperty("count")]
		public int PageCount
		{
			get;
			set;
		}
	}

	public class ConfirmAnnouncementRequest : RequestBaseModel
	{
		/// <summary>
		/// Several ids share one string, so the caller joins them itself.
		/// </summary>
		[JsonProperty("announcementIds")]
		public string AnnouncementIds
		{
			get;
			set;
		}

		[JsonProperty("status")]
		public int HandleStatus
		{
			get;
			set;
		}
	}

	public class AnnouncementJsonModel
	{
		[JsonProperty("announcementId")]
		public uint AnnouncementId
		{
			get;
			set;
		}

		[JsonProperty("name")]
		public string AnnouncementTitle
		{
			get;
			set;
		}

		[JsonProperty("content")]
		public string AnnouncementContent
		{
			get;
			set;
		}

		[JsonProperty("type")]
		public int AnnouncementType
		{
			get;
			set;
		}

		[JsonProperty("createTime")]
		public string CreateTime
		{
			get;
			set;
		}

		[JsonProperty("validTime")]
		public string ValidTime
		{
			get;
			set;
		}

		[JsonProperty("publishTime")]
		public string PublishTime
		{
			get;
			set;
		}

		[JsonProperty("publisher")]
		public string Publisher
		{
			get;
			set;
		}

		[JsonProperty("status")]
		public int Status
		{ 
			get;
			set;
		}
	}
}
