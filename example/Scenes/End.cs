// The end (build index 4), built as its scene file would be.
using UnityEngine;

public static partial class Scenes
{
    static void End()
    {
    }
}
