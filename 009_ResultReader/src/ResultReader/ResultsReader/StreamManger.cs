/*
 * Owns one BufferedStreamReader opened on a file path at construction, exposes it for reading and
 * can rewind it; Dispose closes the reader and clears the field.
 */
using System;
using System.IO;

namespace ResultReader.Managers
{
    public class StreamManger : IDisposable
    {
        private BufferedStreamReader mReader = null;
        private string mFilePath = "";
        public StreamManger(string aFilePath)
        {
            mFilePath = aFilePath;
            // The file is opened right away, so a missing file makes the constructor throw.
            mReader = new BufferedStreamReader(mFilePath);
            
        }
        
        /// <summary>
        /// Discarding the buffer first matters: otherwise characters already buffered from the old
        /// position would be returned after the seek.
        /// </summary>
        public void SeekToBeginning()
        {
            mReader.DiscardBufferedData();
            mReader.BaseStream.Seek(0, SeekOrigin.Begin);
        }

        public BufferedStreamReader Reader
        {
            get { return mReader; }
        }

        #region IDisposible
        /// <summary>
        /// The finalizer passes false, which releases nothing; only an explicit Dispose closes the
        /// reader.
        /// </summary>
        ~StreamManger()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The null check makes a second Dispose a no-op; after disposal Reader returns
                // null.
                if(mReader != null)
                {
                    mReader.Close();
                    mReader.Dispose();
                    mReader = null;
                }
            }
        }
        #endregion
    }


}
