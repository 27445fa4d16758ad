// Small replacement for I2 Localization's LocalizationManager: the current language among the
// languages that the host registers.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static readonly List<string> Languages = new List<string>();
        static string current = "";

        public static string CurrentLanguage
        {
            get => current;
            set { if (Languages.Contains(value)) current = value; }
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true) => new List<string>(Languages);
    }
}
