/*
 * Keeps the global cursor position in a static field instead of moving the system cursor, so
 * InGameUiHandler's per-frame calls work on any machine, with or without a display.
 */
using UnityEngine;

public static class CursorControl
{
    static Vector2 cursorPos;

    public static void SetGlobalCursorPos(Vector2 pos)
    {
        cursorPos = pos;
    }

    public static Vector2 GetGlobalCursorPos()
    {
        return cursorPos;
    }
}
