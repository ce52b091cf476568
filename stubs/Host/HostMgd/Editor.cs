// Stand-in for the CAD host's editor (HostMgd.EditorInput): messages go to the command line, which
// is the standard output here.
using System;

namespace HostMgd.EditorInput
{
    public class Editor
    {
        public void WriteMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
