// Stand-in for the CAD host's runtime attributes (Teigha.Runtime): marks the plug-in's commands
// that the host (here the launcher) runs by name.
using System;

namespace Teigha.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; private set; }
    }
}
