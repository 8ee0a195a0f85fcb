using System;

namespace HydroMeshSetup.DomainLayer
{
    /// <summary>
    /// The opened model gives no waterline, so there is no free surface to mesh.
    /// </summary>
    public class NoWaterlineException : Exception
    {
        public NoWaterlineException(string message) : base(message)
        {
        }
    }
}
