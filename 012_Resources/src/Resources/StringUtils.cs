using System;

namespace StringResources
{
    public static class StringUtils
    {
        public static String gls(this String key)
        {
            // prefix the key with the assembly name and the dictionary name
            key = "StringResources:Strings:" + key;
            // Resolve the translation
            WPFLocalizeExtension.Extensions.LocTextExtension ld = new WPFLocalizeExtension.Extensions.LocTextExtension(key);
            string value;
            ld.ResolveLocalizedValue(out value);
            // A null value means the key did not resolve.
            if (value != null)
                return value;
            // Never returns null; the fallback shows the full prefixed key, e.g.
            // "StringResources:Strings:Title".
            return "MISSING STRING VALUE FOR - '" + key + "'";
        }
    }
}
