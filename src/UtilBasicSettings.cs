/*
 * Reads and writes single string values in the private SharedPreferences file named by
 * preferencesFileName. The other constants are the keys for the last used and last correct code
 * and expression, and for the project name.
 */
using Android.App;
using Android.Content;

namespace Mini_CSharp_Pro
{
    public class UtilBasicSettings
    {
        public const string preferencesFileName = "MiniCSharpSettings";
        public const string settingLastUsedCode = "SettingCode";
        public const string settingLastUsedExpression = "SettingExpression";
        public const string settingLastUsedProjectName = "SettingProjectName";
        public const string settingLastCorrectCode = "SettingLastCorrectCode";
        public const string settingLastCorrectExpression = "SettingLastCorrectExpression";
        //
        public static void SaveSetting(string setting, string waarde)
        {
            var editor = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private).Edit();
            editor.PutString(setting, waarde);
            // Commit writes synchronously, so a following RetrieveSetting already sees the new
            // value.
            editor.Commit();
        }
        //
        public static string RetrieveSetting(string setting)
        {
            var prefs = Application.Context.GetSharedPreferences(preferencesFileName, FileCreationMode.Private);
            // A key that was never saved returns an empty string, not null.
            return prefs.GetString(setting, string.Empty);
        }
    }
}
