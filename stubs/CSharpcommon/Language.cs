// Stand-in for the native library "CSharpcommon"'s Language constants (not this program's code):
// a language is its code ("en", "de", "pt-BR"); nil is the empty code.
using System;
using System.Globalization;

namespace meldanix
{
    public class Language
    {
        private readonly string code;

        private Language(string code)
        {
            this.code = code;
        }

        public static Language nil()
        {
            return new Language("");
        }

        /// <summary>The language of a known culture code, else nil.</summary>
        public static Language getConstantByString(string s)
        {
            try
            {
                return string.IsNullOrEmpty(s) ? nil() : new Language(new CultureInfo(s.Trim()).Name);
            }
            catch (ArgumentException)
            {
                return nil();
            }
        }

        public bool operatorEquals(Language other)
        {
            return other != null && string.Equals(code, other.code, StringComparison.OrdinalIgnoreCase);
        }

        public string stringValue()
        {
            return code;
        }

        public string toString()
        {
            return code;
        }

        public override string ToString()
        {
            return code;
        }
    }

    public class LanguageList
    {
        private readonly System.Collections.Generic.List<string> codes;

        internal LanguageList(IntPtr cPtr, bool cMemoryOwn)
        {
            codes = SwigHandles.Get<System.Collections.Generic.List<string>>(cPtr);
            if (cMemoryOwn)
            {
                SwigHandles.Delete(cPtr);
            }
        }

        public int size()
        {
            return codes.Count;
        }

        public Language get(uint i)
        {
            return Language.getConstantByString(codes[(int)i]);
        }
    }
}
