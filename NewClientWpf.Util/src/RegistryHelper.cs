/*
 * Thin wrappers over Microsoft.Win32 registry keys that read a value as a string, write a string
 * value, and test for or delete a named child key under a subkey of the given root.
 */
using Microsoft.Win32;

namespace NewClientWpf.Util
{
	public class RegistryHelper
	{
		public static string GetRegistryData(RegistryKey root, string subkey, string name)
		{
			//读取subkey的值
			string data = "";
			RegistryKey regKey = root.OpenSubKey(subkey, false);
			if (regKey != null)
			{
				// A missing subkey or value gives an empty string rather than null.
				data = regKey.GetValue(name)?.ToString() ?? "";
			}

			return data;
		}


		/// <summary>
		/// CreateSubKey opens the subkey if it already exists, so this either creates or updates
		/// the value.
		/// </summary>
		public static void SetRegistryData(RegistryKey root, string subkey, string name, string value)
		{
			// 根据subkey  创建或者打开子键
			RegistryKey regKey = root.CreateSubKey(subkey);

			// 在子键中添加要修改注册表项
			regKey.SetValue(name, value);
		}

		public static void DeleteRegist(RegistryKey root, string subkey, string name)
		{
			// 删除的子树的名称，该子树必须由当前项的子健组成
			RegistryKey regKey = root.OpenSubKey(subkey, true);
			if (regKey == null) return;
			// Deletes the child key called name together with all its descendants when present,
			// and leaves the subkey itself in place.
			foreach (string childname in regKey.GetSubKeyNames())
			{
				if (childname == name)
				{
					regKey.DeleteSubKeyTree(name);
				}
			}
		}
		// 检测某键或项是否存在

		public static bool IsRegistryExist(RegistryKey root, string subkey, string name)
		{
			bool bf = false;
			//读取subkey的值
			RegistryKey regKey = root.OpenSubKey(subkey, false);
			if (regKey == null) return bf;
			// Only child keys are compared, not values, so a value with this name still reports
			// false.
			foreach (string childname in regKey.GetSubKeyNames())
			{
				if (childname == name)
				{
					bf = true;
					return bf;
				}
			}
			return bf;
		}
	}
}
