/*
 * Event data holding one EllipticalCurveDrawingStatus. It is set in the constructor and cannot be
 * changed from outside the class.
 */
using System;

namespace HydroMeshSetup
{
    public class EllipticalCurveDrawingStatusChangedEventArgs : EventArgs
    {
        public EllipticalCurveDrawingStatusChangedEventArgs(EllipticalCurveDrawingStatus status)
        {
            Status = status;
        }

        public EllipticalCurveDrawingStatus Status { get; private set; }
    }
}
