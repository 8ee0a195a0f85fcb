/*
 * Builds a DefaultValues from a NameList read from the file. Each scalar setting is overwritten
 * only when its key is present, so the property initializers of DefaultValues stay as defaults.
 * List settings become empty lists when absent and accept a single value as a one-entry list.
 * Evaluation runs last because it fills the file prefix and outer radius from FileName and Radius
 * read here.
 */
using Galdalor.Sesam.HydroMesh.Models;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.IO
{
    /// <summary>
    /// Maps the namelist file onto DefaultValues; each key is the member name in lower case,
    /// except Radius, whose key is "rad". An absent key keeps the default.
    /// </summary>
    public static class DefaultsReader
    {
        public static DefaultValues ReadDefaultValues(string fileName)
        {
            var list = new NameList(fileName);
            var d = new DefaultValues();
            d.Nbx = IntList(list, "nbx");
            d.NbxRatio = DoubleList(list, "nbxratio");
            d.Nbz = IntList(list, "nbz");
            d.NbzRatio = DoubleList(list, "nbzratio");
            d.EndCurveMethod = IntList(list, "endcurvemethod");
            d.Lcno = IntList(list, "lcno");
            d.Zlevel = DoubleList(list, "zlevel");
            // A null result becomes the empty string, the same as the DefaultValues initializer.
            d.FileName = list.GetValue<string>("filename") ?? "";
            d.FilePrefix = list.GetValue<string>("fileprefix") ?? "";
            d.Dx = Read(list, "dx", d.Dx);
            d.Dy = Read(list, "dy", d.Dy);
            d.Dz = Read(list, "dz", d.Dz);
            d.Heel = Read(list, "heel", d.Heel);
            d.Trim = Read(list, "trim", d.Trim);
            d.Rotz = Read(list, "rotz", d.Rotz);
            d.UseTranslation = Read(list, "usetranslation", d.UseTranslation);
            d.RotateFirst = Read(list, "rotatefirst", d.RotateFirst);
            d.Radius = Read(list, "rad", d.Radius);
            d.OuterRadius = Read(list, "outerradius", d.OuterRadius);
            d.Minwk = Read(list, "minwk", d.Minwk);
            d.Minrec = Read(list, "minrec", d.Minrec);
            d.Extend = Read(list, "extend", d.Extend);
            d.Scrad = Read(list, "scrad", d.Scrad);
            d.PoissonA = Read(list, "poissona", d.PoissonA);
            d.PoissonC = Read(list, "poissonc", d.PoissonC);
            d.MinAspect = Read(list, "minaspect", d.MinAspect);
            d.Nwl = Read(list, "nwl", d.Nwl);
            d.Kutta = Read(list, "kutta", d.Kutta);
            d.Tankno = Read(list, "tankno", d.Tankno);
            // GetValue<int?> never matches the stored type, so the nullable ones go through HasValue.
            d.Isx = list.HasValue("isx") ? list.GetValue<int>("isx") : null;
            d.Isy = list.HasValue("isy") ? list.GetValue<int>("isy") : null;
            d.CircleCenter = list.HasValue("circlecenter") ? list.GetValue<int>("circlecenter") : null;
            d.Evaluation();
            return d;
        }

        /// <summary>
        /// The callers pass the current property value as defaultValue, so an absent key leaves it
        /// unchanged.
        /// </summary>
        private static T Read<T>(NameList list, string key, T defaultValue)
        {
            return list.HasValue(key) ? list.GetValue<T>(key) : defaultValue;
        }

        // A one-entry list is stored as a scalar, and a list of ints is never read as doubles.
        private static List<int> IntList(NameList list, string key)
        {
            // An absent key gives an empty list, matching the DefaultValues initializer.
            if (!list.HasValue(key)) return new List<int>();
            // When the stored value is not a list the list read gives null and the key is read as
            // one int, so a stored 12 gives [12].
            return list.GetValue<List<int>>(key) ?? new List<int> { list.GetValue<int>(key) };
        }

        private static List<double> DoubleList(NameList list, string key)
        {
            if (!list.HasValue(key)) return new List<double>();
            // Tries a list of doubles, then a list of ints widened to doubles (stored 1 2 3 gives
            // [1.0, 2.0, 3.0]), then a single double as a one-entry list.
            return list.GetValue<List<double>>(key)
                ?? list.GetValue<List<int>>(key)?.ConvertAll(i => (double)i)
                ?? new List<double> { list.GetValue<double>(key) };
        }
    }
}
