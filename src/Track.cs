using System.Collections.Generic;
using System.IO;
using SLua;
using UnityEngine;



/// <summary>
/// Marks the used span of a track as key indices. Playback time 0 maps to StartKey's time, and
/// EndKey is treated as the end.
/// </summary>
public class TrackEdit
{
    public int EndKey;

    public int StartKey;

    public TrackEdit(int _StartKey, int _EndKey)
    {
        StartKey = _StartKey;
        EndKey = _EndKey;
    }
}

[CustomLuaClass]
public class Track
{
    /// <summary>
    /// One ball sample. Time is in seconds from the start of the whole recording, not from the
    /// trimmed start.
    /// </summary>
    public struct BallAnimKey
    {
        public float Time;

        public Vector3 Position;

        public Quaternion Rotation;

        public BallSoundType Sound;

        public float Volume;

        public BallAnimKey(float _Time, Vector3 _Position, Quaternion _Rotation, BallSoundType _Sound, float _Volume)
        {
            Time = _Time;
            Position = _Position;
            Rotation = _Rotation;
            Sound = _Sound;
            Volume = _Volume;
        }
    }

    /// <summary>
    /// Wheel angle in degrees, in the 0..360 range, at a track time in seconds.
    /// </summary>
    public struct WheelAnimKey
    {
        public float Time;

        public float Angle;

        public WheelAnimKey(float _Time, float _Angle)
        {
            Time = _Time;
            Angle = _Angle;
        }
    }

    private int m_LastVolumeFrame;

    private int TRACK_DATA_VERRSTION;

    private int[] TRACK_VERSION_SUPPORT_SIGNATURE;

    public WheelSpeed _WheelSpeed = WheelSpeed.SLOW;

    public List<BallAnimKey> BallKeys
    {
        get;
        set;
    }

    /// <summary>
    /// Length of the trimmed span. It is the later ball/wheel time at EndKey minus the later one at
    /// StartKey, and never negative. For example, end times 12.0 and 11.5 with start times 2.0 and
    /// 1.8 give 10.0. Both lists are indexed by the same key, so both need more than EndKey
    /// entries.
    /// </summary>
    public float AnimationDuration
    {
        get
        {
            BallAnimKey ballAnimKey = BallKeys[TrackEdit.EndKey];
            WheelAnimKey wheelAnimKey = WheelKeys[TrackEdit.EndKey];
            float num = Mathf.Max(ballAnimKey.Time, wheelAnimKey.Time);
            BallAnimKey ballAnimKey2 = BallKeys[TrackEdit.StartKey];
            WheelAnimKey wheelAnimKey2 = WheelKeys[TrackEdit.StartKey];
            float num2 = Mathf.Max(ballAnimKey2.Time, wheelAnimKey2.Time);
            return Mathf.Max(0f, num - num2);
        }
    }

    /// <summary>
    /// Rate used by Optimize. In an optimized track, key n sits at n/60 s, so lookups index
    /// directly instead of searching.
    /// </summary>
    public float FPS
    {
        get
        {
            return 60f;
        }
    }

    /// <summary>
    /// Larger of the two last indices. With 601 ball keys and 590 wheel keys this is 600, which is
    /// out of range for the wheel list.
    /// </summary>
    public int LastKeyIndex
    {
        get
        {
            return Mathf.Max(BallKeys.Count - 1, WheelKeys.Count - 1);
        }
    }

    public float LastWheelSpeed
    {
        get;
        set;
    }

    public bool Optimized
    {
        get;
        private set;
    }

    /// <summary>
    /// End of the whole recording, ignoring the trim.
    /// </summary>
    public float OriginDuration
    {
        get
        {
            BallAnimKey ballAnimKey = BallKeys[BallKeys.Count - 1];
            WheelAnimKey wheelAnimKey = WheelKeys[WheelKeys.Count - 1];
            return Mathf.Max(ballAnimKey.Time, wheelAnimKey.Time);
        }
    }

    public TrackEdit TrackEdit
    {
        get;
        private set;
    }

    public List<WheelAnimKey> WheelKeys
    {
        get;
        set;
    }

    public int WinZone
    {
        get;
        set;
    }

    public int _index
    {
        get;
        set;
    }

    /// <summary>
    /// The signature and version are written in this order by SaveToFile. Data without the
    /// signature is read as the oldest layout.
    /// </summary>
    public Track()
    {
        TRACK_VERSION_SUPPORT_SIGNATURE = new int[] { 2, 38, 38 };
        TRACK_DATA_VERRSTION = 4;
        m_LastVolumeFrame = -1;
        BallKeys = new List<BallAnimKey>();
        WheelKeys = new List<WheelAnimKey>();
        TrackEdit = new TrackEdit(0, 0);
    }

    public Track(BinaryReader _reader, int index)
        : this()
    {
        _index = index;
        LoadFromFile(_reader);
    }

    public Track(BinaryReader _reader)
        : this()
    {
        LoadFromFile(_reader);
    }

    /// <summary>
    /// _time counts from the trimmed start, and FixBallTime shifts it to track time. From EndKey
    /// on, EndKey's position is held. Optimized tracks go straight to frame floor(time*60): 1.26 s
    /// gives frame 75, lerped toward 76.
    /// </summary>
    public Vector3 ApproximateBallPosition(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey ballAnimKey = BallKeys[i - 1];
                    BallAnimKey ballAnimKey2 = BallKeys[i];
                    if (ballAnimKey2.Time > _time && _time >= ballAnimKey.Time)
                    {
                        float t = (_time - ballAnimKey.Time) / (ballAnimKey2.Time - ballAnimKey.Time);
                        return Vector3.Lerp(ballAnimKey.Position, ballAnimKey2.Position, t);
                    }
                }
            }
            else
            {
                // Valid only because optimized keys start at 0 and are exactly 1/60 s apart.
                int num = Mathf.FloorToInt(_time * FPS);
                if (num >= 0 && num < BallKeys.Count - 1)
                {
                    BallAnimKey ballAnimKey3 = BallKeys[num];
                    BallAnimKey ballAnimKey4 = BallKeys[num + 1];
                    float t2 = (_time - ballAnimKey3.Time) / (ballAnimKey4.Time - ballAnimKey3.Time);
                    return Vector3.Lerp(ballAnimKey3.Position, ballAnimKey4.Position, t2);
                }
            }
        }
        return BallKeys[TrackEdit.EndKey].Position;
    }

    public Quaternion ApproximateBallRotation(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey ballAnimKey = BallKeys[i - 1];
                    BallAnimKey ballAnimKey2 = BallKeys[i];
                    if (ballAnimKey2.Time > _time && _time >= ballAnimKey.Time)
                    {
                        float t = (_time - ballAnimKey.Time) / (ballAnimKey2.Time - ballAnimKey.Time);
                        return Quaternion.Lerp(ballAnimKey.Rotation, ballAnimKey2.Rotation, t);
                    }
                }
            }
            else
            {
                int num = Mathf.FloorToInt(_time * FPS);
                if (num >= 0 && num < BallKeys.Count - 1)
                {
                    BallAnimKey ballAnimKey3 = BallKeys[num];
                    BallAnimKey ballAnimKey4 = BallKeys[num + 1];
                    float t2 = (_time - ballAnimKey3.Time) / (ballAnimKey4.Time - ballAnimKey3.Time);
                    return Quaternion.Lerp(ballAnimKey3.Rotation, ballAnimKey4.Rotation, t2);
                }
            }
        }
        return BallKeys[TrackEdit.EndKey].Rotation;
    }

    /// <summary>
    /// Velocity is constant within a key span: position change over time change. It is zero for
    /// coincident keys, past EndKey, or when no span contains the time.
    /// </summary>
    public Vector3 ApproximateBallVelocity(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey ballAnimKey = BallKeys[i - 1];
                    BallAnimKey ballAnimKey2 = BallKeys[i];
                    if (ballAnimKey2.Time > _time && _time >= ballAnimKey.Time)
                    {
                        float num = ballAnimKey2.Time - ballAnimKey.Time;
                        if (Mathf.Approximately(num, 0f))
                        {
                            return Vector3.zero;
                        }
                        return (ballAnimKey2.Position - ballAnimKey.Position) * (1f / num);
                    }
                }
            }
            else
            {
                int num2 = Mathf.FloorToInt(_time * FPS);
                if (num2 >= 0 && num2 < BallKeys.Count - 1)
                {
                    BallAnimKey ballAnimKey3 = BallKeys[num2];
                    BallAnimKey ballAnimKey4 = BallKeys[num2 + 1];
                    float num3 = ballAnimKey4.Time - ballAnimKey3.Time;
                    if (Mathf.Approximately(num3, 0f))
                    {
                        return Vector3.zero;
                    }
                    return (ballAnimKey4.Position - ballAnimKey3.Position) * (1f / num3);
                }
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Optimized tracks report each frame's volume once. A repeat of the last reported frame, or a
    /// frame out of range, returns -1, and the last frame is kept across calls. Unoptimized tracks
    /// return the later key's volume on every call. Past EndKey the result is 0.
    /// </summary>
    public float ApproximateBallVolume(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (Optimized)
            {
                int num = Mathf.FloorToInt(_time * FPS);
                if (num >= 0 && num < BallKeys.Count - 1 && num != m_LastVolumeFrame)
                {
                    BallAnimKey ballAnimKey = BallKeys[num];
                    m_LastVolumeFrame = num;
                    return ballAnimKey.Volume;
                }
                return -1f;
            }
            for (int i = 1; i < BallKeys.Count; i++)
            {
                BallAnimKey ballAnimKey2 = BallKeys[i - 1];
                BallAnimKey ballAnimKey3 = BallKeys[i];
                if (ballAnimKey3.Time > _time && _time >= ballAnimKey2.Time)
                {
                    return ballAnimKey3.Volume;
                }
            }
        }
        return 0f;
    }

    /// <summary>
    /// A smaller next angle is taken as a wrap past 360, so 350 to 10 lerps from 350 to 370. Past
    /// EndKey the angle is extrapolated at LastWheelSpeed in radians per second; 57.29578 converts
    /// to degrees. For example, 2 rad/s for 0.5 s adds about 57.3 degrees.
    /// </summary>
    public float ApproximateWhellAngle(float _time)
    {
        _time = FixWheelTime(_time);
        if (_time < WheelKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < WheelKeys.Count; i++)
                {
                    WheelAnimKey wheelAnimKey = WheelKeys[i - 1];
                    WheelAnimKey wheelAnimKey2 = WheelKeys[i];
                    if (_time >= wheelAnimKey.Time && wheelAnimKey2.Time > _time)
                    {
                        float num = (_time - wheelAnimKey.Time) / (wheelAnimKey2.Time - wheelAnimKey.Time);
                        if (wheelAnimKey2.Angle >= wheelAnimKey.Angle)
                        {
                            return Mathf.Lerp(wheelAnimKey.Angle, wheelAnimKey2.Angle, num);
                        }
                        return Mathf.Lerp(wheelAnimKey.Angle, wheelAnimKey2.Angle + 360f, num);
                    }
                }
            }
            else
            {
                int num2 = Mathf.FloorToInt(_time * FPS);
                if (num2 >= 0 && num2 < WheelKeys.Count - 1)
                {
                    WheelAnimKey wheelAnimKey3 = WheelKeys[num2];
                    WheelAnimKey wheelAnimKey4 = WheelKeys[num2 + 1];
                    float num3 = (_time - wheelAnimKey3.Time) / (wheelAnimKey4.Time - wheelAnimKey3.Time);
                    if (wheelAnimKey4.Angle >= wheelAnimKey3.Angle)
                    {
                        return Mathf.Lerp(wheelAnimKey3.Angle, wheelAnimKey4.Angle, num3);
                    }
                    return Mathf.Lerp(wheelAnimKey3.Angle, wheelAnimKey4.Angle + 360f, num3);
                }
            }
        }
        WheelAnimKey wheelAnimKey5 = WheelKeys[TrackEdit.EndKey];
        return wheelAnimKey5.Angle + 57.29578f * LastWheelSpeed * (_time - wheelAnimKey5.Time);
    }

    /// <summary>
    /// Adds StartKey's key time so callers can count from the trimmed start.
    /// </summary>
    private float FixBallTime(float _Time)
    {
        BallAnimKey ballAnimKey = BallKeys[TrackEdit.StartKey];
        return _Time + ballAnimKey.Time;
    }

    private float FixWheelTime(float _Time)
    {
        WheelAnimKey wheelAnimKey = WheelKeys[TrackEdit.StartKey];
        return _Time + wheelAnimKey.Time;
    }

    /// <summary>
    /// Unoptimized tracks return the later key's sound; optimized tracks return the frame's own
    /// key.
    /// </summary>
    public BallSoundType GetBallSound(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey ballAnimKey = BallKeys[i - 1];
                    BallAnimKey ballAnimKey2 = BallKeys[i];
                    if (ballAnimKey2.Time > _time && _time >= ballAnimKey.Time)
                    {
                        return ballAnimKey2.Sound;
                    }
                }
            }
            else
            {
                int num = Mathf.FloorToInt(_time * FPS);
                if (num >= 0 && num < BallKeys.Count - 1)
                {
                    return BallKeys[num].Sound;
                }
            }
        }
        return BallSoundType.NONE;
    }

    public bool IsCompleteBallAnim(float _time)
    {
        _time = FixBallTime(_time);
        BallAnimKey ballAnimKey = BallKeys[TrackEdit.EndKey];
        return _time >= ballAnimKey.Time;
    }

    /// <summary>
    /// Compares against the last wheel key, not EndKey.
    /// </summary>
    public bool IsCompleteWheelAnim(float _time)
    {
        _time = FixWheelTime(_time);
        WheelAnimKey wheelAnimKey = WheelKeys[WheelKeys.Count - 1];
        return _time >= wheelAnimKey.Time;
    }

    /// <summary>
    /// Layout: optional signature ints and a version int, then StartKey/EndKey from version 3, then
    /// the optimized flag and win zone. Ball keys follow as a count plus entries, with a rotation
    /// from version 4. Wheel keys follow as a count plus entries, then the final wheel speed.
    /// </summary>
    public void LoadFromFile(BinaryReader _reader)
    {
        bool flag = true;
        long position = _reader.BaseStream.Position;
        foreach (int num in TRACK_VERSION_SUPPORT_SIGNATURE)
        {
            // On any mismatch the stream rewinds to where this track began, so its bytes are read
            // as the unsigned layout.
            if (_reader.PeekChar() != num)
            {
                flag = false;
                _reader.BaseStream.Seek(position, SeekOrigin.Begin);
                break;
            }
            _reader.ReadInt32();
        }
        // -1 means no signature, so neither the trim indices nor rotations are read.
        int num2 = -1;
        if (flag)
        {
            num2 = _reader.ReadInt32();
        }
        bool flag2 = num2 >= 3;
        bool flag3 = num2 >= 4;
        if (flag2)
        {
            TrackEdit.StartKey = _reader.ReadInt32();
            TrackEdit.EndKey = _reader.ReadInt32();
        }
        Optimized = _reader.ReadBoolean();
        WinZone = _reader.ReadInt32();
        int num3 = _reader.ReadInt32();
        BallKeys = new List<BallAnimKey>();
        for (int j = 0; j < num3; j++)
        {
            float time = _reader.ReadSingle();
            Vector3 position2 = new Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            Quaternion identity = Quaternion.identity;
            if (flag3)
            {
                identity = new Quaternion(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            }
            BallKeys.Add(new BallAnimKey(time, position2, identity, (BallSoundType)_reader.ReadInt32(), _reader.ReadSingle()));
        }
        int num4 = _reader.ReadInt32();
        WheelKeys = new List<WheelAnimKey>();
        for (int k = 0; k < num4; k++)
        {
            float time2 = _reader.ReadSingle();
            float angle = _reader.ReadSingle();
            WheelKeys.Add(new WheelAnimKey(time2, angle));
        }
        LastWheelSpeed = _reader.ReadSingle();
        // With no stored trim, the whole recording is used.
        if (!flag2)
        {
            TrackEdit.StartKey = 0;
            TrackEdit.EndKey = LastKeyIndex;
        }
    }

    public void LogBallKeys()
    {
        string text = string.Empty;
        for (int i = 0; i < BallKeys.Count; i++)
        {
            BallAnimKey ballAnimKey = BallKeys[i];
            text += "i:" + i + "_T:" + ballAnimKey.Time + "V:" + ballAnimKey.Position;
        }
        Debug.Log("___ballStr:" + text);
        Debug.Log("__________AnimationDuration:" + AnimationDuration);
    }

    /// <summary>
    /// Resamples both lists at 60 keys per second from time 0 through their last key. It has to
    /// sample while Optimized is still false, so the search path is used, over the whole recording
    /// (no trim). The trim keeps its times: StartKey at 0.5 s becomes key 30.
    /// </summary>
    public void Optimize()
    {
        if (Optimized)
        {
            return;
        }
        float num = BallKeys[TrackEdit.StartKey].Time * FPS;
        float num2 = BallKeys[TrackEdit.EndKey].Time * FPS;
        TrackEdit = new TrackEdit(0, LastKeyIndex);
        if (BallKeys != null && BallKeys.Count > 0)
        {
            List<BallAnimKey> list = new List<BallAnimKey>();
            float num3 = 1f / FPS;
            for (float num4 = 0f; num4 <= BallKeys[BallKeys.Count - 1].Time; num4 += num3)
            {
                list.Add(new BallAnimKey(num4, ApproximateBallPosition(num4), ApproximateBallRotation(num4), GetBallSound(num4), ApproximateBallVolume(num4)));
            }
            BallKeys = list;
        }
        if (WheelKeys != null && WheelKeys.Count > 0)
        {
            List<WheelAnimKey> list2 = new List<WheelAnimKey>();
            float num5 = 1f / FPS;
            for (float num6 = 0f; num6 <= WheelKeys[WheelKeys.Count - 1].Time; num6 += num5)
            {
                list2.Add(new WheelAnimKey(num6, ApproximateWhellAngle(num6)));
            }
            WheelKeys = list2;
        }
        TrackEdit.StartKey = Mathf.Clamp(Mathf.RoundToInt(num), 0, LastKeyIndex);
        TrackEdit.EndKey = Mathf.Clamp(Mathf.RoundToInt(num2), 0, LastKeyIndex);
        Optimized = true;
    }

    /// <summary>
    /// Always writes the optimized version-4 layout, including the signature and trim, whatever
    /// layout was read.
    /// </summary>
    public void SaveToFile(BinaryWriter _writer)
    {
        Optimize();
        foreach (int value in TRACK_VERSION_SUPPORT_SIGNATURE)
        {
            _writer.Write(value);
        }
        _writer.Write(TRACK_DATA_VERRSTION);
        _writer.Write(TrackEdit.StartKey);
        _writer.Write(TrackEdit.EndKey);
        _writer.Write(Optimized);
        _writer.Write(WinZone);
        _writer.Write(BallKeys.Count);
        foreach (BallAnimKey ballKey in BallKeys)
        {
            _writer.Write(ballKey.Time);
            _writer.Write(ballKey.Position.x);
            _writer.Write(ballKey.Position.y);
            _writer.Write(ballKey.Position.z);
            _writer.Write(ballKey.Rotation.x);
            _writer.Write(ballKey.Rotation.y);
            _writer.Write(ballKey.Rotation.z);
            _writer.Write(ballKey.Rotation.w);
            _writer.Write((int)ballKey.Sound);
            _writer.Write(ballKey.Volume);
        }
        _writer.Write(WheelKeys.Count);
        foreach (WheelAnimKey wheelKey in WheelKeys)
        {
            _writer.Write(wheelKey.Time);
            _writer.Write(wheelKey.Angle);
        }
        _writer.Write(LastWheelSpeed);
    }
}
