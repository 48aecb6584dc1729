/*
 * Stores one recorded ball-and-wheel animation as two keyframe lists: ball poses with sound and
 * volume, and wheel angles. It answers time queries against them. Query times are relative to the
 * trim start: each query adds the StartKey key's time through FixBallTime or FixWheelTime. It then
 * either scans for the pair of keys around that time or, once Optimized, indexes directly at time
 * times 60. LoadFromFile reads a binary record whose layout depends on an optional signature and
 * version. SaveToFile first calls Optimize, which resamples both lists through the scanning path,
 * then writes the newest layout.
 */
using System.Collections.Generic;
using System.IO;
using SLua;
using UnityEngine;



/// <summary>
/// Trim window of a Track as key indices into both key lists; StartKey marks time zero for queries
/// and EndKey the end of the ball animation.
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
    /// One ball sample at an absolute recording time in seconds. In a raw list, Sound and Volume
    /// apply to the interval leading up to this key; after Optimize, each key holds the value
    /// sampled at its own time.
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
    /// Wheel angle in degrees at an absolute recording time; consecutive angles may drop where the
    /// wheel wraps, which ApproximateWhellAngle handles.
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

    /// <summary>
    /// Last frame whose volume ApproximateBallVolume returned in optimized mode. It starts at -1 so
    /// frame 0 is reported, and repeat calls within one frame get -1.
    /// </summary>
    private int m_LastVolumeFrame;

    /// <summary>
    /// Version SaveToFile writes after the signature; LoadFromFile reads trim indices from version
    /// 3 on and rotations from version 4 on.
    /// </summary>
    private int TRACK_DATA_VERRSTION;

    /// <summary>
    /// Values written at the head of saved files and checked one by one on load to tell a signed
    /// record from an unsigned one.
    /// </summary>
    private int[] TRACK_VERSION_SUPPORT_SIGNATURE;

    /// <summary>
    /// Set by TrackList to the speed of the list the track was loaded from.
    /// </summary>
    public WheelSpeed _WheelSpeed = WheelSpeed.SLOW;

    public List<BallAnimKey> BallKeys
    {
        get;
        set;
    }

    public float AnimationDuration
    {
        get
        {
            // Length of the trimmed part: the later of ball and wheel time at EndKey minus the
            // same at StartKey, floored at 0. With StartKey keys at 0.5 s and EndKey keys at 12.5
            // s this gives 12 s. Both lists are indexed with the same key indices.
            BallAnimKey endBallKey = BallKeys[TrackEdit.EndKey];
            WheelAnimKey endWheelKey = WheelKeys[TrackEdit.EndKey];
            float endTime = Mathf.Max(endBallKey.Time, endWheelKey.Time);
            BallAnimKey startBallKey = BallKeys[TrackEdit.StartKey];
            WheelAnimKey startWheelKey = WheelKeys[TrackEdit.StartKey];
            float startTime = Mathf.Max(startBallKey.Time, startWheelKey.Time);
            return Mathf.Max(0f, endTime - startTime);
        }
    }

    /// <summary>
    /// Rate Optimize resamples at; the optimized query path turns a time into a key index by
    /// multiplying by it.
    /// </summary>
    public float FPS
    {
        get
        {
            return 60f;
        }
    }

    public int LastKeyIndex
    {
        get
        {
            // Highest index of the longer list; LoadFromFile uses it as EndKey when a record
            // carries no trim.
            return Mathf.Max(BallKeys.Count - 1, WheelKeys.Count - 1);
        }
    }

    /// <summary>
    /// Wheel speed in radians per second after the last key, read from the file;
    /// ApproximateWhellAngle uses it to extrapolate past EndKey.
    /// </summary>
    public float LastWheelSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// True when both lists hold keys at 1/60 s steps from 0, so key i sits at time i/60; it
    /// selects the direct-index query path.
    /// </summary>
    public bool Optimized
    {
        get;
        private set;
    }

    /// <summary>
    /// Untrimmed length: the later of the two lists' last key times.
    /// </summary>
    public float OriginDuration
    {
        get
        {
            BallAnimKey lastBallKey = BallKeys[BallKeys.Count - 1];
            WheelAnimKey lastWheelKey = WheelKeys[WheelKeys.Count - 1];
            return Mathf.Max(lastBallKey.Time, lastWheelKey.Time);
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

    /// <summary>
    /// Sequence number TrackList assigns from TrackListStore._index while loading.
    /// </summary>
    public int _index
    {
        get;
        set;
    }

    /// <summary>
    /// Empty track with a 0..0 trim. The loading constructors chain here, so the signature and
    /// version fields are set before LoadFromFile runs.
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
    /// Linearly interpolates between the two keys around the absolute time. At or after the EndKey
    /// time, or when no key pair surrounds it, returns the EndKey position.
    /// </summary>
    public Vector3 ApproximateBallPosition(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                // Linear scan over consecutive pairs for the one with prev.Time <= time <
                // next.Time; cost grows with the key count.
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey prevKey = BallKeys[i - 1];
                    BallAnimKey nextKey = BallKeys[i];
                    if (nextKey.Time > _time && _time >= prevKey.Time)
                    {
                        float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                        return Vector3.Lerp(prevKey.Position, nextKey.Position, t);
                    }
                }
            }
            else
            {
                // Optimized keys sit at i/60 s, so the floor of time*60 is the lower key. For 1.51
                // s that is frame 90 (1.5 s) with key 91 (about 1.517 s), giving t of 0.6.
                int frame = Mathf.FloorToInt(_time * FPS);
                // The bound keeps frame + 1 inside the list; out-of-range frames fall through to
                // the EndKey value.
                if (frame >= 0 && frame < BallKeys.Count - 1)
                {
                    BallAnimKey prevKey = BallKeys[frame];
                    BallAnimKey nextKey = BallKeys[frame + 1];
                    float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                    return Vector3.Lerp(prevKey.Position, nextKey.Position, t);
                }
            }
        }
        return BallKeys[TrackEdit.EndKey].Position;
    }

    /// <summary>
    /// Same lookup as ApproximateBallPosition, using Quaternion.Lerp between key rotations; records
    /// older than version 4 give identity rotations.
    /// </summary>
    public Quaternion ApproximateBallRotation(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < BallKeys.Count; i++)
                {
                    BallAnimKey prevKey = BallKeys[i - 1];
                    BallAnimKey nextKey = BallKeys[i];
                    if (nextKey.Time > _time && _time >= prevKey.Time)
                    {
                        float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                        return Quaternion.Lerp(prevKey.Rotation, nextKey.Rotation, t);
                    }
                }
            }
            else
            {
                int frame = Mathf.FloorToInt(_time * FPS);
                if (frame >= 0 && frame < BallKeys.Count - 1)
                {
                    BallAnimKey prevKey = BallKeys[frame];
                    BallAnimKey nextKey = BallKeys[frame + 1];
                    float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                    return Quaternion.Lerp(prevKey.Rotation, nextKey.Rotation, t);
                }
            }
        }
        return BallKeys[TrackEdit.EndKey].Rotation;
    }

    /// <summary>
    /// The slope of the surrounding key pair, (next - prev) / span, constant within the pair: a 0.1
    /// unit move over 1/60 s is 6 units per second. Past EndKey the ball counts as still.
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
                    BallAnimKey prevKey = BallKeys[i - 1];
                    BallAnimKey nextKey = BallKeys[i];
                    if (nextKey.Time > _time && _time >= prevKey.Time)
                    {
                        float span = nextKey.Time - prevKey.Time;
                        // Keys with equal times would divide by zero, so a zero-length span
                        // returns zero.
                        if (Mathf.Approximately(span, 0f))
                        {
                            return Vector3.zero;
                        }
                        return (nextKey.Position - prevKey.Position) * (1f / span);
                    }
                }
            }
            else
            {
                int frame = Mathf.FloorToInt(_time * FPS);
                if (frame >= 0 && frame < BallKeys.Count - 1)
                {
                    BallAnimKey prevKey = BallKeys[frame];
                    BallAnimKey nextKey = BallKeys[frame + 1];
                    float span = nextKey.Time - prevKey.Time;
                    if (Mathf.Approximately(span, 0f))
                    {
                        return Vector3.zero;
                    }
                    return (nextKey.Position - prevKey.Position) * (1f / span);
                }
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Raw tracks return the next key's volume for the surrounding pair, and 0 past EndKey or with
    /// no match. Optimized tracks return a frame's volume only on the first call for that frame and
    /// -1 otherwise. That result depends on m_LastVolumeFrame, and so on call order.
    /// </summary>
    public float ApproximateBallVolume(float _time)
    {
        _time = FixBallTime(_time);
        if (_time < BallKeys[TrackEdit.EndKey].Time)
        {
            if (Optimized)
            {
                int frame = Mathf.FloorToInt(_time * FPS);
                if (frame >= 0 && frame < BallKeys.Count - 1 && frame != m_LastVolumeFrame)
                {
                    BallAnimKey frameKey = BallKeys[frame];
                    m_LastVolumeFrame = frame;
                    return frameKey.Volume;
                }
                return -1f;
            }
            // Optimize samples this method before Optimized is set, so resampled volumes come from
            // this path rather than the -1 signal.
            for (int i = 1; i < BallKeys.Count; i++)
            {
                BallAnimKey prevKey = BallKeys[i - 1];
                BallAnimKey nextKey = BallKeys[i];
                if (nextKey.Time > _time && _time >= prevKey.Time)
                {
                    return nextKey.Volume;
                }
            }
        }
        return 0f;
    }

    /// <summary>
    /// A smaller next angle is taken as a wrap past 360, so 350 to 10 lerps from 350 to 370. Past
    /// EndKey the angle is extrapolated at LastWheelSpeed in radians per second; Mathf.Rad2Deg converts
    /// to degrees. For example, 2 rad/s for 0.5 s adds about 57.3 degrees.
    /// </summary>
    public float ApproximateWhellAngle(float _time)
    {
        // Offsets by the wheel key at StartKey, whose time can differ from the ball key's.
        _time = FixWheelTime(_time);
        if (_time < WheelKeys[TrackEdit.EndKey].Time)
        {
            if (!Optimized)
            {
                for (int i = 1; i < WheelKeys.Count; i++)
                {
                    WheelAnimKey prevKey = WheelKeys[i - 1];
                    WheelAnimKey nextKey = WheelKeys[i];
                    if (_time >= prevKey.Time && nextKey.Time > _time)
                    {
                        float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                        if (nextKey.Angle >= prevKey.Angle)
                        {
                            return Mathf.Lerp(prevKey.Angle, nextKey.Angle, t);
                        }
                        return Mathf.Lerp(prevKey.Angle, nextKey.Angle + 360f, t);
                    }
                }
            }
            else
            {
                // Direct index as in the ball queries; resampled angles can still drop between
                // frames, so the same wrap check runs.
                int frame = Mathf.FloorToInt(_time * FPS);
                if (frame >= 0 && frame < WheelKeys.Count - 1)
                {
                    WheelAnimKey prevKey = WheelKeys[frame];
                    WheelAnimKey nextKey = WheelKeys[frame + 1];
                    float t = (_time - prevKey.Time) / (nextKey.Time - prevKey.Time);
                    if (nextKey.Angle >= prevKey.Angle)
                    {
                        return Mathf.Lerp(prevKey.Angle, nextKey.Angle, t);
                    }
                    return Mathf.Lerp(prevKey.Angle, nextKey.Angle + 360f, t);
                }
            }
        }
        // Also reached when no key pair surrounds the time, so a gap in the keys yields an
        // extrapolated angle.
        WheelAnimKey endKey = WheelKeys[TrackEdit.EndKey];
        return endKey.Angle + Mathf.Rad2Deg * LastWheelSpeed * (_time - endKey.Time);
    }

    /// <summary>
    /// Adds the StartKey ball time so callers pass time since the trim start: with that key at 0.5
    /// s, a query of 1.0 s looks up 1.5 s.
    /// </summary>
    private float FixBallTime(float _Time)
    {
        BallAnimKey startKey = BallKeys[TrackEdit.StartKey];
        return _Time + startKey.Time;
    }

    /// <summary>
    /// Wheel counterpart of FixBallTime, offsetting by the wheel key at StartKey.
    /// </summary>
    private float FixWheelTime(float _Time)
    {
        WheelAnimKey startKey = WheelKeys[TrackEdit.StartKey];
        return _Time + startKey.Time;
    }

    /// <summary>
    /// Raw tracks return the sound on the key that ends the surrounding interval. Optimized tracks
    /// return the lower frame's key, which Optimize filled by calling this method at that frame's
    /// time. Past EndKey or with no match, returns NONE.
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
                    BallAnimKey prevKey = BallKeys[i - 1];
                    BallAnimKey nextKey = BallKeys[i];
                    if (nextKey.Time > _time && _time >= prevKey.Time)
                    {
                        return nextKey.Sound;
                    }
                }
            }
            else
            {
                int frame = Mathf.FloorToInt(_time * FPS);
                if (frame >= 0 && frame < BallKeys.Count - 1)
                {
                    return BallKeys[frame].Sound;
                }
            }
        }
        return BallSoundType.NONE;
    }

    /// <summary>
    /// Complete once the trimmed time reaches the EndKey ball time.
    /// </summary>
    public bool IsCompleteBallAnim(float _time)
    {
        _time = FixBallTime(_time);
        BallAnimKey endKey = BallKeys[TrackEdit.EndKey];
        return _time >= endKey.Time;
    }

    /// <summary>
    /// Compares against the last wheel key rather than EndKey, so the wheel can still count as
    /// running after the ball has finished.
    /// </summary>
    public bool IsCompleteWheelAnim(float _time)
    {
        _time = FixWheelTime(_time);
        WheelAnimKey lastKey = WheelKeys[WheelKeys.Count - 1];
        return _time >= lastKey.Time;
    }

    /// <summary>
    /// Reads one track record from the reader's current position and leaves the reader just past
    /// it, so records can sit back to back. The signature and version are optional; trim indices
    /// come from version 3 and rotations from version 4. Then follow the Optimized flag, WinZone,
    /// counted ball keys, counted wheel keys and LastWheelSpeed.
    /// </summary>
    public void LoadFromFile(BinaryReader _reader)
    {
        bool signed = true;
        long start = _reader.BaseStream.Position;
        // Each signature value is peeked before it is consumed. On the first mismatch the stream
        // is rewound to where the record began, and the record is read as unsigned with version
        // -1, so neither trim nor rotation fields are expected.
        foreach (int signatureValue in TRACK_VERSION_SUPPORT_SIGNATURE)
        {
            if (_reader.PeekChar() != signatureValue)
            {
                signed = false;
                _reader.BaseStream.Seek(start, SeekOrigin.Begin);
                break;
            }
            _reader.ReadInt32();
        }
        int version = -1;
        if (signed)
        {
            version = _reader.ReadInt32();
        }
        bool hasTrim = version >= 3;
        bool hasRotation = version >= 4;
        if (hasTrim)
        {
            TrackEdit.StartKey = _reader.ReadInt32();
            TrackEdit.EndKey = _reader.ReadInt32();
        }
        Optimized = _reader.ReadBoolean();
        WinZone = _reader.ReadInt32();
        int ballKeyCount = _reader.ReadInt32();
        BallKeys = new List<BallAnimKey>();
        for (int j = 0; j < ballKeyCount; j++)
        {
            float time = _reader.ReadSingle();
            Vector3 position = new Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            // Without stored rotations each key gets the identity rotation.
            Quaternion rotation = Quaternion.identity;
            if (hasRotation)
            {
                rotation = new Quaternion(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            }
            // Arguments are evaluated left to right, matching the file order: the sound int is
            // read before the volume float.
            BallKeys.Add(new BallAnimKey(time, position, rotation, (BallSoundType)_reader.ReadInt32(), _reader.ReadSingle()));
        }
        int wheelKeyCount = _reader.ReadInt32();
        WheelKeys = new List<WheelAnimKey>();
        for (int k = 0; k < wheelKeyCount; k++)
        {
            float time = _reader.ReadSingle();
            float angle = _reader.ReadSingle();
            WheelKeys.Add(new WheelAnimKey(time, angle));
        }
        LastWheelSpeed = _reader.ReadSingle();
        // Records without trim use the whole recording. This runs after both lists are read
        // because LastKeyIndex depends on their counts.
        if (!hasTrim)
        {
            TrackEdit.StartKey = 0;
            TrackEdit.EndKey = LastKeyIndex;
        }
    }

    /// <summary>
    /// Debug dump of every ball key's time and position, followed by the trimmed duration.
    /// </summary>
    public void LogBallKeys()
    {
        string ballStr = string.Empty;
        for (int i = 0; i < BallKeys.Count; i++)
        {
            BallAnimKey ballKey = BallKeys[i];
            ballStr += "i:" + i + "_T:" + ballKey.Time + "V:" + ballKey.Position;
        }
        Debug.Log("___ballStr:" + ballStr);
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
        // Trim bounds are kept as frame numbers before the trim is widened; an EndKey time of 12.3
        // s becomes frame 738.
        float startFrame = BallKeys[TrackEdit.StartKey].Time * FPS;
        float endFrame = BallKeys[TrackEdit.EndKey].Time * FPS;
        // Widening to 0..LastKeyIndex makes the Fix methods add key 0's time and lets queries run
        // to the last key instead of the old EndKey.
        TrackEdit = new TrackEdit(0, LastKeyIndex);
        if (BallKeys != null && BallKeys.Count > 0)
        {
            List<BallAnimKey> ballKeys = new List<BallAnimKey>();
            float frameTime = 1f / FPS;
            // New keys collect in a separate list while the queries still read the old one. A 10 s
            // track yields about 601 keys, and the float step can shift the final count by one.
            for (float time = 0f; time <= BallKeys[BallKeys.Count - 1].Time; time += frameTime)
            {
                ballKeys.Add(new BallAnimKey(time, ApproximateBallPosition(time), ApproximateBallRotation(time), GetBallSound(time), ApproximateBallVolume(time)));
            }
            BallKeys = ballKeys;
        }
        if (WheelKeys != null && WheelKeys.Count > 0)
        {
            List<WheelAnimKey> wheelKeys = new List<WheelAnimKey>();
            float frameTime = 1f / FPS;
            for (float time = 0f; time <= WheelKeys[WheelKeys.Count - 1].Time; time += frameTime)
            {
                // Wheel sampling still reads the old wheel list, with the trim set above.
                wheelKeys.Add(new WheelAnimKey(time, ApproximateWhellAngle(time)));
            }
            WheelKeys = wheelKeys;
        }
        // Frame numbers round to the nearest key and are clamped into the new lists.
        TrackEdit.StartKey = Mathf.Clamp(Mathf.RoundToInt(startFrame), 0, LastKeyIndex);
        TrackEdit.EndKey = Mathf.Clamp(Mathf.RoundToInt(endFrame), 0, LastKeyIndex);
        // Set last, so each sample above took the scanning path.
        Optimized = true;
    }

    /// <summary>
    /// Writes the version 4 layout LoadFromFile reads, with a rotation on each ball key. Calling
    /// Optimize first means saved tracks are resampled and flagged Optimized; it also replaces this
    /// instance's lists and trim.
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
