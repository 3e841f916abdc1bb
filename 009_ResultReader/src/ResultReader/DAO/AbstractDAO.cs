using ResultReader.Managers;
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
               
    }
}
