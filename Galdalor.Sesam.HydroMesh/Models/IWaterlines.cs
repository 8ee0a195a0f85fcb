/*
 * Declares an indexed collection of waterlines together with hull-wide values: ship length,
 * effective hull X extents and panel count limits. CreateWaterlines and CreateWaterlinesIgnoreType
 * fill the entries that Count and the indexer expose.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using Galdalor.Sesam.HydroMesh.Utils;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IWaterlines
    {
        bool IsSymmetry { get; }

        double Extend { get; }

        int DefaultPanelCount { get; }

        double EffectiveHullMaxX { get; }

        double EffectiveHullMinX { get; }

        double EffectiveHullMinX_PreCalc { get; }

        double ShipLength { get; }

        int Count { get; }

        int TotalPanelCountOnArc { get; }

        int LastLineStartIndex { get; }

        /// <summary>
        ///  y-z-width / x-width
        /// </summary>
        double RadialGridAspectRatio { get; }

        int LastLineEndIndex { get; }

        int MinWakePanelCount { get; }

        int MinRectangularPanelCount { get; }

        void CreateWaterlines();

        void CreateWaterlinesIgnoreType();

        /// <summary>
        /// Each IWaterline returned here carries its own PreviousWaterline and NextWaterline links.
        /// </summary>
        IWaterline this[int i] { get; set; }
    }
}
