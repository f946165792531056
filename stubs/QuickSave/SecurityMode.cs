// Stand-in for the QuickSave package: how a root's file is protected on disk.
namespace CI.QuickSave
{
    public enum SecurityMode
    {
        None,
        Aes
    }
}
