using System;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// This is the surface that wet condition could be achieved
    /// </summary>
    public interface ISectionPatch : IElementBase, IEnumerable<ISection>
    {
        /// <summary>
        /// For a single patch in section, we have two orientation, 0 stands for no orientation, 1 stands for PortSide, -1 stands for StarboardSide.
        /// Single patch means: if EFrm == EAft, there is only 1 patch; if EFrm != EAft, no matter how many intersection inside, then we have 2 patches.
        /// </summary>
        int OrientationFlag { get; set; }

        /// <summary>
        /// integer value for orientation flag, intial value from point input
        /// </summary>
        int OriginalOrientationFlag { get; }

        int LongitudeResolution { get; }

        int GirthResolution { get; }

        double LongitudeRatio { get; }

        double GirthRatio { get; }

        /// <summary>
        /// 0 no intersection, 1 port side intersection, 2 starboard intersection.
        /// </summary>
        int Intersection { get; }

        bool IsAllDry { get; }

        /// <summary>
        /// NumberOfSections counts the sections this patch enumerates through
        /// IEnumerable&lt;ISection&gt;, the indexer and Sections.
        /// </summary>
        int NumberOfSections { get; }
        bool HasWaterline { get; }

        /// <summary>
        /// GetRawWaterline sits beside this; only meaningful when HasWaterline is true.
        /// </summary>
        IWaterline GetWaterline();

        IWaterline GetRawWaterline();

        ISection this[int index] { get; set; }

        void AddSection(ISection section);

        void AddSections(IList<ISection> sections);

        List<ISection> Sections { get; }

        ISectionPatch Clone();

        /// <summary>
        /// Clone that takes a wet condition, unlike the plain Clone above it.
        /// </summary>
        ISectionPatch Clone(WetCondition wetCondition);

        void AdjustGirthResolution(int girthResolution);

        void AdjustPatchOrientation();

        /// <summary>
        /// Splits this patch into sub-patches for the given wet condition; an empty list means
        /// nothing to mesh.
        /// </summary>
        List<ISectionPatch> GenerateSubPatch(WetCondition wetCondition);

        double MaxSectionLength(WetCondition wetCondition);

        /// <summary>
        /// This function was upgrade from the ChecketHydromesh.CheckTinyPanels
        /// </summary>
        /// <returns></returns>
        bool IsTinyPatch();

        /// <summary>
        /// Returns a new patch and leaves this one as it is, as the return type suggests.
        /// </summary>
        ISectionPatch CreateOrderedPatch();
    }
}
