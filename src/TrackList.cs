/*
 * Loads every track recorded for one wheel layout, ball type and wheel speed from a single
 * Resources text asset. The constructor builds the asset name from the three part-name helpers and
 * reads a header. It then hands the same reader to Track once per track, so each reads its own
 * record in turn. Each track is numbered from the shared TrackListStore._index counter and tagged
 * with the list's speed.
 */
using System.Collections.Generic;
using System.IO;
using SLua;
using UnityEngine;



[CustomLuaClass]
public class TrackList
{
    public Vector3 StartBallPoint { get; set; }

    public float StartWheelSpeed { get; set; }

    public List<Track> Tracks { get; private set; }

    private BallType Ball { get; set; }

    private RouletteType Type { get; set; }

    private WheelSpeed WheelSpeed { get; set; }

    /// <summary>
    /// Header: three floats for StartBallPoint, one float for StartWheelSpeed and an int track
    /// count, followed by the track records back to back.
    /// </summary>
    public TrackList(bool _Persistent, RouletteType _Type, BallType _Ball, WheelSpeed _WheelSpeed)
    {
        Type = _Type;
        Ball = _Ball;
        WheelSpeed = _WheelSpeed;
        Tracks = new List<Track>();
        using (BinaryReader _reader = GetReader(true, _Type, _Ball, _WheelSpeed))
        {
            StartBallPoint = new Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            StartWheelSpeed = _reader.ReadSingle();
            int trackCount = _reader.ReadInt32();
            Debug.LogWarning("TrackList________TrackList:" + trackCount + "___StartWheelSpeed:" + StartWheelSpeed);
            for (int i = 0; i < trackCount; i++)
            {
                // Pre-increment, so after a reset to 0 the first track gets 1, and numbering
                // carries on across lists.
                TrackListStore._index++;
                Track track = new Track(_reader, TrackListStore._index);
                track._WheelSpeed = _WheelSpeed;
                Tracks.Add(track);
            }
        }
    }

    public void Add(Track _Track)
    {
        Tracks.Add(_Track);
    }

    public static string GetListFileName(RouletteType _Type, BallType _Ball, WheelSpeed _WheelSpeed)
    {
        // American, B18 and FAST give RouletteR38B18FAST; French and European share the R37 part.
        return string.Format("Roulette{0}{1}{2}", GetPartNameByRoulette(_Type), GetPartNameByBall(_Ball), GetPartNameByWheelSpeed(_WheelSpeed));
    }

    public static string GetPartNameByBall(BallType _Ball)
    {
        switch (_Ball)
        {
            case BallType.B21:
                return "B21";
            case BallType.B18:
                return "B18";
            default:
                return string.Empty;
        }
    }

    public static string GetPartNameByRoulette(RouletteType _Type)
    {
        switch (_Type)
        {
            case RouletteType.American:
                return "R38";
            case RouletteType.French:
            case RouletteType.European:
                return "R37";
            default:
                return string.Empty;
        }
    }

    public static string GetPartNameByWheelSpeed(WheelSpeed _Wheel)
    {
        switch (_Wheel)
        {
            case WheelSpeed.FAST:
                return "FAST";
            case WheelSpeed.SLOW:
                return "SLOW";
            default:
                return string.Empty;
        }
    }

    public BinaryReader GetReader(bool _Persistent, RouletteType _Type, BallType _Ball, WheelSpeed _WheelSpeed)
    {
        string path = "Tracks/" + GetListFileName(_Type, _Ball, _WheelSpeed);
        // Loaded as a TextAsset from a Resources folder under Tracks/, with its raw bytes wrapped
        // in a MemoryStream; a missing asset returns null.
        TextAsset textAsset = Resources.Load(path) as TextAsset;
        if (textAsset != null)
        {
            return new BinaryReader(new MemoryStream(textAsset.bytes));
        }
        return null;
    }

    public Track GetTrack(int _Magic)
    {
        if (Tracks.Count != 0)
        {
            // Wraps _Magic onto the list: 23 with 10 tracks picks track 3. An empty list gives
            // null.
            return Tracks[_Magic % Tracks.Count];
        }
        return null;
    }
}
