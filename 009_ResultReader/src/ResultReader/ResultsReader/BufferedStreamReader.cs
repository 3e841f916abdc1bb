/*
 * StreamReader opened on a file path, with a LastRead slot that the Lines extension sets to each
 * trimmed line it yields.
 */
using System.IO;

namespace ResultReader.Managers
{
    public class BufferedStreamReader : StreamReader
    {
        public BufferedStreamReader(string path) : base(path)
        {

        }
        public string LastRead { get; set; }

        

    }
}
