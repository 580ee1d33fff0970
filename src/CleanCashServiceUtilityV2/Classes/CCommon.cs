using System;
using System.Globalization;
using System.Threading;

using CleanCashServiceUtilityV2.Languages;

namespace CleanCashServiceUtilityV2.Classes
{
    /// <summary>
    /// Shared by the forms: the language resources and the chosen language, which is kept in the
    /// user settings (LangSel 0 Swedish, 1 English) and applied again at the next start.
    /// </summary>
    internal class CCommon
    {
        private const string English = "en-US";

        public System.Resources.ResourceManager resourceManager
        {
            get { return CCSULanguage.ResourceManager; }
        }

        public CCommon()
        {
            ApplyLanguage(Properties.Settings.Default.LangSel == 1 ? English : "");
        }

        /// <summary>
        /// "" is Swedish (the neutral resources), "en-US" English.
        /// </summary>
        public void SetLanguage(String Name)
        {
            ApplyLanguage(Name);
            Properties.Settings.Default.LangSel = (byte)(Name == English ? 1 : 0);
            Properties.Settings.Default.Save();
        }

        private void ApplyLanguage(String Name)
        {
            CultureInfo culture = Name == English ? new CultureInfo(English) : CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CCSULanguage.Culture = culture;
        }
    }
}
