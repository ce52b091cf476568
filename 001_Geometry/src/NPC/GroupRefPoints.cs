using System;

namespace NPC
{
    /// <summary>
    /// A group of reference points of the document.
    /// </summary>
    public class GroupRefPoints
    {
        public UInt32 Id { get; set; }

        public string Name { get; set; }
    }
}
