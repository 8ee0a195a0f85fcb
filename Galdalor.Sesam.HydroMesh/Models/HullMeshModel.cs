using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The hull's panels, meshed from the section patches and split at the water level. Each
    /// patch is ordered (sections fore to aft, points bottom to top) and takes nbx, nbz and their
    /// ratios from the defaults where they have an entry for it, else its own; a wet or dry part
    /// gets its share of them. Rows are the stations, row 0 the first; columns run along the girth.
    /// </summary>
    public class HullMeshModel
    {
        private readonly List<MeshPatchBase> wetPatches = new List<MeshPatchBase>();

        public HullMeshModel(ISectionModel model, IDefaultValues defaults)
        {
            for (int i = 0; i < model.Patches.Count; i++)
            {
                var patch = model.Patches[i];
                var ordered = new SectionPatch(patch.Name, patch.OriginalOrientationFlag, patch.Intersection,
                    At(defaults.Nbx, i, patch.LongitudeResolution - 1), At(defaults.Nbz, i, patch.GirthResolution - 1),
                    patch.CreateOrderedPatch().Sections, At(defaults.NbxRatio, i, patch.LongitudeRatio), At(defaults.NbzRatio, i, patch.GirthRatio));
                Add(ordered, WetCondition.TotallySubmerged, wetPatches);
            }
        }

        public IEnumerable<MeshPatchBase> GetWetPatchEnumerable()
        {
            return wetPatches;
        }

        private static T At<T>(List<T> values, int index, T fallback)
        {
            return index < values.Count ? values[index] : fallback;
        }

        private static void Add(ISectionPatch patch, WetCondition wetCondition, List<MeshPatchBase> patches)
        {
            foreach (var part in patch.GenerateSubPatch(wetCondition).Where(x => !x.IsTinyPatch()))
                patches.Add(Mesh(part));
        }

        private static MeshPatchBase Mesh(ISectionPatch patch)
        {
            var stations = patch.Sections.Select(x => x.InterpolateWithRatio(patch.GirthResolution, patch.GirthRatio)).ToList();
            var mesh = new SurfaceMeshPatch(1.0) { Rows = patch.LongitudeResolution, Columns = patch.GirthResolution };
            for (int j = 0; j < mesh.Columns; j++)
            {
                var line = Section.Resample(stations.Select(x => x[j]).ToList(), mesh.Rows, patch.LongitudeRatio);
                for (int i = 0; i < mesh.Rows; i++)
                    mesh[i, j] = line[i];
            }
            return mesh;
        }
    }
}
