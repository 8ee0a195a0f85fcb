/*
 * A patch stores panel counts plus one as point counts, and Clone and Copy subtract the one again
 * when building new patches. Its wet condition comes from the sections unless Copy fixed it.
 * GenerateSubPatch splits every section into its wet or dry parts and chains the k-th part of
 * neighbouring sections into the k-th run. Each run of at least two sections becomes a patch whose
 * panel counts are shared out by its length and girth. Copy relinks the sections' Fwd and Aft
 * links in list order, and the waterline methods collect one crossing point per section.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// A patch of the section model: its sections and how it is to be paneled. The constructor
    /// takes panel counts; the resolutions are point counts.
    /// </summary>
    public class SectionPatch : ISectionPatch
    {
        /// <summary>
        /// Null means the condition is derived from the sections; only Copy sets it.
        /// </summary>
        private WetCondition? wetCondition;

        public SectionPatch(string name, int orientationFlag, int intersection, int longitudeResolution, int girthResolution, List<ISection> sections, double longitudeRatio, double girthRatio)
        {
            Name = name;
            // OriginalOrientationFlag stays as read; OrientationFlag may be changed by
            // AdjustPatchOrientation and is the one Orientation reads.
            OrientationFlag = OriginalOrientationFlag = orientationFlag;
            Intersection = intersection;
            // 10 panels become 11 points.
            LongitudeResolution = longitudeResolution + 1;
            GirthResolution = girthResolution + 1;
            Sections = sections;
            LongitudeRatio = longitudeRatio;
            GirthRatio = girthRatio;
        }

        public string Name { get; }

        /// <summary>
        /// As set by a clone or a split, otherwise as the sections lie to their levels.
        /// </summary>
        public WetCondition WetCondition => wetCondition ?? (Sections.Count == 0 ? WetCondition.None
            : Sections.All(x => x.IsAllWet) ? WetCondition.TotallySubmerged
            : IsAllDry ? WetCondition.TotallyDry : WetCondition.PartiallyWet);
        public Orientation Orientation => (Orientation)OrientationFlag;
        public int Lcno { get; set; }
        public double Zlevel { get; set; }
        public int OrientationFlag { get; set; }
        public int OriginalOrientationFlag { get; }
        public int LongitudeResolution { get; private set; }
        public int GirthResolution { get; private set; }
        public double LongitudeRatio { get; }
        public double GirthRatio { get; }
        public int Intersection { get; }
        public bool IsAllDry => Sections.All(x => x.IsAllDry);
        public int NumberOfSections => Sections.Count;
        public bool HasWaterline => Sections.Any(x => x.GetWaterlinePoint() != null);
        public List<ISection> Sections { get; }
        public ISection this[int index] { get => Sections[index]; set => Sections[index] = value; }

        /// <summary>
        /// One point per section that crosses its level, in section order, on the side of the
        /// orientation flag; null for flag 0 or fewer than two points.
        /// </summary>
        public IWaterline GetWaterline()
        {
            // Only the original flag decides the side, so AdjustPatchOrientation does not change
            // it; flag 0 gives no waterline.
            return OriginalOrientationFlag == 0 ? null : CreateWaterline((WaterlineOrientation)OriginalOrientationFlag);
        }

        /// <summary>
        /// Always made with Port, whatever the flag.
        /// </summary>
        public IWaterline GetRawWaterline() { return CreateWaterline(WaterlineOrientation.Port); }
        public void AddSection(ISection section) { Sections.Add(section); }
        public void AddSections(IList<ISection> sections) { Sections.AddRange(sections); }
        public ISectionPatch Clone() { return Copy(Name, Sections.Select(x => x.Clone()).ToList(), LongitudeResolution - 1, GirthResolution - 1, wetCondition); }
        /// <summary>
        /// Here wetCondition is the parameter, so the copy is fixed to the given condition, as are
        /// its sections.
        /// </summary>
        public ISectionPatch Clone(WetCondition wetCondition) { return Copy(Name, Sections.Select(x => x.Clone(wetCondition)).ToList(), LongitudeResolution - 1, GirthResolution - 1, wetCondition); }
        /// <summary>
        /// Takes a point count as given; no 1 is added as it is in the constructor.
        /// </summary>
        public void AdjustGirthResolution(int girthResolution) { GirthResolution = girthResolution; }

        /// <summary>
        /// A patch with a side (flag ±1) takes the side its points lie on.
        /// </summary>
        public void AdjustPatchOrientation()
        {
            // The mean Y of all points decides the side, with a mean of exactly 0 giving 1; flag 0
            // or no sections leaves the flag alone.
            if (OriginalOrientationFlag != 0 && Sections.Count > 0)
                OrientationFlag = Sections.SelectMany(x => x.Points).Average(x => x.Y) >= 0 ? 1 : -1;
        }

        /// <summary>
        /// The runs of neighbouring sections that have a part in the condition (wet or dry), one
        /// patch each; their panel counts are this patch's in proportion to their extent.
        /// </summary>
        public List<ISectionPatch> GenerateSubPatch(WetCondition wetCondition)
        {
            if (wetCondition != WetCondition.TotallySubmerged && wetCondition != WetCondition.TotallyDry)
                return new List<ISectionPatch> { Clone(wetCondition) };
            var runs = new List<List<ISection>>();
            var open = new List<List<ISection>>();
            foreach (var section in Sections)
            {
                var parts = wetCondition == WetCondition.TotallySubmerged ? section.GetWetSection(out _) : section.GetDrySection(out _);
                // Part k of this section continues open run k; open runs beyond this section's
                // part count are closed, and a section with no part closes them all. Part counts
                // 1, 2, 1 give runs [b2] and [a1, b1, c1], and only the second, having two
                // sections, is kept.
                runs.AddRange(open.Skip(parts.Count));
                open = open.Take(parts.Count).ToList();
                for (int k = 0; k < parts.Count; k++)
                {
                    if (k < open.Count) open[k].Add(parts[k]);
                    else open.Add(new List<ISection> { parts[k] });
                }
            }
            runs.AddRange(open);
            // The longest whole section and the distance between the middles of the first and last
            // sections are the totals that the shares are measured against.
            var girthLength = MaxSectionLength(WetCondition.None);
            var span = Span(Sections);
            var suffix = wetCondition == WetCondition.TotallySubmerged ? "_wet" : "_dry";
            // The index i counts only kept runs, so the names run _wet0, _wet1 and so on without
            // gaps.
            return runs.Where(x => x.Count > 1).Select((run, i) => (ISectionPatch)Copy(Name + suffix + i, run,
                Share(LongitudeResolution - 1, Span(run), span),
                Share(GirthResolution - 1, run.Max(x => x.MaxSectionLength(WetCondition.None)), girthLength),
                wetCondition)).ToList();
        }

        public double MaxSectionLength(WetCondition wetCondition)
        {
            // No sections gives 0.
            return Sections.Count == 0 ? 0 : Sections.Max(x => x.MaxSectionLength(wetCondition));
        }

        /// <summary>
        /// Tiny when it has under two sections, or its girth or its length is under
        /// Constants.PATCH_MIN_DIAGONAL.
        /// </summary>
        public bool IsTinyPatch()
        {
            if (Sections.Count < 2) return true;
            var first = Sections[0].Points;
            var last = Sections[Sections.Count - 1].Points;
            // The length is the larger of the distances between the first points and between the
            // last points of the two end sections.
            return MaxSectionLength(WetCondition.None) < Constants.PATCH_MIN_DIAGONAL
                || Math.Max(first[0].DistanceTo(last[0]), first[first.Count - 1].DistanceTo(last[last.Count - 1])) < Constants.PATCH_MIN_DIAGONAL;
        }

        /// <summary>
        /// The two out values of GeometryExtension.CreateOrderedPatch are discarded.
        /// </summary>
        public ISectionPatch CreateOrderedPatch() { return GeometryExtension.CreateOrderedPatch(this, out _, out _); }
        public IEnumerator<ISection> GetEnumerator() => Sections.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IWaterline CreateWaterline(WaterlineOrientation orientation)
        {
            // Sections with no crossing add nothing, so there can be fewer points than sections.
            var points = Sections.Select(x => x.GetWaterlinePoint()).Where(x => x != null).ToList();
            if (points.Count < 2) return null;
            var waterline = new Waterline(null, null, orientation);
            points.ForEach(waterline.Add);
            return waterline;
        }

        private SectionPatch Copy(string name, List<ISection> sections, int longitudePanels, int girthPanels, WetCondition? condition)
        {
            // The copy keeps the flags, intersection, ratios, load case and level; the constructor
            // turns the panel counts back into point counts.
            var copy = new SectionPatch(name, OriginalOrientationFlag, Intersection, longitudePanels, girthPanels, sections, LongitudeRatio, GirthRatio)
            { OrientationFlag = OrientationFlag, Lcno = Lcno, Zlevel = Zlevel, wetCondition = condition };
            // Each section takes the previous one in the list as FwdSection, the same chaining
            // PlnFileReader uses; the first section's FwdSection and the last one's AftSection are
            // left as they were.
            for (int i = 1; i < sections.Count; i++)
                sections[i].SetFwdSection(sections[i - 1]);
            return copy;
        }

        private static double Span(List<ISection> sections)
        {
            return Middle(sections[0]).DistanceTo(Middle(sections[sections.Count - 1]));
        }

        private static Point3D Middle(ISection section)
        {
            // The plain average of the points, not weighted by arc length.
            return new Point3D(section.Points.Average(x => x.X), section.Points.Average(x => x.Y), section.Points.Average(x => x.Z));
        }

        private static int Share(int panels, double part, double whole)
        {
            // Rounds panels * min(1, part / whole) and keeps at least 1 panel: 10 panels for a
            // part of 3 in a whole of 8 gives round(3.75) = 4. A zero whole keeps all panels, and
            // Math.Round rounds halves to even.
            return whole > 0 ? Math.Max(1, (int)Math.Round(panels * Math.Min(1, part / whole))) : panels;
        }
    }
}
