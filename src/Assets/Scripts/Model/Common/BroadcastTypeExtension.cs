/*
 * Conversions between the app's SupportLanguage codes, BroadcastLanguage values and localized
 * language labels for broadcast listings, plus name checks against ConceptType and the language
 * enums. Language values travel as ints. 0 means all languages, and 99 stands for any language
 * outside the handled sets, whose app code is "etc".
 */
using System;

namespace BlackSurvival.Model
{
    public static class BroadcastTypeExtension
    {
        private const string ALL_DESC_KEY = "전체";
        private const string ETC_DESC_KEY = "BSBC_BSLive_List_Language_etc";
        private const string ETC_CODE = "etc";

        //컨셉
        public static bool IsConceptType(this string conceptCode)
        {
            // Enum.IsDefined with a string matches member names exactly, case included.
            if (Enum.IsDefined(typeof(ConceptType), conceptCode))
            {
                return true;
            }
            return false;
        }

        //언어
        public static bool IsBroadcastLanguage(string appLanguage)
        {
            if (Enum.IsDefined(typeof(BroadcastLanguage), appLanguage) || Enum.IsDefined(typeof(SupportLanguage), appLanguage))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Supported languages are checked first, then 0 for the all label. Any other value, such
        /// as 99, gets the etc label.
        /// </summary>
        public static string ConvertLanguageDesc(this int language)
        {
            //지원하는 언어(들)에 대한 로컬라이징.
            if (SupportLanguageExtension.IsSupportLanguage(language))
            {
                return SupportLanguageExtension.FromDesc((SupportLanguage)language);
            }

            //전체
            if (language == 0)
            {
                return LocalizationDB.Dynamic(ALL_DESC_KEY);
            }
            
            //그외(다른 언어)
            return LocalizationDB.Dynamic(ETC_DESC_KEY);
        }

        public static string ConvertLanguageDesc(this string languageCode)
        {
            return ConvertLanguageDesc(ConvertAppLanguageCode(languageCode));
        }

        public static string ConvertAppLanguage(this int language)
        {
            //지원하는 언어(들)에 대한 매핑.
            if (SupportLanguageExtension.IsSupportLanguage(language))
            {
                return SupportLanguageExtension.FromAppLanguage((SupportLanguage)language);
            }
            return ETC_CODE;
        }

        //언어 코드(ko,en,id,es 등)를 입력하면 언어의 enum int 값 리턴
        public static int ConvertAppLanguageCode(string languageCode)
        {
            // Only the exact lowercase "etc" maps to 99. Every other code, other casings of etc
            // included, goes to FromAppLanguageCode.
            if (languageCode.Equals(ETC_CODE))
            {
                return 99;
            }

            return (int)SupportLanguageExtension.FromAppLanguageCode(languageCode);
        }

        public static int ConvertBroadcastLanguage(this SupportLanguage language)
        {
            // Values that are not supported languages pass through as their raw int.
            if (!SupportLanguageExtension.IsSupportLanguage((int)language))
            {
                return (int)language;
            }

            //지원하는 언어에서 방송 언어로만 매핑합니다.
            // BroadscastLanguage에 없는 언어는 etc로 매핑합니다.
            string lang = SupportLanguageExtension.FromAppLanguage(language);
            // A supported language maps to BroadcastLanguage only when its app code is also a
            // BroadcastLanguage member name. Otherwise it becomes 99.
            if (Enum.IsDefined(typeof(BroadcastLanguage), lang))
            {
                return (int)Enum.Parse(typeof(BroadcastLanguage), lang);
            }

            return 99;
        }

        public static int ConvertBroadcastLanguage(this string langCode)
        {
            return ConvertBroadcastLanguage(SupportLanguageExtension.FromAppLanguageCode(langCode));
        }
    }
}
