/*
 * Holds the data for one video file entry. Six properties (type, name, old name, Statu,
 * DownPercent, Speed, plus the alarm flag) pass every assignment through the inherited Set helper,
 * and all the others are plain auto-properties.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class VedioFileModel : ObservableBase
    {
        /// <summary>
        /// These backing fields should change only through their property setters, so that each
        /// assignment reaches Set in the base class.
        /// </summary>
        private string fileType;
        private string fileName;
        private string oldFileName;
        private string _downPercent;
        private string speed;
        private string _statu;
        private bool _isAlarmRecordFile;

        public string FileType
        {
            get { return fileType; }
            set { Set(() => FileType, ref fileType, value); }
        }

        public string FileName
        {
            get { return fileName; }
            set { Set(() => FileName, ref fileName, value); }
        }

        public string OldFileName
        {
            get { return oldFileName; }
            set { Set(() => OldFileName, ref oldFileName, value); }
        }

        /// <summary>
        /// Auto-properties from here on skip Set, so assigning them never involves the base class
        /// logic.
        /// </summary>
        public int Chnanel { get; set; }
        public string DevIDNO { get; set; }

        public string LicensePlate { get; set; }
        public string Len { get; set; }
        public int iLen { get; set; }

        /// <summary>
        /// Statu is a free string with no fixed set of values enforced here.
        /// </summary>
        public string Statu
        {
            get { return _statu; }
            set { Set(() => Statu, ref _statu, value); }
        }

        public string time { get; set; }
        public string StrStartTime { get; set; }
        public string StrEndTime { get; set; }
        public string date { get; set; }

        /// <summary>
        /// DownPercent is kept as a string, so any number formatting is left to whoever assigns it.
        /// </summary>
        public string DownPercent
        {
            get { return _downPercent; }
            set { Set(() => DownPercent, ref _downPercent, value); }
        }

        public string Location { get; set; }
        public string FilePath { get; set; }
        public string ChnanelName { get; set; }
        public string DownType { get; set; }

        /// <summary>
        /// These int values start at 0 until a caller assigns them, and the model never checks them
        /// against each other.
        /// </summary>
        public int DownSeconds { get; set; }
        public int AllSeconds { get; set; }
        public int endSecond { get; set; }
        public int DownIndex { get; set; }
        public int DownBeginTime { get; set; }
        public int DownEndTime { get; set; }
        public int DownHnadle { get; set; }
        public int FileBeginSec { get; set; }
        public int FileEndSec { get; set; }

        /// <summary>
        /// Speed goes through Set in the same way as DownPercent.
        /// </summary>
        public string Speed
        {
            get { return speed; }
            set { Set(() => Speed, ref speed, value); }
        }

        public int OldParam { get; set; }

        /// <summary>
        /// 标识文件是否是报警文件 
        /// </summary>
        public bool IsAlarmRecordFile
        {
            // The field starts as false, so an entry counts as not alarm-related until it is set.
            get { return _isAlarmRecordFile; }
            set { Set(() => IsAlarmRecordFile, ref _isAlarmRecordFile, value); }
        }

    }
}
