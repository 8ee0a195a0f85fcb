/*
 * Keeps a model's name, symmetry, two x values and patches; the constructor fixes the name,
 * symmetry and x values, while patches are added later through AddPatch or the indexer and are
 * enumerated in the order they were stored.
 */
using Galdalor.Sesam.HydroMesh.Utils;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The section model of a .pln file: its patches, symmetry and perpendiculars.
    /// </summary>
    public class SectionModel : ISectionModel
    {
        public SectionModel(string name, Symmetry symmetrySetting, double apX, double fpX)
        {
            Name = name;
            SymmetrySetting = symmetrySetting;
            ApX = apX;
            FpX = fpX;
        }

        public string Name { get; }
        public Symmetry SymmetrySetting { get; }
        /// <summary>
        /// The list is made once and never replaced, so AddPatch, the indexer and the enumerator
        /// all work on the same list.
        /// </summary>
        public List<ISectionPatch> Patches { get; } = new List<ISectionPatch>();

        /// <summary>
        /// Only the port side is given.
        /// </summary>
        public bool IsSymmetry => SymmetrySetting.IsXZsymmetric();
        public int LoadCaseNumber { get; set; }
        public double ApX { get; }
        public double FpX { get; }
        /// <summary>
        /// Setting replaces the patch at that index; an index outside the list throws, as List
        /// does.
        /// </summary>
        public ISectionPatch this[int index] { get => Patches[index]; set => Patches[index] = value; }
        public void AddPatch(ISectionPatch patch) { Patches.Add(patch); }
        public IEnumerator<ISectionPatch> GetEnumerator() => Patches.GetEnumerator();
    }
}
