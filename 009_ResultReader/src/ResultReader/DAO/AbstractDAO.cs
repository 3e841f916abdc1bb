/*
 * Base for the DAO readers: each subclass shares one StreamManger, rewinds it with ResetStream
 * before a fresh scan, and walks its reader line by line through Lines.
 */
using ResultReader.Managers;
using System.Collections.Generic;
using static ResultReader.DAO.DAOExtensions;

namespace ResultReader.DAO
{
    class AbstractDAO
    {
        protected StreamManger mStreamManager;
        public AbstractDAO(StreamManger aStreamManger)
        {
            mStreamManager = aStreamManger;
        }

        internal void ResetStream()
        {
            mStreamManager.SeekToBeginning();
        }

        internal static IEnumerable<string> Lines(BufferedStreamReader aReader)
        {
            return aReader.Lines();
        }
               
    }
}
