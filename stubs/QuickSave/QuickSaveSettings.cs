// Part of the QuickSave stand-in.
/*
 * Holds QuickSave options; a new instance starts with SecurityMode.None and Password left null.
 */
namespace CI.QuickSave
{
    public class QuickSaveSettings
    {
        public QuickSaveSettings()
        {
            this.SecurityMode = SecurityMode.None;
        }

        public SecurityMode SecurityMode { get; set; }

        public string Password { get; set; }
    }
}
