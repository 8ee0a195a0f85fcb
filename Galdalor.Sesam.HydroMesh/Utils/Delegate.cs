/*
 * Declares parameterless delegate types; inside this namespace, Func<TResult> takes precedence
 * over System.Func<TResult>.
 */
using System;

namespace Galdalor.Sesam.HydroMesh.Utils
{
    public delegate TResult Func<TResult>();
    public delegate void Func();
    public delegate T Throw<T>();
    public delegate bool Predicate();
}
