/*
 * Helpers that strip invalid characters from a file name and move a file name into another folder.
 */
using System;
using System.IO;

namespace ResearchMaster.Extensions
{
    public static class PathExtensions
    {
        public static string SanitizeName(string name, char replacement)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, replacement);
            }

            return name;
        }

        public static string ChangePath(string fileLocation, string newPath)
        {
            var fileName = Path.GetFileName(fileLocation);
            // For example, ChangePath(@"C:\a\b.pdf", @"D:\x") gives D:\x\b.pdf.
            return Path.Combine(newPath, fileName);
        }
    }
}
