// The main level (build index 3), built as its scene file would be.
using UnityEngine;

public static partial class Scenes
{
    static void MainLevel()
    {
    }
}
