/*
 * Holds one alarm attachment for binding in the evidence center, and is the payload type of the
 * play, stop, pause, resume and replay events. Every property except VideoPwd and Callback stores
 * its value in a private field through ObservableBase.Set, with the lambda naming the property, so
 * bound views can follow edits. VideoPwd and Callback are plain auto-properties.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Modules.EvidenceCenter.Model
{
    public class AlarmAttachmentModel : ObservableBase
    {
        /// <summary>
        /// One backing field per notifying property; each is read and written only through its
        /// matching property, so writing a field directly would bypass Set.
        /// </summary>
        private string _alarmId;
        private string _alarmType;
        private string _attachmentName;
        private int _attachmentType;
        private string _attachmentUrl;
        private string _channelType;
        private string _id;
        private bool _isSelected;
        private string _monitorAreaDesc;
        private string _videoFrameImage;

        /// <summary>
        /// Selection starts off. The field already defaults to false, but assigning through
        /// IsSelected routes the value through Set like any later change.
        /// </summary>
        public AlarmAttachmentModel()
        {
            this.IsSelected = false;
        }

        /// <summary>
        /// 附件名称
        /// </summary>
        public string AttachmentName
        {
            get { return _attachmentName; }
            set { this.Set(() => this.AttachmentName, ref _attachmentName, value); }
        }
        /// <summary>
        /// 通道类型
        /// </summary>
        public string ChannelType
        {
            get { return _channelType; }
            set { this.Set(() => this.ChannelType, ref _channelType, value); }
        }
        /// <summary>
        /// 监测区域类型
        /// </summary>
        public string MonitorAreaDesc
        {
            get { return _monitorAreaDesc; }
            set { this.Set(() => this.MonitorAreaDesc, ref _monitorAreaDesc, value); }
        }
        /// <summary>
        /// 报警类型
        /// </summary>
        public string AlarmType
        {
            get { return _alarmType; }
            set { this.Set(() => this.AlarmType, ref _alarmType, value); }
        }
        /// <summary>
        /// 记录ID
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { this.Set(() => this.Id, ref _id, value); }
        }
        /// <summary>
        /// 报警ID
        /// </summary>
        public string AlarmId
        {
            get { return _alarmId; }
            set { this.Set(() => this.AlarmId, ref _alarmId, value); }
        }
        /// <summary>
        /// 附件URL
        /// </summary>
        public string AttachmentUrl
        {
            get { return _attachmentUrl; }
            set { this.Set(() => this.AttachmentUrl, ref _attachmentUrl, value); }
        }

        /// <summary>
        /// 视频封面Base64串
        /// </summary>
        public string VideoFrameImage
        {
            get { return _videoFrameImage; }
            set { this.Set(() => this.VideoFrameImage, ref _videoFrameImage, value); }
        }
        /// <summary>
        /// 附件类型
        /// </summary>
        public int AttachmentType
        {
            // AttachmentType is an int, so an attachment whose type was never assigned reads as 0.
            get { return _attachmentType; }
            set { this.Set(() => this.AttachmentType, ref _attachmentType, value); }
        }

        /// <summary>
        /// 视频Meta
        /// </summary>
        public string VideoPwd { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.Set(() => this.IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Callback is a plain auto-property with no change notification. It stays null until a
        /// caller assigns it, so anyone invoking it must check for null first.
        /// </summary>
        public Action Callback { get; set; }
    }
}
