/*
 * Declares read-only default settings, mostly numbers and lists of numbers, along with a file
 * name, a writable file prefix and an Evaluation call.
 */
using Galdalor.Sesam.HydroMesh.Geometries;
using GALDALOR.Sesam.Commons.ElementModel;
using System.Collections.Generic;

namespace Galdalor.Sesam.HydroMesh.Models
{
    public interface IDefaultValues
    {
        List<int> Nbx { get; }
        List<double> NbxRatio { get; }
        List<int> Nbz { get; }
        List<double> NbzRatio { get; }
        List<int> EndCurveMethod { get; }
        List<int> Lcno { get; }
        List<double> Zlevel { get; }

        string FileName { get; }
        /// <summary>
        /// FilePrefix is the only member here with a setter.
        /// </summary>
        string FilePrefix { get; set; }

        double Dx { get; }
        double Dy { get; }
        double Dz { get; }
        double Trim { get; }
        double Heel { get; }
        double Rotz { get; }

        bool UseTranslation { get; }
        bool RotateFirst { get; }

        double Radius { get; }
        double OuterRadius { get; }

        int Minwk { get; }
        int Minrec { get; }
        double Extend { get; }

        double Scrad { get; }
        double PoissonA { get; }
        double PoissonC { get; }
        double MinAspect { get; }

        int Nwl { get; }
        int Kutta { get; }

        int Tankno { get; }

        /// <summary>
        /// Isx, Isy and CircleCenter are nullable, so an unset value can be told apart from zero.
        /// </summary>
        int? Isx { get; }
        int? Isy { get; }

        /// <summary>
        /// This is a plain int, not the CircleCenter enum, whose defined values are 0 and 1.
        /// </summary>
        int? CircleCenter { get; }

        void Evaluation();
    }
}
