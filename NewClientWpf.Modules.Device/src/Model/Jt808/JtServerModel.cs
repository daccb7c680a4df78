/*
 * Collects a device's network and server connection settings as bindable properties. There are
 * three parallel groups of APN, user, password and address (unprefixed, Backup and Slave), two
 * transport IC card server entries, a pair of ports and two file server addresses. Every property
 * has the same shape: the getter returns its field, and the setter hands a lambda naming the
 * property and a reference to the field to the inherited Set. Nothing here validates, trims or
 * combines values, so addresses and ports are stored exactly as assigned.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtServerModel : ObservableBase
    {
        /// <summary>
        /// String fields stay null until assigned, so a reader sees null rather than an empty
        /// string for any value that was never set.
        /// </summary>
        private string _apn;
        private string _apnUser;
        private string _apnPassword;
        private string _serverAddress;
        private string _backupApn;
        private string _backupApnUser;
        private string _backupApnPassword;
        private string _backupServerAddress;
        private string _slaveApn;
        private string _slaveApnUser;
        private string _slaveApnPassword;
        private string _slaveServerAddress;
        /// <summary>
        /// The main IC card server has its own TCP and UDP port fields, while the backup IC card
        /// entry has an address only.
        /// </summary>
        private string _transportIcCardMainServerAddress;
        private int _transportIcCardMainServerTcpPort;
        private int _transportIcCardMainServerUdpPort;
        private string _transportIcCardBackupServerAddress;
        /// <summary>
        /// These ports are plain int with no 0 to 65535 check, so a value such as 70000 or -1 is
        /// kept as given.
        /// </summary>
        private int _tcpPort;
        private int _udpPort;
        private string _fileServerAddress;
        private string _backupFileServerAddress;

        public string Apn
        {
            get => _apn;
            set => Set(() => Apn, ref _apn, value);
        }

        public string ApnUser
        {
            get => _apnUser;
            set => Set(() => ApnUser, ref _apnUser, value);
        }

        public string ApnPassword
        {
            get => _apnPassword;
            set => Set(() => ApnPassword, ref _apnPassword, value);
        }

        public string ServerAddress
        {
            get => _serverAddress;
            set => Set(() => ServerAddress, ref _serverAddress, value);
        }

        public string BackupApn
        {
            get => _backupApn;
            set => Set(() => BackupApn, ref _backupApn, value);
        }

        public string BackupApnUser
        {
            get => _backupApnUser;
            set => Set(() => BackupApnUser, ref _backupApnUser, value);
        }

        public string BackupApnPassword
        {
            get => _backupApnPassword;
            set => Set(() => BackupApnPassword, ref _backupApnPassword, value);
        }

        public string BackupServerAddress
        {
            get => _backupServerAddress;
            set => Set(() => BackupServerAddress, ref _backupServerAddress, value);
        }

        /// <summary>
        /// The Slave properties mirror the unprefixed and Backup groups one for one. Changing one
        /// group never touches the others, since each setter writes only its own field.
        /// </summary>
        public string SlaveApn
        {
            get => _slaveApn;
            set => Set(() => SlaveApn, ref _slaveApn, value);
        }

        public string SlaveApnUser
        {
            get => _slaveApnUser;
            set => Set(() => SlaveApnUser, ref _slaveApnUser, value);
        }

        public string SlaveApnPassword
        {
            get => _slaveApnPassword;
            set => Set(() => SlaveApnPassword, ref _slaveApnPassword, value);
        }

        public string SlaveServerAddress
        {
            get => _slaveServerAddress;
            set => Set(() => SlaveServerAddress, ref _slaveServerAddress, value);
        }

        public string TransportIcCardMainServerAddress
        {
            get => _transportIcCardMainServerAddress;
            set => Set(() => TransportIcCardMainServerAddress, ref _transportIcCardMainServerAddress, value);
        }

        public int TransportIcCardMainServerTcpPort
        {
            get => _transportIcCardMainServerTcpPort;
            set => Set(() => TransportIcCardMainServerTcpPort, ref _transportIcCardMainServerTcpPort, value);
        }

        public int TransportIcCardMainServerUdpPort
        {
            get => _transportIcCardMainServerUdpPort;
            set => Set(() => TransportIcCardMainServerUdpPort, ref _transportIcCardMainServerUdpPort, value);
        }

        public string TransportIcCardBackupServerAddress
        {
            get => _transportIcCardBackupServerAddress;
            set => Set(() => TransportIcCardBackupServerAddress, ref _transportIcCardBackupServerAddress, value);
        }

        /// <summary>
        /// TcpPort and UdpPort are separate from the IC card ports above, and nothing in this class
        /// links them to a particular address.
        /// </summary>
        public int TcpPort
        {
            get => _tcpPort;
            set => Set(() => TcpPort, ref _tcpPort, value);
        }

        public int UdpPort
        {
            get => _udpPort;
            set => Set(() => UdpPort, ref _udpPort, value);
        }

        public string FileServerAddress
        {
            get => _fileServerAddress;
            set => Set(() => FileServerAddress, ref _fileServerAddress, value);
        }

        public string BackupFileServerAddress
        {
            get => _backupFileServerAddress;
            set => Set(() => BackupFileServerAddress, ref _backupFileServerAddress, value);
        }
    }
}
