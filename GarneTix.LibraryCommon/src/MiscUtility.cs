using System.IO;
using System.Linq;

namespace GarneTix.LibraryCommon
{
    public static class MiscUtility
    {
        /// <summary>
        /// Replaces every character that a file or folder name cannot hold with '_'.
        /// </summary>
        public static string ReplaceInvalidCharacters(string input)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(Path.GetInvalidPathChars()).ToArray();
            return new string(input.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
