/*
 * Holds the settings as mutable properties whose initializers are the values used when the
 * defaults file leaves a key out; list settings start empty. Evaluation fills the values that
 * depend on others and runs after all properties are set, as DefaultsReader does.
 */
using System.Collections.Generic;
using System.IO;

namespace Galdalor.Sesam.HydroMesh.Models
{
    /// <summary>
    /// The settings read from the defaults namelist file.
    /// </summary>
    public class DefaultValues : IDefaultValues
    {
        public List<int> Nbx { get; set; } = new List<int>();
        public List<double> NbxRatio { get; set; } = new List<double>();
        public List<int> Nbz { get; set; } = new List<int>();
        public List<double> NbzRatio { get; set; } = new List<double>();
        public List<int> EndCurveMethod { get; set; } = new List<int>();
        public List<int> Lcno { get; set; } = new List<int>();
        public List<double> Zlevel { get; set; } = new List<double>();

        public string FileName { get; set; } = "";
        public string FilePrefix { get; set; } = "";

        public double Dx { get; set; }
        public double Dy { get; set; }
        public double Dz { get; set; }
        public double Trim { get; set; }
        public double Heel { get; set; }
        public double Rotz { get; set; }

        /// <summary>
        /// On unless the file turns it off, while RotateFirst starts off.
        /// </summary>
        public bool UseTranslation { get; set; } = true;
        public bool RotateFirst { get; set; }

        public double Radius { get; set; } = Constants.DEFAULT_SURFACE_RADIUS;
        /// <summary>
        /// Zero until Evaluation copies Radius into it.
        /// </summary>
        public double OuterRadius { get; set; }

        public int Minwk { get; set; } = Constants.MINIMUM_PATCH_ELEMENTS;
        public int Minrec { get; set; } = Constants.MINIMUM_PATCH_ELEMENTS;
        public double Extend { get; set; }

        public double Scrad { get; set; } = 1;
        public double PoissonA { get; set; } = Constants.DEFAULT_POISSON_A;
        public double PoissonC { get; set; } = Constants.DEFAULT_POISSON_C;
        public double MinAspect { get; set; } = Constants.DEFAULT_ASPECT_RATIO;

        public int Nwl { get; set; }
        public int Kutta { get; set; }

        public int Tankno { get; set; }

        /// <summary>
        /// Null when the file has no such key, which an int default of 0 could not tell apart.
        /// </summary>
        public int? Isx { get; set; }
        public int? Isy { get; set; }

        public int? CircleCenter { get; set; }

        /// <summary>
        /// The prefix defaults to the model file's name without its extension, and the outer
        /// radius to the free-surface radius.
        /// </summary>
        public void Evaluation()
        {
            // Only an empty prefix is filled: FileName "hull.pln" gives "hull", and a directory
            // part is dropped too.
            if (string.IsNullOrEmpty(FilePrefix) && !string.IsNullOrEmpty(FileName))
                FilePrefix = Path.GetFileNameWithoutExtension(FileName);
            // Any zero or negative outer radius, read or default, becomes Radius.
            if (OuterRadius <= 0)
                OuterRadius = Radius;
        }
    }
}
