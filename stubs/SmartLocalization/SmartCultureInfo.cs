// Replacement for SmartLocalization's SmartCultureInfo: a language that the project's language files hold.
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
    }
}
