/*
 * Key-value model that holds a port device's IP display flag and baud rate, each stored through
 * the base class's SetProperty.
 */
#region Using Directives
using MIVOMEX.Framework.CommonStructs;


// ReSharper restore RedundantUsingDirective
#endregion

namespace MIVOMEX.ParamSet.Model
{
    public class PortDevModel : KeyValueModel
    {

        #region Properties

        /// <summary>
        /// Integer flag, read and written unchanged; no range is enforced here.
        /// </summary>
        public int ShowIp
        {
            get { return _showIp; }
            set
            {
                SetProperty(ref _showIp, value);
            }
        }

        public string BaudRate
        {
            get { return _baudRate; }
            set { SetProperty(ref _baudRate, value); }
        }

        #endregion Properties

        #region Data

        public string _baudRate;
        private int _showIp;

        #endregion Data
    }
}
