using System;
using System.Collections;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// A patch of the section model: its sections and how it is to be paneled. The constructor
    /// takes panel counts; the resolutions are point counts.
    /// </summary>
    public class SectionPatch : ISectionPatch
    {
        public SectionPatch(string name, int orientationFlag, int intersection, int longitudeResolution, int girthResolution, List<ISection> sections, double longitudeRatio, double girthRatio)
        {
            Name = name;
            OrientationFlag = OriginalOrientationFlag = orientationFlag;
            Intersection = intersection;
            LongitudeResolution = longitudeResolution + 1;
            GirthResolution = girthResolution + 1;
            Sections = sections;
            LongitudeRatio = longitudeRatio;
            GirthRatio = girthRatio;
        }

        public string Name { get; }
        public WetCondition WetCondition => throw new NotImplementedException();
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
        public bool IsAllDry => throw new NotImplementedException();
        public int NumberOfSections => Sections.Count;
        public bool HasWaterline => throw new NotImplementedException();
        public List<ISection> Sections { get; }
        public ISection this[int index] { get => Sections[index]; set => Sections[index] = value; }

        public IWaterline GetWaterline() { throw new NotImplementedException(); }
        public IWaterline GetRawWaterline() { throw new NotImplementedException(); }
        public void AddSection(ISection section) { Sections.Add(section); }
        public void AddSections(IList<ISection> sections) { Sections.AddRange(sections); }
        public ISectionPatch Clone() { throw new NotImplementedException(); }
        public ISectionPatch Clone(WetCondition wetCondition) { throw new NotImplementedException(); }
        public void AdjustGirthResolution(int girthResolution) { throw new NotImplementedException(); }
        public void AdjustPatchOrientation() { throw new NotImplementedException(); }
        public List<ISectionPatch> GenerateSubPatch(WetCondition wetCondition) { throw new NotImplementedException(); }
        public double MaxSectionLength(WetCondition wetCondition) { throw new NotImplementedException(); }
        public bool IsTinyPatch() { throw new NotImplementedException(); }
        public ISectionPatch CreateOrderedPatch() { throw new NotImplementedException(); }
        public IEnumerator<ISection> GetEnumerator() => Sections.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
