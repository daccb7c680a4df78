/*
 * Binding validation rule that accepts only whole numbers from 2 to 20 inclusive. Anything else is
 * rejected with the localized "VideoParaTimeError2" text.
 */
using System;
using System.Windows.Controls;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.OtherAppSetting.Validate
{
	public class IntValidationRule : ValidationRule
	{
		public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
		{
			var num = 0;
			// If parsing fails, num stays 0, so "abc" or "" is rejected like any out-of-range
			// number such as "21".
			Int32.TryParse(value.ToString(), out num);
			if (num >= 2 && num <= 20)
			{
				return new ValidationResult(true, null);
			}
			else
			{
				return new ValidationResult(false, ResourceHelper.FindKey("VideoParaTimeError2"));
			}
		}
	}
}
