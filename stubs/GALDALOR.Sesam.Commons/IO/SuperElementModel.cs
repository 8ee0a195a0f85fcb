// Stands in for the maker's GALDALOR.Sesam.Commons library, which cannot be had: only the members HydroMesh calls.
using System;

namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    /// The FEM file a superelement is read from.
    /// </summary>
    public class SuperElementProvider
    {
        public SuperElementProvider(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}

namespace GALDALOR.Sesam.Commons.IO.NET
{
    /// <summary>
    /// A superelement read from a FEM file: nodes, shell elements and pressure loads.
    /// </summary>
    public class SuperElementModel
    {
        public static SuperElementModel Load(IO.SuperElementProvider provider, object a, object b, object c, bool d)
        {
            throw new NotImplementedException();
        }
    }
}
