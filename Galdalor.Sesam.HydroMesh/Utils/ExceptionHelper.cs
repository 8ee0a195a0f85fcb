using System;
using System.Threading;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Errors after which the process should not go on.
        /// </summary>
        public static bool IsFatal(this Exception ex)
        {
            return ex is OutOfMemoryException || ex is StackOverflowException || ex is AccessViolationException
                || ex is ThreadAbortException || ex is AppDomainUnloadedException || ex is BadImageFormatException;
        }
    }
}
