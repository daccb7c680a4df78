using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// The two recording periods of one day (or of every day), read from the "[TimeListOne]" and
    /// "[TimeListTwo]" sections, which the plan page receives with their headers.
    /// </summary>
    public class TimeIntervalModel : ModelBase
    {
        private string _dayOfWeek;

        public string Alias { get; set; }

        public string DayOfWeek
        {
            get { return _dayOfWeek; }
            internal set
            {
                _dayOfWeek = value;
                TimeListOne = new TimeListModel(value);
                TimeListTwo = new TimeListModel(value);
            }
        }

        public TimeListModel TimeListOne { get; private set; }

        public TimeListModel TimeListTwo { get; private set; }

        public void LoadParams(string cfgStr)
        {
            TimeListOne?.LoadParams(ParamBlockHelper.GetBlockBody(cfgStr, "TimeListOne"));
            TimeListTwo?.LoadParams(ParamBlockHelper.GetBlockBody(cfgStr, "TimeListTwo"));
        }

        public new bool IsDataChanged()
        {
            return TimeListOne.IsDataChanged() || TimeListTwo.IsDataChanged();
        }
    }
}
