/*
 * Holds at most one Error for the whole process through a lazily created singleton, which callers
 * fill with LogError, read through GetError and reset with Clear.
 */
using System;

namespace Galdalor.Sesam.HydroMesh.IO
{
    public sealed class ErrorHandler
    {
        readonly static Lazy<ErrorHandler> lazy = new(() => new ErrorHandler());
        Error _error;

        public static ErrorHandler Instance
        {
            get { return lazy.Value; }
        }
        public Error GetError
        {
            get { return _error; }
        }

        ErrorHandler()
        {
            _error = null;
        }

        public void LogError(Error error)
        {
            // The first logged error is kept, and only ElementInWaterLinePlane may replace a
            // stored one, so a later error of any other kind is dropped.
            if (_error == null || error.ErrorType == Error.Type.ElementInWaterLinePlane)
                _error = error;
        }

        public void Clear()
        {
            _error = null;
        }
    }
}
