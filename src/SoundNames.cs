/*
 * Names for the ints passed to AudioManager.PlaySound and Tweener. PlaySound takes (source, clip,
 * library, loop), so in the DoorControllerPuzzle calls a SOUND_TYPE picks the AudioSource, the
 * *_SOUND name the clip, and a SOURCE_NUM the clip library (0 generic, 1 puzzleRooms, 2 eventClips,
 * 6 pa).
 */

public enum SOUND_TYPE
{
    BUTTON = 4,
    EVENT08 = 8,
    BGM = 5
}

public enum BUTTON_SOUND
{
    DOORBUTTON_3DSOUND = 1,
    BUTTON1 = 1,
    BUTTON2 = 2,
    BUTTON3 = 3,
    BUTTON4 = 4,
    BUTTON5 = 5,
    BUTTON6 = 6
}

public enum SOURCE_NUM
{
    GENERIC = 0,
    PUZZLE_ROOMS = 1,
    EVENT_CLIPS = 2,
    PA = 6
}

public enum EVENT04_SOUND
{
    CLICK = 7,
    HIDE_TIP = 5
}

public enum EVENT08_SOUND
{
    OPENDOOR_E = 3,
    PUZZLE_SOLVED_COMPLETE = 8
}

public enum BGM_SOUND
{
    MONSTER_ON = 8
}

/// <summary>
/// Tweener ease keys: 0 Linear, 1 OutBounce.
/// </summary>
public enum EasingType
{
    OUT_BOUNCE = 1
}

/// <summary>
/// AudioSource indices, passed to PlaySound without a cast.
/// </summary>
public static class SoundIndex
{
    public const int musicbox = 4;
    public const int elevator4 = 4;
    public const int elevator5 = 5;
    public const int elevator6 = 6;
}
