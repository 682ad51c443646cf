/*
 * Extends ResourceManager by keeping a context type and a lookup flag given at construction. It
 * also adds a helper that merges a newly read ResourceSet into a per-culture cache table.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace LanguageSupportNS
{
    public class MyResourceManager : ResourceManager
    {
        private Type _contextTypeInfo;
        private readonly bool mInternalLookupEnabled;

        public MyResourceManager(Type t, string baseName, Assembly assembly, bool internalLookupEnabled) :
            base(baseName, assembly)
        {
            _contextTypeInfo = t;
            mInternalLookupEnabled = internalLookupEnabled;
        }

        private static void AddResourceSet(Hashtable localResourceSets, CultureInfo culture, ref ResourceSet rs)
        {
            // Locking serializes the lookup and the insert, so concurrent callers for one culture
            // end up sharing a single set.
            lock (localResourceSets)
            {
                var resourceSet = (ResourceSet) localResourceSets[culture];
                if (resourceSet != null)
                {
                    // When a different set is already cached, the caller's set is disposed and the
                    // ref is pointed at the cached one.
                    if (!Equals(resourceSet, rs))
                    {
                        rs.Dispose();
                        rs = resourceSet;
                    }
                }
                else
                {
                    localResourceSets.Add(culture, rs);
                }
            }
        }
    }
}
