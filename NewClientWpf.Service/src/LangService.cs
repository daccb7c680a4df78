/*
 * Switches the application's language. It removes every merged dictionary whose source contains
 * "Language", then merges that language's file and its error-code file from the Language folder
 * next to the application. For the key "en", it loads Language/en.xaml and
 * Language/ErrorCode-en.xaml. Any exception, including a merged dictionary without a Source, makes
 * it return false.
 */
using System;
using System.Linq;
using System.Windows;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Service
{
    public class LangService : ILangService
    {
        public bool Load(string languageKey)
        {
            try
            {
                // ToList takes a copy, so removing dictionaries does not change the collection
                // being iterated.
                Application.Current.Resources.MergedDictionaries.ToList().ForEach(d =>
                {
                    if (d.Source.OriginalString.Contains("Language"))
                        Application.Current.Resources.MergedDictionaries.Remove(d);
                });
                Uri uri = new Uri(@"pack://siteoforigin:,,,/Language/" + languageKey + ".xaml",
                    UriKind.RelativeOrAbsolute);
                ResourceDictionary dic = new ResourceDictionary { Source = uri };
                Application.Current.Resources.MergedDictionaries.Add(dic);

                Uri uri2 = new Uri(@"pack://siteoforigin:,,,/Language/ErrorCode-" + languageKey + ".xaml",
                    UriKind.RelativeOrAbsolute);
                ResourceDictionary dic2 = new ResourceDictionary { Source = uri2 };
                Application.Current.Resources.MergedDictionaries.Add(dic2);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
