// Stand-in for the QuickSave package: plain file access in the save folder, by file name.
using System.IO;

namespace CI.QuickSave
{
    public static class QuickSaveRaw
    {
        // Deletes the named file (e.g. "Elog.sd" for root "Elog"); nothing happens when it is absent.
        public static void Delete(string fileName)
        {
            string path = QuickSaveStore.PathOf(fileName);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
