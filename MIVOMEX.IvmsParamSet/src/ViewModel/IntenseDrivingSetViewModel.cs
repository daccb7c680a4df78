/*
 * Binds an intense-driving parameter model and keeps a speed unit and its display text current.
 * The unit starts at 0 and changes whenever a SpeedUnitChangedEvent is published through the
 * shared event aggregator. Parameter loading, saving and change checks go straight to the model.
 */
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using CommonServiceLocator;
using Prism.Events;
using Prism.Mvvm;
using System;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class IntenseDrivingSetViewModel : ParamBaseViewModel
    {
        private int _speedUnit;
        private string _speedUnitDesc;
        private readonly IEventAggregator _eventAggregator;

        public IntenseDrivingSetViewModel()
        {
            // The aggregator is resolved first because Subscribe, called at the end of the
            // constructor, needs it.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrentData = new IntenseDrivingSetModel();
            SpeedUnit = 0;
            // The description is computed from the unit, so both start consistent before any event
            // arrives.
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);
            Subscribe();
        }

        public IntenseDrivingSetModel CurrentData { get; }

        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(() => SpeedUnit, ref _speedUnit, value); }
        }

        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(() => SpeedUnitDesc, ref _speedUnitDesc, value); }
        }

        private void Subscribe()
        {
            // The handler runs on the UI thread and updates both the unit number and its text from
            // the same event value.
            _eventAggregator.GetEvent<SpeedUnitChangedEvent>().Subscribe((spdUnit) =>
            {
                SpeedUnit = spdUnit;
                SpeedUnitDesc = CommonHelper.GetSpeedUnit(spdUnit);
            }, ThreadOption.UIThread);
        }
        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
          return  CurrentData.IsDataChanged();
        }
    }
}
