/*
 * Read-only view of a layer name and an orientation that defaults to any; only code in the same
 * assembly can set the fields.
 */
using System;


namespace CALTALOR
{
    public class AvailableData
    {
        internal String layer;
        public String Layer
        {
            get
            {
                return this.layer;
            }
        }

        internal BLorientation orientation = BLorientation.BL_ORIENTATION_ANY;
        public BLorientation Orientation
        {
            get
            {
                return this.orientation;
            }
        }
    }
}
