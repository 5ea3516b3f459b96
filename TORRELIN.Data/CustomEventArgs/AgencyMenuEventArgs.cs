/*
 * Event data that pairs an int Index with a double NameLabelEndPosition. The constructor sets both
 * values, and both stay publicly settable after creation.
 */
using System;

namespace TORRELIN.Data.CustomEventArgs
{

    public class AgencyMenuEventArgs : EventArgs
    {
        public int Index { get; set; }
        public double NameLabelEndPosition { get; set; }

        public AgencyMenuEventArgs(int index, double nameLabelEndPosition)
        {
            this.Index = index;
            this.NameLabelEndPosition = nameLabelEndPosition;
        }
    }
}
