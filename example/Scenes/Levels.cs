// The tutorial (2), the main level (3) and the end (4): each builder comes with its own issue.
public static partial class Scenes
{
    static void Tutorial() { }

    static void MainLevel() { }

    static void End() { }
}
