/*
 * Describes one diagnostic found while reading a mesh, pairing its kind with a fixed message and a
 * severity. The kind is set once in the constructor, and GetMessage and GetSeverity each switch on
 * it.
 */
using System;
using static Galdalor.Sesam.HydroMesh.IO.Error;

namespace Galdalor.Sesam.HydroMesh.IO
{
    public class Error
    {
        Type _errorType;
        public Error(Type type)
        {
            _errorType = type;
        }

        public enum Severity
        {
            Warning,
            Info,
            Error
        }

        public enum Type
        {
            InconsistenPressure,
            UnsupportedElements,
            ElementInWaterLinePlane,
            NoDummyHydroPressureFound
        }

        public Type ErrorType
        {
            get { return _errorType; }
        }

        /// <summary>
        /// UnsupportedElements has no case here, so its message is the empty string.
        /// </summary>
        public string GetMessage()
        {
            switch (_errorType)
            {
                case Type.InconsistenPressure:
                    return ("Inconsistent or missing water pressure!");
                case Type.ElementInWaterLinePlane:
                    return ("Some elements were in the waterline plane. They were ignored!");
                case Type.NoDummyHydroPressureFound:
                    return ("One or more superelements have no dummy hydro pressure loadcase. No waterline created for these superelements.");
            }
            return ("");
        }

        /// <summary>
        /// Only InconsistenPressure and ElementInWaterLinePlane count as warnings, and every other
        /// kind reports Info, so Severity.Error is never returned.
        /// </summary>
        public Severity GetSeverity()
        {
            switch (_errorType)
            {
                case Type.InconsistenPressure:
                case Type.ElementInWaterLinePlane:
                    return (Severity.Warning);
                default:
                    return Severity.Info;
            }
        }
    }
}
