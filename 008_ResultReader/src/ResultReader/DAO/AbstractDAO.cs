/*
 * Shared base for the section readers: it keeps the StreamManger given at construction and offers
 * rewinding, trimmed line reads and a forward scan to an exact line. Subclasses also advance the
 * same read position through Reader.
 */
using ResultReader.Managers;
using System;
using System.Linq;

namespace ResultReader.DAO
{
    class AbstractDAO
    {
        protected StreamManger mStreamManager;

        public AbstractDAO(StreamManger aStreamManger)
        {
            this.mStreamManager = aStreamManger;
        }

        internal void ResetStream()
        {
            mStreamManager.SeekToBeginning();
        }

        internal string ReadLine()
        {
            return mStreamManager.Reader.ReadLine()?.Trim();
        }

        internal string SeekTo(String p)
        {

            var linesBeforeMatch = from line1 in mStreamManager.Reader.Lines()
                                       .TakeWhile(a => String.Compare(p, a, true) != 0)
                                   select line1;

            var line = ReadLine();

            // The match is exact and case-sensitive on the trimmed line, so a marker in other
            // casing is passed over, the scan runs to the end of input and then throws.
            while (line != null && (!line.Equals(p)))
            {
                line = ReadLine();
            }
            if (line == null)
            {
                throw new Exception(string.Format("Didn't find {0}", p));
            }
            return line;
        }

        internal void PushBackLastControl()
        {
            
        }
    }
}
