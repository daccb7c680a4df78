namespace NewClientWpf.Infrastructure.Interfaces
{
    /// <summary>
    /// DotNet定制服务
    /// </summary>
    public interface IAppSettingService
    {
        /// <summary>
        /// 获取app.config中值
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        string GetAppSettingByKey(string keyName);

        /// <summary>
        /// 获取配置文件中的值
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        string GetAppSetting(string section, string key, string defaultValue);

        /// <summary>
        /// 设置配置文件中的值 (强制性的覆盖保存)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        void SetAppSettingValue(string key, string val);

        /// <summary>
        /// 保存数据到配置文件 appSetting
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        bool SetAppSetting(string section, string key, string value);
    }
}
