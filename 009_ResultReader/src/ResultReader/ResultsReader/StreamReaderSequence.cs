/*
 * Lazy line sequence over a BufferedStreamReader: each line is trimmed, stored in LastRead and
 * yielded, until ReadLine returns null at end of stream.
 */
using System;
using System.Collections.Generic;

namespace ResultReader.Managers
{
    public static class StreamReaderSequence
    {
        /// <summary>
        /// As an iterator, the null check runs at the first MoveNext, not at the call, and reading
        /// starts from the reader's current position.
        /// </summary>
        public static IEnumerable<String> Lines(this BufferedStreamReader source)
        {
            if (source == null)
                throw new System.ArgumentNullException("source");

            String line;
            while ((line = source.ReadLine()) != null)
            {
                line = line.Trim();
                source.LastRead = line;
                yield return line;
            }
        }
    }
}
