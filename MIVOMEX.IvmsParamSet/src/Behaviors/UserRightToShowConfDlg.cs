/*
 * Works out which device parameter configuration dialogs to hide by searching a privilege string
 * for four numeric menu IDs. AnalyzeUserRight stores the dialog name of each ID it finds, and
 * IsNoShowDlg later checks dialog names against those stored names. The shared Instance keeps this
 * state between the two calls, so AnalyzeUserRight must run before IsNoShowDlg gives a meaningful
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIVOMEX.ParamSet.Behaviors
{
    public class UserRightToShowConfDlg
    {
        /// <summary>
        /// Created on the first read of Instance. Objects built directly with the public
        /// constructor keep their own separate dictionary.
        /// </summary>
        private static UserRightToShowConfDlg _Instance;

        public static UserRightToShowConfDlg Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UserRightToShowConfDlg();
                }
                return _Instance;
            }
        }

        public UserRightToShowConfDlg()
        {

        }

        /// <summary>
        /// 设备参数配置界面-权限服务中定义的菜单项ID号
        /// </summary>
        public const int DEV_PARAM_CONF_DLG_DevInfo      = 614;                // 设备信息配置的菜单ID
        /// <summary>
        /// 设备参数配置界面-权限服务中定义的菜单项ID号
        /// </summary>
        public const int DEV_PARAM_CONF_DLG_SimCarSet    = 615;               // SIM卡和车辆信息
        /// <summary>
        /// 设备参数配置界面-权限服务中定义的菜单项ID号
        /// </summary>
        public const int DEV_PARAM_CONF_DLG_UserMgr      = 616;                // 用户管理
        /// <summary>
        /// 设备参数配置界面-权限服务中定义的菜单项ID号
        /// </summary>
        public const int DEV_PARAM_CONF_DLG_OtherAlarm   = 617;       // 补充报警配置
        
        /// <summary>
        /// 设备参数配置界面-名称定义
        /// </summary>
        public const string DEV_PARAM_CONF_DLG_NAME_DevInfo      = "DeviceInfo";                // 设备信息配置
        /// <summary>
        /// 设备参数配置界面-名称定义
        /// </summary>
        public const string DEV_PARAM_CONF_DLG_NAME_SimCarSet    = "SimSet";               // SIM卡和车辆信息
        /// <summary>
        /// 设备参数配置界面-名称定义
        /// </summary>
        public const string DEV_PARAM_CONF_DLG_NAME_UserMgr      = "UserManagement";                // 用户管理
        /// <summary>
        /// 设备参数配置界面-名称定义
        /// </summary>
        public const string DEV_PARAM_CONF_DLG_NAME_OtheAlarm   = "OtherAlarm";       // 补充报警配置

        /// <summary>
        /// Only the keys are read. Each value repeats its key.
        /// </summary>
        private Dictionary<string, string> m_dicNoShowConfDlg = new Dictionary<string, string>();
        /// <summary>
        /// Dictionary.Add throws if a key is already present, so running this twice on the same
        /// object throws when any code is found again. Names are only ever added here, never
        /// removed. A null privilege string throws at IndexOf.
        /// </summary>
        public void AnalyzeUserRight(string strUserPrivilege)
        {
            if (ContainsMenuCode(strUserPrivilege, DEV_PARAM_CONF_DLG_DevInfo))
            {
                m_dicNoShowConfDlg.Add(DEV_PARAM_CONF_DLG_NAME_DevInfo, DEV_PARAM_CONF_DLG_NAME_DevInfo);
            }
            if (ContainsMenuCode(strUserPrivilege, DEV_PARAM_CONF_DLG_SimCarSet))
            {
                m_dicNoShowConfDlg.Add(DEV_PARAM_CONF_DLG_NAME_SimCarSet, DEV_PARAM_CONF_DLG_NAME_SimCarSet);
            }
            if (ContainsMenuCode(strUserPrivilege, DEV_PARAM_CONF_DLG_UserMgr))
            {
                m_dicNoShowConfDlg.Add(DEV_PARAM_CONF_DLG_NAME_UserMgr, DEV_PARAM_CONF_DLG_NAME_UserMgr);
            }
            if (ContainsMenuCode(strUserPrivilege, DEV_PARAM_CONF_DLG_OtherAlarm))
            {
                m_dicNoShowConfDlg.Add(DEV_PARAM_CONF_DLG_NAME_OtheAlarm, DEV_PARAM_CONF_DLG_NAME_OtheAlarm);
            }
        }

        /// <summary>
        /// Accepts a match only when the digits are not part of a longer number. For code 614,
        /// "A614,615" matches at index 1, because 'A' and ',' are not digits. "16145" is rejected,
        /// because the match at index 1 follows '1' and is followed by '5'.
        /// </summary>
        private static bool ContainsMenuCode(string strUserPrivilege, int nCode)
        {
            string strCode = nCode.ToString();
            int nIndex = strUserPrivilege.IndexOf(strCode, StringComparison.Ordinal);
            while (nIndex >= 0)
            {
                int nEnd = nIndex + strCode.Length;
                bool bStartOk = nIndex == 0 || !char.IsDigit(strUserPrivilege[nIndex - 1]);
                bool bEndOk = nEnd == strUserPrivilege.Length || !char.IsDigit(strUserPrivilege[nEnd]);
                if (bStartOk && bEndOk)
                {
                    return true;
                }
                // Restarting one character past the rejected match also checks occurrences that
                // overlap it.
                nIndex = strUserPrivilege.IndexOf(strCode, nIndex + 1, StringComparison.Ordinal);
            }
            return false;
        }

        /// <summary>
        /// A true result means the dialog is hidden. The lookup uses the dictionary's default
        /// comparer, which is case-sensitive, so "deviceinfo" does not match "DeviceInfo".
        /// </summary>
        public bool IsNoShowDlg(string strNodeName)
        {
            if (m_dicNoShowConfDlg.ContainsKey(strNodeName))
            {
                return true;
            }
            return false;
        }
    }
}
