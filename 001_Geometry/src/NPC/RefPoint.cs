using System;

namespace NPC
{
    /// <summary>
    /// A reference point of a group taken into the registration; the name is empty for an unnamed
    /// point.
    /// </summary>
    public class RefPoint
    {
        public UInt32 Id { get; set; }

        public UInt32 GroupId { get; set; }

        public string Name { get; set; }

        public double Weight { get; set; }
    }
}
