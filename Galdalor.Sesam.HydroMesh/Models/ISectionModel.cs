/*
 * Declares a model made of section patches that can be indexed, appended to and enumerated, with a
 * symmetry flag, a load case number and two x positions.
 */
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface ISectionModel: IModelBase
    {
        List<ISectionPatch> Patches { get; }
        bool IsSymmetry { get; }
        int LoadCaseNumber { get; set; }
        double ApX { get; }
        double FpX { get; }
        ISectionPatch this[int index] { get; set; }
        void AddPatch(ISectionPatch patch);
        IEnumerator<ISectionPatch> GetEnumerator();
    }
}
