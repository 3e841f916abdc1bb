// Stand-in for the WPFLocalizeExtension package (not served here): only the members the suite calls.
// LocTextExtension resolves "Assembly:Dictionary:Key" from the resources "<Assembly>.<Dictionary>"
// of the assembly named <Assembly>, in LocalizeDictionary.Instance.Culture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    /// <summary>
    /// Resolves the key through a ResourceManager cached per assembly and dictionary; a missing
    /// assembly or string gives false.
    /// </summary>
    public class LocTextExtension
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();
        private readonly string key;

        public LocTextExtension(string key)
        {
            this.key = key;
        }

        public bool ResolveLocalizedValue(out string value)
        {
            value = null;
            string[] parts = key.Split(':');
            // Fewer parts give false here, unlike the library, which fills in its default assembly
            // and dictionary.
            if (parts.Length != 3)
                return false;
            ResourceManager manager = getManager(parts[0], parts[1]);
            if (manager == null)
                return false;
            try
            {
                value = manager.GetString(parts[2], LocalizeDictionary.Instance.Culture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return value != null;
        }

        private static ResourceManager getManager(string assemblyName, string dictionary)
        {
            string baseName = assemblyName + "." + dictionary;
            lock (managers)
            {
                if (!managers.TryGetValue(baseName, out ResourceManager manager))
                {
                    Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
                    try
                    {
                        assembly = assembly ?? Assembly.Load(assemblyName);
                    }
                    catch (FileNotFoundException)
                    {
                        return null;
                    }
                    manager = new ResourceManager(baseName, assembly);
                    managers[baseName] = manager;
                }
                return manager;
            }
        }
    }
}
