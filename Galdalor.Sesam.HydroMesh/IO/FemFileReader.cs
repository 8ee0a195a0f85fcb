/*
 * Turns a FEM file into a surface mesh model. ReadModel loads the file as a superelement model,
 * and ReadSetting converts that model into a mesh setting through the waterline builder, using a
 * transformer made from the defaults. ReadModel then sets the surface radius and creates the
 * model. A separate helper pulls a file-name fragment out of a name.
 */
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO;
using GALDALOR.Sesam.Commons.IO.NET;
using System.Text.RegularExpressions;

namespace Galdalor.Sesam.HydroMesh.IO
{
    //  Reads a FEM file and returns a surface mesh model built from its waterline.

    public class FemFileReader
    {
        public static SurfaceMeshModel ReadModel(string fileName, DefaultValues defaultValues, bool ignoreAllDry = false)
        {
            // ignoreAllDry is passed unchanged to the waterline builder.
            var surfaceSetting = ReadSetting(SuperElementModel.Load(new SuperElementProvider(fileName), null, null, null, false), defaultValues, ignoreAllDry);
            // The radius is set only on this path, so a setting obtained from ReadSetting alone
            // does not get it.
            surfaceSetting.SurfaceRadius = Constants.DEFAULT_SURFACE_RADIUS;
            return SurfaceMeshModel.CreateInstanceFrom(surfaceSetting, isImporting: false);
        }

        public static SurfaceMeshModelSetting ReadSetting(SuperElementModel superElementModel, DefaultValues defaults, bool ignoreAllDry = false)
        {
            var transformer = PlnToSsgTransformer.CreateTransformer(defaults);
            return new WaterLineFromFEMFileBuilder(superElementModel, transformer, ignoreAllDry).CreateSurfaceMeshSetting(defaults);
        }

        public static string PartOfFEMFileNameToReplace(string filename)
        {
            // The pattern is unanchored and case-insensitive and takes the first match, so
            // "HULLT12.FEM" yields "T12.FEM" and "t3.fem.bak" yields "t3.fem". A name with no
            // match yields the empty string.
            Match match = Regex.Match(filename, @"(T\d+\.FEM)", RegexOptions.IgnoreCase);
            if (match.Success)
                return match.Groups[1].Value;
            return ("");
        }

    }

}
