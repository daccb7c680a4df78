/*
 * A bindable row for one upgrade file. Each setter passes Set a lambda naming its own property
 * plus the backing field by ref. A copied setter therefore needs both the lambda and the field
 * updated. FileSize and UploadTime are plain strings with no unit or parsing applied here.
 */
using MIVOMEX.Framework.Model;

namespace MIVOMEX.DevUpgrade.Model
{
    public class UpgradeFileViewModel : ObservableBase
    {
        private int _index;
        private int _fileId;
        private string _fileSize;
        private string _fileName;
        private string _fileVersion;
        private int _fileType;
        private string _upgradeType;
        private string _uploadTime;

        /// <summary>
        /// Index is independent of FileId; nothing in this class keeps it in step with row
        /// position.
        /// </summary>
        public int Index
        {
            get => _index;
            set => Set(() => Index, ref _index, value);
        }

        public int FileId
        {
            get => _fileId;
            set => Set(() => FileId, ref _fileId, value);
        }

        public string FileSize
        {
            get => _fileSize;
            set => Set(() => FileSize, ref _fileSize, value);
        }

        public string FileName
        {
            get => _fileName;
            set => Set(() => FileName, ref _fileName, value);
        }

        public string FileVersion
        {
            get => _fileVersion;
            set => Set(() => FileVersion, ref _fileVersion, value);
        }

        public int FileType
        {
            get => _fileType;
            set => Set(() => FileType, ref _fileType, value);
        }

        public string UpgradeType
        {
            get => _upgradeType;
            set => Set(() => UpgradeType, ref _upgradeType, value);
        }

        public string UploadTime
        {
            get => _uploadTime;
            set => Set(() => UploadTime, ref _uploadTime, value);
        }
    }
}
