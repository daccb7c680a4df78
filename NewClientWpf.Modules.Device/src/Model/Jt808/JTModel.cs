/*
 * Holds two editable parameter sets: three parallel tiers of alarm settings together with the
 * option lists offered for them, and a set of pressure, temperature, voltage and reporting
 * thresholds. Both classes derive from ObservableBase and send every property write through its
 * Set helper, and they share no state with each other. Defaults and option lists are assigned only
 * in the constructors, so a new instance needs no further calls before it is used. No setter
 * checks its value, so out-of-list or out-of-order numbers are stored as given.
 */
using NewClientWpf.Model;
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Repeats one block of eleven int properties three times, with suffixes 1, 2 and 3, so tier N
    /// of each setting lives in the property ending in N. Adding a setting means adding it to all
    /// three blocks and, if it needs a default, to the constructor.
    /// </summary>
    public class JtJingParamBaseModel : ObservableBase
    {
        /// <summary>
        /// Gives every tier the same starting values and builds the option lists. Any property not
        /// assigned here, such as the levels and the speed and interval thresholds, starts at the
        /// int default of 0.
        /// </summary>
        public JtJingParamBaseModel()
        {
            // Default 7 lies inside the 0 to 10 range offered by AlarmPromptVolumeDataSource, so a
            // picker bound to it finds a matching entry.
            AlarmVolume1 = 7;
            AlarmVolume2 = 7;
            AlarmVolume3 = 7;

            AlarmMute1 = 1;
            AlarmMute2 = 1;
            AlarmMute3 = 1;

            // Duration has no option list in this class, so nothing here limits what range it may
            // take.
            AlarmDuration1 = 6;
            AlarmDuration2 = 6;
            AlarmDuration3 = 6;

            // Value "1" is the first entry of VideoRecordResolutionDataSource, so the default
            // selects the first listed video resolution.
            AlarmVideoResolution1 = 1;
            AlarmVideoResolution2 = 1;
            AlarmVideoResolution3 = 1;

            // Default 4 lies inside the 0 to 10 range of AlarmTakePhotoCountDataSource.
            AlarmPictureCount1 = 4;
            AlarmPictureCount2 = 4;
            AlarmPictureCount3 = 4;

            // Value "1" is the first entry of TakePhotoResolutionDataSource, so the default
            // selects the first listed picture size.
            AlarmPictureResolution1 = 1;
            AlarmPictureResolution2 = 1;
            AlarmPictureResolution3 = 1;

            // Interval has no option list in this class, so its range is not constrained here.
            AlarmPictureInterval1 = 2;
            AlarmPictureInterval2 = 2;
            AlarmPictureInterval3 = 2;

            // The loop runs from 0 to 10 inclusive, giving 11 entries; for example, i = 7 yields
            // an entry whose Name and Value are both "7". Value is a string while the bound
            // properties are int.
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            for (int i = 0; i <= 10; i++)
                AlarmPromptVolumeDataSource.Add(new KeyValueModel() { Name = i.ToString(), Value = i.ToString() });

            // Built the same way as the volume list, 11 entries from "0" to "10", but as a
            // separate list so the two can be changed independently.
            AlarmTakePhotoCountDataSource = new List<KeyValueModel>();
            for (int i = 0; i <= 10; i++)
                AlarmTakePhotoCountDataSource.Add(new KeyValueModel() { Name = i.ToString(), Value = i.ToString() });
            // Values run "1" to "6" in display order, while Name holds the readable size; the int
            // properties hold the numeric form of Value.
            TakePhotoResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name="352*288",Value="1"},
                new KeyValueModel(){Name="704*288",Value="2"},
                new KeyValueModel(){Name="704*576",Value="3"},
                new KeyValueModel(){Name="640*480",Value="4"},
                new KeyValueModel(){Name="1280*720",Value="5"},
                new KeyValueModel(){Name="1920*1080",Value="6"},
            };
            // Values run "1" to "7", one more entry than the picture-size list, so the two
            // resolution codes do not share a numbering and must not be swapped.
            VideoRecordResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name="CIF",Value="1"},
                new KeyValueModel(){Name="HD1",Value="2"},
                new KeyValueModel(){Name="D1",Value="3"},
                new KeyValueModel(){Name="WD1",Value="4"},
                new KeyValueModel(){Name="VGA",Value="5"},
                new KeyValueModel(){Name="720P",Value="6"},
                new KeyValueModel(){Name="1080P",Value="7"},
            };

            // The display names come from ResourceHelper.FindKey when the constructor runs, so
            // each instance keeps the text it got at creation. Values are "0" and "1".
            TtsSwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("TtsOff"),Value="0"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("TtsOn"),Value="1"},
            };
        }

        /// <summary>
        /// First tier of the alarm block; tiers 2 and 3 below mirror it field for field.
        /// </summary>
        private int _alarmLevel1;
        public int AlarmLevel1
        {
            get { return _alarmLevel1; }
            // The lambda names the property by expression instead of by string, so a rename keeps
            // the name and the property in step.
            set { Set(() => AlarmLevel1, ref _alarmLevel1, value); }
        }

        private int _alarmVolume1;
        public int AlarmVolume1
        {
            get { return _alarmVolume1; }
            set { Set(() => AlarmVolume1, ref _alarmVolume1, value); }
        }

        private int _alarmMute1;
        public int AlarmMute1
        {
            get { return _alarmMute1; }
            set { Set(() => AlarmMute1, ref _alarmMute1, value); }
        }

        private int _alarmDuration1;
        public int AlarmDuration1
        {
            get { return _alarmDuration1; }
            set { Set(() => AlarmDuration1, ref _alarmDuration1, value); }
        }

        private int _alarmVideoResolution1;
        public int AlarmVideoResolution1
        {
            get { return _alarmVideoResolution1; }
            set { Set(() => AlarmVideoResolution1, ref _alarmVideoResolution1, value); }
        }

        private int _alarmPictureCount1;
        public int AlarmPictureCount1
        {
            get { return _alarmPictureCount1; }
            set { Set(() => AlarmPictureCount1, ref _alarmPictureCount1, value); }
        }

        private int _alarmPictureResolution1;
        public int AlarmPictureResolution1
        {
            get { return _alarmPictureResolution1; }
            set { Set(() => AlarmPictureResolution1, ref _alarmPictureResolution1, value); }
        }

        private int _alarmPictureInterval1;
        public int AlarmPictureInterval1
        {
            get { return _alarmPictureInterval1; }
            set { Set(() => AlarmPictureInterval1, ref _alarmPictureInterval1, value); }
        }


        /// <summary>
        /// None of the three speed and interval thresholds in any tier is given a default, so each
        /// starts at 0 until it is set.
        /// </summary>
        private int _alarmSuppressionSpeedThreshold1;
        public int AlarmSuppressionSpeedThreshold1
        {
            get { return _alarmSuppressionSpeedThreshold1; }
            set { Set(() => AlarmSuppressionSpeedThreshold1, ref _alarmSuppressionSpeedThreshold1, value); }
        }

        private int _alarmJudgmentSpeedThreshold1;
        public int AlarmJudgmentSpeedThreshold1
        {
            get { return _alarmJudgmentSpeedThreshold1; }
            set { Set(() => AlarmJudgmentSpeedThreshold1, ref _alarmJudgmentSpeedThreshold1, value); }
        }

        private int _alarmTriggerIntervalThreshold1;
        public int AlarmTriggerIntervalThreshold1
        {
            get { return _alarmTriggerIntervalThreshold1; }
            set { Set(() => AlarmTriggerIntervalThreshold1, ref _alarmTriggerIntervalThreshold1, value); }
        }

        /// <summary>
        /// Second tier, the same layout and the same constructor defaults as tier 1.
        /// </summary>
        private int _alarmLevel2;
        public int AlarmLevel2
        {
            get { return _alarmLevel2; }
            set { Set(() => AlarmLevel2, ref _alarmLevel2, value); }
        }

        private int _alarmVolume2;
        public int AlarmVolume2
        {
            get { return _alarmVolume2; }
            set { Set(() => AlarmVolume2, ref _alarmVolume2, value); }
        }

        private int _alarmMute2;
        public int AlarmMute2
        {
            get { return _alarmMute2; }
            set { Set(() => AlarmMute2, ref _alarmMute2, value); }
        }

        private int _alarmDuration2;
        public int AlarmDuration2
        {
            get { return _alarmDuration2; }
            set { Set(() => AlarmDuration2, ref _alarmDuration2, value); }
        }

        private int _alarmVideoResolution2;
        public int AlarmVideoResolution2
        {
            get { return _alarmVideoResolution2; }
            set { Set(() => AlarmVideoResolution2, ref _alarmVideoResolution2, value); }
        }

        private int _alarmPictureCount2;
        public int AlarmPictureCount2
        {
            get { return _alarmPictureCount2; }
            set { Set(() => AlarmPictureCount2, ref _alarmPictureCount2, value); }
        }

        private int _alarmPictureResolution2;
        public int AlarmPictureResolution2
        {
            get { return _alarmPictureResolution2; }
            set { Set(() => AlarmPictureResolution2, ref _alarmPictureResolution2, value); }
        }

        private int _alarmPictureInterval2;
        public int AlarmPictureInterval2
        {
            get { return _alarmPictureInterval2; }
            set { Set(() => AlarmPictureInterval2, ref _alarmPictureInterval2, value); }
        }


        private int _alarmSuppressionSpeedThreshold2;
        public int AlarmSuppressionSpeedThreshold2
        {
            get { return _alarmSuppressionSpeedThreshold2; }
            set { Set(() => AlarmSuppressionSpeedThreshold2, ref _alarmSuppressionSpeedThreshold2, value); }
        }

        private int _alarmJudgmentSpeedThreshold2;
        public int AlarmJudgmentSpeedThreshold2
        {
            get { return _alarmJudgmentSpeedThreshold2; }
            set { Set(() => AlarmJudgmentSpeedThreshold2, ref _alarmJudgmentSpeedThreshold2, value); }
        }

        private int _alarmTriggerIntervalThreshold2;
        public int AlarmTriggerIntervalThreshold2
        {
            get { return _alarmTriggerIntervalThreshold2; }
            set { Set(() => AlarmTriggerIntervalThreshold2, ref _alarmTriggerIntervalThreshold2, value); }
        }

        /// <summary>
        /// Third tier, the same layout and the same constructor defaults as tier 1.
        /// </summary>
        private int _alarmLevel3;
        public int AlarmLevel3
        {
            get { return _alarmLevel3; }
            set { Set(() => AlarmLevel3, ref _alarmLevel3, value); }
        }

        private int _alarmVolume3;
        public int AlarmVolume3
        {
            get { return _alarmVolume3; }
            set { Set(() => AlarmVolume3, ref _alarmVolume3, value); }
        }

        private int _alarmMute3;
        public int AlarmMute3
        {
            get { return _alarmMute3; }
            set { Set(() => AlarmMute3, ref _alarmMute3, value); }
        }

        private int _alarmDuration3;
        public int AlarmDuration3
        {
            get { return _alarmDuration3; }
            set { Set(() => AlarmDuration3, ref _alarmDuration3, value); }
        }

        private int _alarmVideoResolution3;
        public int AlarmVideoResolution3
        {
            get { return _alarmVideoResolution3; }
            set { Set(() => AlarmVideoResolution3, ref _alarmVideoResolution3, value); }
        }

        private int _alarmPictureCount3;
        public int AlarmPictureCount3
        {
            get { return _alarmPictureCount3; }
            set { Set(() => AlarmPictureCount3, ref _alarmPictureCount3, value); }
        }

        private int _alarmPictureResolution3;
        public int AlarmPictureResolution3
        {
            get { return _alarmPictureResolution3; }
            set { Set(() => AlarmPictureResolution3, ref _alarmPictureResolution3, value); }
        }

        private int _alarmPictureInterval3;
        public int AlarmPictureInterval3
        {
            get { return _alarmPictureInterval3; }
            set { Set(() => AlarmPictureInterval3, ref _alarmPictureInterval3, value); }
        }


        private int _alarmSuppressionSpeedThreshold3;
        public int AlarmSuppressionSpeedThreshold3
        {
            get { return _alarmSuppressionSpeedThreshold3; }
            set { Set(() => AlarmSuppressionSpeedThreshold3, ref _alarmSuppressionSpeedThreshold3, value); }
        }

        private int _alarmJudgmentSpeedThreshold3;
        public int AlarmJudgmentSpeedThreshold3
        {
            get { return _alarmJudgmentSpeedThreshold3; }
            set { Set(() => AlarmJudgmentSpeedThreshold3, ref _alarmJudgmentSpeedThreshold3, value); }
        }

        private int _alarmTriggerIntervalThreshold3;
        public int AlarmTriggerIntervalThreshold3
        {
            get { return _alarmTriggerIntervalThreshold3; }
            set { Set(() => AlarmTriggerIntervalThreshold3, ref _alarmTriggerIntervalThreshold3, value); }
        }

        /// <summary>
        /// The option lists can only be replaced from inside the class, which happens once in the
        /// constructor, but their contents remain mutable through the List reference. Each instance
        /// builds its own lists, so editing one instance's list does not touch another's.
        /// </summary>
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        public List<KeyValueModel> AlarmTakePhotoCountDataSource { get; private set; }
        /// <summary>
        /// Video resolution and picture resolution have separate lists because their codes differ,
        /// as set in the constructor.
        /// </summary>
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }
        /// <summary>
        /// Holds "0" and "1" entries only.
        /// </summary>
        public List<KeyValueModel> TtsSwitchDataSource { get; private set; }
    }

    /// <summary>
    /// One flat set of thresholds with no tiers and no option lists; every property is a plain
    /// stored value with a constructor default.
    /// </summary>
    public class JtTpmsModel : ObservableBase
    {
        /// <summary>
        /// Every property gets a non-default starting value, so a new instance never exposes an
        /// empty Spec or a zero threshold.
        /// </summary>
        public JtTpmsModel()
        {
            // Spec is the only string property; the other nine are int.
            Spec = "900R20";
            Unit = 3;
            // At default, LowPressureThreshold 110 < NormalValue 140 < HighPressureThreshold 189.
            // Nothing in the setters keeps this order, so code that relies on it must check it
            // itself.
            NormalValue = 140;
            UnbalanceThreshold = 20;
            SlowEscapesThreshold = 5;

            // The high threshold 189 is 49 above the normal value of 140, while the low threshold
            // 110 is 30 below it, so the band around the normal value is not symmetric.
            LowPressureThreshold = 110;
            HighPressureThreshold = 189;
            HighTemperatureThreshold = 80;
            VoltageThreshold = 10;
            // Default 60; like the other thresholds it takes any int, including zero or a negative
            // value.
            RegularReportingTimeInterval = 60;
        }

        private string _spec;

        /// <summary>
        /// Set is given a string here, so null can be stored if a caller passes it.
        /// </summary>
        public string Spec
        {
            get { return _spec; }
            set { Set(() => Spec, ref _spec, value); }
        }

        private int _unit;

        /// <summary>
        /// Unit is stored as an int code with default 3, and no list of allowed codes exists in
        /// this class.
        /// </summary>
        public int Unit
        {
            get { return _unit; }
            set { Set(() => Unit, ref _unit, value); }
        }

        private int _normalValue;

        public int NormalValue
        {
            get { return _normalValue; }
            set { Set(() => NormalValue, ref _normalValue, value); }
        }

        private int _unbalanceThreshold;

        /// <summary>
        /// Default 20; the setter does not relate it to NormalValue or to the pressure thresholds.
        /// </summary>
        public int UnbalanceThreshold
        {
            get { return _unbalanceThreshold; }
            set { Set(() => UnbalanceThreshold, ref _unbalanceThreshold, value); }
        }

        private int _slowEscapesThreshold;

        /// <summary>
        /// Default 5; stored independently of the other thresholds.
        /// </summary>
        public int SlowEscapesThreshold
        {
            get { return _slowEscapesThreshold; }
            set { Set(() => SlowEscapesThreshold, ref _slowEscapesThreshold, value); }
        }

        private int _lowPressureThreshold;

        public int LowPressureThreshold
        {
            get { return _lowPressureThreshold; }
            set { Set(() => LowPressureThreshold, ref _lowPressureThreshold, value); }
        }

        private int _highPressureThreshold;

        public int HighPressureThreshold
        {
            get { return _highPressureThreshold; }
            set { Set(() => HighPressureThreshold, ref _highPressureThreshold, value); }
        }

        private int _highTemperatureThreshold;

        public int HighTemperatureThreshold
        {
            get { return _highTemperatureThreshold; }
            set { Set(() => HighTemperatureThreshold, ref _highTemperatureThreshold, value); }
        }

        private int _voltageThreshold;

        /// <summary>
        /// Default 10; it is compared against no other property here.
        /// </summary>
        public int VoltageThreshold
        {
            get { return _voltageThreshold; }
            set { Set(() => VoltageThreshold, ref _voltageThreshold, value); }
        }

        private int _regularReportingTimeInterval;

        /// <summary>
        /// Last property of the class; like the others it raises no error on any int value.
        /// </summary>
        public int RegularReportingTimeInterval
        {
            get { return _regularReportingTimeInterval; }
            set { Set(() => RegularReportingTimeInterval, ref _regularReportingTimeInterval, value); }
        }
    }
}
