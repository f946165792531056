// Stand-in for the QuickSave package: questions about a whole root (one save file).
using System.IO;

namespace CI.QuickSave
{
    public static class QuickSaveRoot
    {
        // True when the file of the root ("root.sd") exists.
        public static bool Exists(string root)
        {
            return File.Exists(QuickSaveStore.RootPath(root));
        }
    }
}
