/*
 * Holds eight integer load-monitoring settings as bindable properties. Each getter returns its
 * private field. Each setter passes a lambda naming the property, plus the field by reference, to
 * the inherited Set, so any assignment or notification is done in ObservableBase rather than here.
 * No setter checks ranges or relates one value to another. The properties can be written in any
 * order, and every field starts at zero.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtLoadMonitorModel : ObservableBase
    {
        /// <summary>
        /// Each field is read and written only through its own property; assigning a field directly
        /// would skip the base Set call and whatever it does.
        /// </summary>
        private int _limitTotalMass;
        private int _limitEngineTorque;
        private int _canMessageId1;
        private int _canMessageId2;
        private int _installDirection;
        private int _calcPeriod;
        private int _calcFilterFactor;
        private int _initAccelerationValue;

        public int LimitTotalMass
        {
            get => _limitTotalMass;
            set => Set(() => LimitTotalMass, ref _limitTotalMass, value);
        }

        public int LimitEngineTorque
        {
            get => _limitEngineTorque;
            set => Set(() => LimitEngineTorque, ref _limitEngineTorque, value);
        }

        public int CanMessageId1
        {
            get => _canMessageId1;
            set => Set(() => CanMessageId1, ref _canMessageId1, value);
        }

        public int CanMessageId2
        {
            get => _canMessageId2;
            set => Set(() => CanMessageId2, ref _canMessageId2, value);
        }

        public int InstallDirection
        {
            get => _installDirection;
            set => Set(() => InstallDirection, ref _installDirection, value);
        }

        public int CalcPeriod
        {
            get => _calcPeriod;
            set => Set(() => CalcPeriod, ref _calcPeriod, value);
        }

        /// <summary>
        /// Being int, this factor holds whole numbers only, and no scaling is applied to it here.
        /// </summary>
        public int CalcFilterFactor
        {
            get => _calcFilterFactor;
            set => Set(() => CalcFilterFactor, ref _calcFilterFactor, value);
        }

        public int InitAccelerationValue
        {
            get => _initAccelerationValue;
            set => Set(() => InitAccelerationValue, ref _initAccelerationValue, value);
        }
    }
}
