// The tutorial (build index 2), built as its scene file would be.
using UnityEngine;

public static partial class Scenes
{
    static void Tutorial()
    {
    }
}
