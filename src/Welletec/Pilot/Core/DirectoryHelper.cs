/*
 * Finds the Icons folder beside the assembly file, turning Assembly.CodeBase's file URI into a
 * local path.
 */
using System;
using System.IO;

namespace Welletec.Pilot.Core
{
    public static class DirectoryHelper
    {
        public static string GetIconFolder()
        {
            var assemblyPath = new Uri(typeof(DirectoryHelper).Assembly.CodeBase).LocalPath;
            return Path.Combine(Path.GetDirectoryName(assemblyPath), "Icons");
        }
    }
}
