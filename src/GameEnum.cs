/// <summary>
/// Shared enumerations for ad placements, car kinds, maps, on/off toggles, sounds and UI
/// identifiers. Only AdLocation sets explicit values, 1 to 5; every other enum numbers its members
/// from 0.
/// </summary>
public enum AdLocation
{
    playingWindowBanner = 1,

    revive = 2,

    quit = 3,

    StartGame = 4,

    GameOver = 5,
}

public enum CarType
{
    plainType_1,
    plainType_2,
    plainType_3,
    plainType_4,
    plainType_5,
    plainType_6,
    plainType_7,
    plainType_8,
    plainType_9,
    plainType_10,
    plainType_11,
    plainType_12,
    plainType_13,
    /// <summary>
    /// Being last, tank takes the value 13, after the thirteen plainType members at 0 through 12.
    /// </summary>
    tank
}

public enum DirSwitch
{
    Left,
    Right
}

public enum Hold
{
    No,
    Have
}

public enum MapType
{
    GuangZhou,
    ShenZheng,
    ChengDu,
    ChongQing,
    ShangHai,
    BeiJing
}

public enum MomentSpeedUp
{
    on,
    off
}

public enum MultigroupList
{
    ListTr_1,
    ListTr_2
}

public enum SoundBgType
{
    Main,
    Game
}

public enum SoundType
{
    SpeedUpClip,
    StarClip,
    StartTheCountdownClip,
    GO,
    crashClip
}

public enum UIDlgID
{
    UnlockHin,
    ExitGame
}

public enum UIWindowID
{
    Mainwindow,
    Playingwindow
}

public enum UITipID
{
}
