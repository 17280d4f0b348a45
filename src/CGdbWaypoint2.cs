using System;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The waypoint fields that the gdb export sets and writes for each point.
    /// </summary>
    public class CGdbWaypoint2
    {
        public UInt32 dwClass;
        public UInt32 dwMapSegmentID;
        public UInt32 dwMapObjectID;
        public UInt32 dwSubclass10;
        public UInt32 dwSubclass11;
        public UInt16 wWptSubclass;
        public UInt32 dwSubclass3;
    }
}
