/*
 * Maps theme and menu module numbers to resources: the component URI of a theme's XAML dictionary,
 * and a module's icon resource for its normal, mouse-over or checked state. Every icon method
 * builds keys the same way, from a module prefix plus "ModuleNormal", "ModuleMouseOver" or
 * "ModuleChecked", and looks them up through ResourceHelper.FindKey. An unknown number gives an
 * empty string, while a known module whose key is missing gives null.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Util
{
	public static class ThemeHelper
	{
		/// <summary>
		/// The result is a pack path into the NewClientWpf.Resource assembly, usable as a
		/// ResourceDictionary source. Any number other than Classic or IOS gives an empty string,
		/// which does not name a dictionary.
		/// </summary>
		public static string GetThemeXamlUrlByType(int theme)
		{
			string dictUrl = string.Empty;
			switch (theme)
			{
				case (int)Theme.Classic:
					dictUrl = @"/NewClientWpf.Resource;component/Themes/ClassicTheme.xaml";
					break;
				case (int)Theme.IOS:
					dictUrl = @"/NewClientWpf.Resource;component/Themes/IOSTheme.xaml";
					break;
			}
			return dictUrl;
		}


		/// <summary>
		/// moduleIndex is a MenuViewIndex value as an int. Console maps to the "front" keys and
		/// Analyze to the "analyse" keys, so key prefixes do not always follow the enum names.
		/// </summary>
		public static string GetModuleNormalIcon(int moduleIndex)
		{
			string icon = string.Empty;
			switch (moduleIndex)
			{
				case (int)MenuViewIndex.Console:
					icon = ResourceHelper.FindKey("frontModuleNormal");
					break;
				case (int)MenuViewIndex.Monitor:
					icon = ResourceHelper.FindKey("mapModuleNormal");
					break;
				case (int)MenuViewIndex.Videoplay:
					icon = ResourceHelper.FindKey("videoModuleNormal");
					break;
				case (int)MenuViewIndex.Track:
					icon = ResourceHelper.FindKey("trackModuleNormal");
					break;
				case (int)MenuViewIndex.Record:
					icon = ResourceHelper.FindKey("recordModuleNormal");
					break;
				case (int)MenuViewIndex.Analyze:
					icon = ResourceHelper.FindKey("analyseModuleNormal");
					break;
				case (int)MenuViewIndex.Manage:
					icon = ResourceHelper.FindKey("manageModuleNormal");
					break;
				case (int)MenuViewIndex.Setting:
					icon = ResourceHelper.FindKey("settingModuleNormal");
					break;
				case (int)MenuViewIndex.HKTaxi:
					icon = ResourceHelper.FindKey("hkTaxiModuleNormal");
					break;
			}
			// The icon comes back as text, the ToString of whatever object the resource holds.
			return icon;
		}

		/// <summary>
		/// Covers the same nine modules as GetModuleNormalIcon, so a module added to one switch
		/// needs adding to all three, with its keys named consistently.
		/// </summary>
		public static string GetModuleMouseOverIcon(int moduleIndex)
		{
			string icon = string.Empty;
			switch (moduleIndex)
			{
				case (int)MenuViewIndex.Console:
					icon = ResourceHelper.FindKey("frontModuleMouseOver");
					break;
				case (int)MenuViewIndex.Monitor:
					icon = ResourceHelper.FindKey("mapModuleMouseOver");
					break;
				case (int)MenuViewIndex.Videoplay:
					icon = ResourceHelper.FindKey("videoModuleMouseOver");
					break;
				case (int)MenuViewIndex.Track:
					icon = ResourceHelper.FindKey("trackModuleMouseOver");
					break;
				case (int)MenuViewIndex.Record:
					icon = ResourceHelper.FindKey("recordModuleMouseOver");
					break;
				case (int)MenuViewIndex.Analyze:
					icon = ResourceHelper.FindKey("analyseModuleMouseOver");
					break;
				case (int)MenuViewIndex.Manage:
					icon = ResourceHelper.FindKey("manageModuleMouseOver");
					break;
				case (int)MenuViewIndex.Setting:
					icon = ResourceHelper.FindKey("settingModuleMouseOver");
					break;
				case (int)MenuViewIndex.HKTaxi:
					icon = ResourceHelper.FindKey("hkTaxiModuleMouseOver");
					break;
			}
			return icon;
		}

		/// <summary>
		/// For example, MenuViewIndex.Track gives the text of the resource "trackModuleChecked".
		/// </summary>
		public static string GetModuleCheckedIcon(int moduleIndex)
		{
			string icon = string.Empty;
			switch (moduleIndex)
			{
				case (int)MenuViewIndex.Console:
					icon = ResourceHelper.FindKey("frontModuleChecked");
					break;
				case (int)MenuViewIndex.Monitor:
					icon = ResourceHelper.FindKey("mapModuleChecked");
					break;
				case (int)MenuViewIndex.Videoplay:
					icon = ResourceHelper.FindKey("videoModuleChecked");
					break;
				case (int)MenuViewIndex.Track:
					icon = ResourceHelper.FindKey("trackModuleChecked");
					break;
				case (int)MenuViewIndex.Record:
					icon = ResourceHelper.FindKey("recordModuleChecked");
					break;
				case (int)MenuViewIndex.Analyze:
					icon = ResourceHelper.FindKey("analyseModuleChecked");
					break;
				case (int)MenuViewIndex.Manage:
					icon = ResourceHelper.FindKey("manageModuleChecked");
					break;
				case (int)MenuViewIndex.Setting:
					icon = ResourceHelper.FindKey("settingModuleChecked");
					break;
				case (int)MenuViewIndex.HKTaxi:
					icon = ResourceHelper.FindKey("hkTaxiModuleChecked");
					break;
			}
			return icon;
		}
	}
}
