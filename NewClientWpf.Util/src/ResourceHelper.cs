/*
 * Reads WPF application resources and copies one resource entry onto another; lookups give null
 * when there is no application or no such resource.
 */
using System;
using System.Windows;

namespace NewClientWpf.Util
{
	public class ResourceHelper
	{
		public static String FindKey(string resourceKey)
		{
			// The result is the resource's ToString, so a resource that is not a string yields
			// whatever its ToString produces.
			return Application.Current?.TryFindResource(resourceKey)?.ToString();
		}

		public static object GetResource(string resourceKey)
		{
			return Application.Current?.TryFindResource(resourceKey);
		}

		public static void SetResourceByKey(string srcResourceKey, string destResourceKey)
		{
			if (string.IsNullOrEmpty(srcResourceKey) || string.IsNullOrEmpty(destResourceKey)) return;
			// Only touches keys already in the application's own dictionary, and overwrites the
			// entry under srcResourceKey with the object found under destResourceKey.
			if (Application.Current.Resources.Contains(srcResourceKey) && Application.Current.Resources.Contains(destResourceKey))
			{
				Application.Current.Resources[srcResourceKey] =
					Application.Current.Resources[destResourceKey];
			}
		}
	}
}
