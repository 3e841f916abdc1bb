/*
 * Event data holding removed guids and a file path; every constructor chains to the parameterless
 * one, which starts both empty.
 */
using System.Linq;
using System.Collections.Generic;

namespace NewGraphViewer
{
    public class RemoveDataSetEventArgs : System.EventArgs
    {
        public RemoveDataSetEventArgs()
        {
            RemovedGuids = Enumerable.Empty<string>();
            FilePath = string.Empty;
        }

        public RemoveDataSetEventArgs(IEnumerable<string> guids, string filePath) : this()
        {
            RemovedGuids = guids;
            FilePath = filePath;
        }

        /// <summary>
        /// Binds to the NewGraphViewer extension ahead of System.Linq, so the guid becomes a
        /// one-item sequence, not its characters.
        /// </summary>
        public RemoveDataSetEventArgs(string guid, string filePath) : this(guid.AsEnumerable(), filePath) 
        {
            //proxy constructor
        }

        public IEnumerable<string> RemovedGuids { get; set; }
        public string FilePath { get; set; }
    }
}
