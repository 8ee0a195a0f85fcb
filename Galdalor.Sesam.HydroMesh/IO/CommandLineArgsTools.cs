/*
 * Removes every argument that matches any of the given options, ignoring case, and returns true
 * only when at least one argument was removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalor.Sesam.HydroMesh.IO
{
    public static class CommandLineArgsTools
    {
        public static bool FilterOptions(this string[] args, 
                                         List<string> options, 
                                         out string[] filteredArgs)
        {
            if (args == null || args.Length == 0)
            {
                filteredArgs = Array.Empty<string>();
                return false;
            }

            // With no options to match, the caller gets back the same array instance, not a copy,
            // and false.
            if (options == null || options.Count == 0)
            {
                filteredArgs = args;
                return false;
            }

            var retArgs = new List<string>();
            var hasFoundOption = false;
            foreach (var a in args)
            {
                // Each matching occurrence is dropped, so an option given twice is removed both
                // times.
                if (options.Contains(a, StringComparer.OrdinalIgnoreCase))
                {
                    hasFoundOption = true;
                    continue;
                }

                retArgs.Add(a);
            }

            filteredArgs = retArgs.ToArray();
            return hasFoundOption;
        }
    }
}
