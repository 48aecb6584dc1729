using SLua;

/// <summary>
/// The roulette's shared state that Ball and Wheel read every frame: the track being played and
/// whether it plays mirrored. PickTrack makes current a track from the store of the table's wheel
/// and ball (loaded on first use, again when the wheel or ball changes).
/// </summary>
[CustomLuaClass]
public static class RouletteTools
{
    public static TrackListStore.TrackDesc CurrentTrackDesc { get; set; }

    public static bool _TrackReverse;

    public static TrackListStore Store { get; private set; }

    private static RouletteType m_Type;

    private static BallType m_Ball;

    /// <summary>
    /// _Min and _Max are the spin's time window in milliseconds, as TrackListStore.GetTrack takes them.
    /// </summary>
    public static TrackListStore.TrackDesc PickTrack(RouletteType _Type, BallType _Ball, int _Magic, float _Min = -1f, float _Max = -1f)
    {
        if (Store == null || _Type != m_Type || _Ball != m_Ball)
        {
            Store = new TrackListStore(_Type, _Ball);
            m_Type = _Type;
            m_Ball = _Ball;
        }
        CurrentTrackDesc = Store.GetTrack(_Magic, _Min, _Max);
        return CurrentTrackDesc;
    }
}
