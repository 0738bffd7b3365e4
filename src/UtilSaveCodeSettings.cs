/*
 * Stores each project's code in its own private SharedPreferences file, keyed by project name. It
 * can also remove one key or list all keys. SaveFilesActivity builds its list from these keys, so
 * a project appears there only once its code has been saved here.
 */
using Android.App;
using Android.Content;
using System.Collections.Generic;

namespace Mini_CSharp_Pro
{
    public class UtilSaveCodeSettings
    {
        public const string preferencesFileName = "MiniCSharpSaveCode";
        //
        public static void SaveSetting(string setting
                                      ,string waarde)
        {
            var editor = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private).Edit();
            editor.PutString(setting, waarde);
            // Commit writes synchronously, and saving under an existing name overwrites that
            // project's code.
            editor.Commit();
        }
        //
        public static string RetrieveSetting(string setting)
        {
            var prefs = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private);
            // An unknown name returns an empty string.
            return prefs.GetString(setting, string.Empty);
        }
        //
        public static void RemoveSetting(string setting)
        {
            var editor = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private).Edit();
            editor.Remove(setting);
            editor.Commit();
        }
        //
        public static List<string> GetAllSettingKeys()
        {
            var prefs = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private);
            var keyList = new List<string>();
            // All maps every stored entry; only the keys are collected, in the order the map
            // yields them.
            foreach (var one in prefs.All)
            {
                keyList.Add(one.Key);
            }
            return keyList;
        }
    }
}
