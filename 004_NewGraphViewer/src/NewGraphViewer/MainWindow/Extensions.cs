/*
 * Wraps any single value, including null, as a one-element sequence, produced lazily when
 * enumerated.
 */
using System.Collections.Generic;

namespace NewGraphViewer
{
    public static class Extensions
    {
        public static IEnumerable<T> AsEnumerable<T>(this T singleElement)
        {
            yield return singleElement;
        }
    }
}
