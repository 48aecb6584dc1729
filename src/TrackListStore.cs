/*
 * Merges the fast and slow track lists for one wheel layout and ball type into a single list
 * sorted by trimmed duration. It picks tracks from that list by a caller-supplied number within a
 * duration window. Each entry is a TrackDesc pairing a track with its list's speed and starting
 * wheel speed. GetTrack writes the leftover time into the chosen entry's FreeSpinDuration, so that
 * value reflects the latest pick of that entry.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;



[CustomLuaClass]
public class TrackListStore
{
    /// <summary>
    /// Wraps a Track with the speed data of the list it came from. StartBallPoint and
    /// StartWheelAngle read the keys at the track's StartKey, so they follow the trim.
    /// </summary>
    public class TrackDesc
    {
        public float FreeSpinDuration { get; set; }

        public Vector3 StartBallPoint
        {
            get
            {
                return Track.BallKeys[Track.TrackEdit.StartKey].Position;
            }
        }

        public float StartWheelAngle
        {
            get
            {
                return Track.WheelKeys[Track.TrackEdit.StartKey].Angle;
            }
        }

        public Track Track { get; set; }

        public WheelSpeed WheelSpeed { get; set; }

        public float WheelStartSpeed { get; set; }
    }

    /// <summary>
    /// Shared counter TrackList increments to number loaded tracks; each new store resets it, so
    /// numbering restarts at 1.
    /// </summary>
    public static int _index = 0;

    private TrackList m_Fast;

    private TrackList m_Slow;

    private List<TrackDesc> m_Tracks;

    public TrackListStore(RouletteType _Type, BallType _Ball)
    {
        // Reset before loading, so fast tracks are numbered first and slow tracks continue from
        // there.
        _index = 0;
        m_Tracks = new List<TrackDesc>();
        m_Fast = new TrackList(false, _Type, _Ball, WheelSpeed.FAST);
        m_Slow = new TrackList(false, _Type, _Ball, WheelSpeed.SLOW);
        TrackDesc trackDesc;
        foreach (Track track in m_Fast.Tracks)
        {
            trackDesc = new TrackDesc
            {
                WheelSpeed = WheelSpeed.FAST,
                Track = track,
                WheelStartSpeed = m_Fast.StartWheelSpeed
            };
            m_Tracks.Add(trackDesc);
        }
        foreach (Track track in m_Slow.Tracks)
        {
            trackDesc = new TrackDesc
            {
                WheelSpeed = WheelSpeed.SLOW,
                Track = track,
                WheelStartSpeed = m_Slow.StartWheelSpeed
            };
            m_Tracks.Add(trackDesc);
        }
        // GetTrack's early break depends on this ascending duration order.
        m_Tracks.Sort(CompareTracks);
    }
 
    /// <summary>
    /// Orders by AnimationDuration, treating near-equal durations as equal; List.Sort is not
    /// stable, so such tracks can land in any order.
    /// </summary>
    private static int CompareTracks(TrackDesc _Track1, TrackDesc _Track2)
    {
        float duration1 = _Track1.Track.AnimationDuration;
        float duration2 = _Track2.Track.AnimationDuration;
        if (Mathf.Approximately(duration1, duration2))
        {
            return 0;
        }
        return (duration1 >= duration2) ? 1 : (-1);
    }

    /// <summary>
    /// _Min and _Max are in milliseconds. If either is absent, _Magic picks from all tracks.
    /// Otherwise the range runs from the first track lasting between _Min and _Max to the last
    /// track not longer than _Max. FreeSpinDuration is the time left over: _Max 20000 and a 17.5 s
    /// track give 2.5 s.
    /// </summary>
    public TrackDesc GetTrack(int _Magic, float _Min = -1f, float _Max = -1f)
    {
        _Min /= 1000f;
        _Max /= 1000f;
        int first = -1;
        int last = -1;
        int i = 0;
        if (_Min < 0f || _Max <= 0f)
        {
            // The -1 defaults skip the window: the number wraps over every track and no free spin
            // is added.
            TrackDesc trackDesc = (m_Tracks.Count != 0) ? m_Tracks[_Magic % m_Tracks.Count] : null;
            trackDesc.FreeSpinDuration = 0f;
            return trackDesc;
        }
        foreach (TrackDesc desc in m_Tracks)
        {
            if (first == -1 && desc.Track.AnimationDuration >= _Min && desc.Track.AnimationDuration <= _Max)
            {
                first = i;
            }
            // The sorted order lets the scan stop at the first track passing _Max.
            if (desc.Track.AnimationDuration > _Max)
            {
                break;
            }
            last = i;
            i++;
        }
        // When no track lies inside the window, the pick falls back to the whole list.
        if (first == -1 || last == -1)
        {
            TrackDesc trackDesc = (m_Tracks.Count != 0) ? m_Tracks[_Magic % m_Tracks.Count] : null;
            trackDesc.FreeSpinDuration = 0f;
            return trackDesc;
        }
        // Example: a 15000..20000 ms window over durations of 12, 16, 18, 19.5 and 22 s gives
        // first 1 and last 3. _Magic 7 then picks 1 + 7 % 3 = 2, the 18 s track, with 2 s of free
        // spin.
        int index = first + _Magic % (last - first + 1);
        TrackDesc picked = m_Tracks[index];
        picked.FreeSpinDuration = _Max - picked.Track.AnimationDuration;
        return picked;
    }

    /// <summary>
    /// Logs each sorted entry's win zone, duration and load number.
    /// </summary>
    public void GetTrackWin()
    {
        for (int i = 0; i < m_Tracks.Count; i++)
        {
            TrackDesc trackDesc = m_Tracks[i];
            Debug.Log("___I:" + i + "___:" + trackDesc.Track.WinZone + "____AnimationDuration:" + trackDesc.Track.AnimationDuration + "__INDEX:" + trackDesc.Track._index);
        }
    }
}
