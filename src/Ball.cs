/*
 * Positions a roulette ball from a time value and drives its sounds. Ball's InnerSample puts the
 * ball on a rotating frame. Before the drop time the ball circles the wheel while slowing linearly
 * from a start speed to 438 degrees per second; after the drop it follows the recorded Track's
 * position and rotation. Play sets the timing fields and Sample advances the ball while it plays.
 * Stop frees the ball, and FixedUpdate then keeps sampling from totalTime. RouMusicManager is
 * reached through the static instance set in its Start; it holds clip arrays filled from Lua
 * tables and turns each post-drop sample into a sound state through CheckAudioState and
 * SetAudioState.
 */
using UnityEngine;
using System;
using System.Collections;

public class Ball : MonoBehaviour
{
    private float m_BallWorldAngularVelocity;

    public bool m_Free;

    private bool m_ActualAudioSwitch;

    private BallSoundType m_AudtioState;

    private float m_LastAudioTime;

    private const float INNER_STRIKE_VOLUME_REDUCE_FACTOR = 0.9f;

    public const float LONG_LAUNCH_BALL_TIME = 4f;

    private float m_LaunchBallTime = -1f;

    private float m_LowPassMinLimit = 13000f;

    private float m_PitchModuleFactor = 0.1f;

    private const float m_SoundLatency = -0.1f;

    private float m_OriginPlasticLoopVolume;

    private const float RELATIVE_PLASTIC_W_MIN_FACTOR = 90f;

    private bool m_Play;

    public const float SHORT_LAUNCH_BALL_TIME = 2f;

    private float m_CurrTime;

    private float m_DropTime;

    private TrackListStore.TrackDesc m_Track;

    private float m_LoopTime;

    private GameObject m_Model;

    private Vector3 m_PrevModelPos = Vector3.zero;

    private Transform m_PrevModelParent;

    /// <summary>
    /// Angular speed in degrees per second at the start of the slowdown. Play sets it and OnReset
    /// zeroes it.
    /// </summary>
    private float m_SpeedUpStartValue;

    /// <summary>
    /// Start speed reached when the speed-up time is 4 seconds or more. Play interpolates between
    /// DefaultSpeed and this value by speed-up time / 4.
    /// </summary>
    private float m_SpeedUpStartValueForLongTiming = 3000f;

    /// <summary>
    /// Length in seconds of the slowdown from m_SpeedUpStartValue to DefaultSpeed. Play overwrites
    /// it and OnReset restores 3.
    /// </summary>
    private float m_SpeedUpTime = 3F;

    private Vector3 m_PrevBallWorldPosition;

    private float m_SpinBallVolume = 1f;

    private UnityEngine.Vector3 m_TrackBallVelocity;

    private float m_StartVolume = 0.95f;

    private float m_VolumeModulationFactor = 0.305f;

    public LineRenderer line;

    private int _index;

    private int aNum;

    private BallSoundType AudioState
    {
        get
        {
            return m_AudtioState;
        }
        set
        {
        }
    }

    /// <summary>
    /// Degrees covered during the slowdown, v0*T + a*T²/2, which equals T*(v0+438)/2. Example with
    /// T=3 and v0=2359.5: 7078.5 - 640.5*4.5 = 4196.25 degrees. It is 0 when T is about 0, which
    /// avoids the division in SpeedDownAcceleration.
    /// </summary>
    private float AcceleratedBallPath
    {
        get
        {
            return !Mathf.Approximately(0f, m_SpeedUpTime) ? m_SpeedUpTime * m_SpeedUpStartValue + SpeedDownAcceleration * m_SpeedUpTime * m_SpeedUpTime / 2f : 0f;
        }
    }

    public Transform Axis
    {
        get
        {
            return null;
        }
    }

    public float CurrentSpeed
    {
        get;
        set;
    }

    public TrackListStore.TrackDesc CurrentTrack
    {
        get
        {
            return RouletteTools.CurrentTrackDesc;
        }
    }

    public float DefaultSpeed
    {
        get
        {
            return 438f;
        }
    }

    public float DropTime
    {
        get
        {
            return m_DropTime;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return m_Play;
        }
    }

    public Camera ListenerCamera
    {
        get;
        set;
    }

    /// <summary>
    /// The same path measured against the wheel: adds the wheel's start speed, converted from
    /// radians to degrees per second, times the slowdown length.
    /// </summary>
    private float RelativeAcceleratedPath
    {
        get
        {
            float f = RouletteTools.CurrentTrackDesc.WheelStartSpeed * Mathf.Rad2Deg * m_SpeedUpTime;
            return AcceleratedBallPath + f;
        }
    }

    /// <summary>
    /// Constant deceleration that takes the speed from m_SpeedUpStartValue to DefaultSpeed within
    /// m_SpeedUpTime, e.g. (438 - 2359.5) / 3 = -640.5.
    /// </summary>
    private float SpeedDownAcceleration
    {
        get
        {
            return !Mathf.Approximately(0f, m_SpeedUpTime) ? (DefaultSpeed - m_SpeedUpStartValue) / m_SpeedUpTime : 0f;
        }
    }

    public bool TrackReverse
    {
        get
        {
            return RouletteTools._TrackReverse;
        }
    }

    public float WheelAngularVelocity
    {
        get
        {
            return 0f;
        }
    }

    private void Awake()
    {
        this.line = null;
        if (this.line)
        {
            this.line = base.transform.GetComponent<LineRenderer>();
        }
    }

    public void CheckAudioState(Vector3 _StartBallPos, Vector3 _CurPos, float _DelataTime, Track _Track)
    {
    }

    /// <summary>
    /// Angle of the vector's xz projection measured from +x toward +z, in [0, 360). Acos gives
    /// 0..180, and a negative asin picks the lower half-plane: (0,0,-1) gives acos 90 and asin -90,
    /// so 360 - 90 = 270.
    /// </summary>
    private float GetAngle(Vector3 _V)
    {
        Vector2 v = new Vector2(_V.x, _V.z);
        v.Normalize();
        float asinAngle = Mathf.Rad2Deg * Mathf.Asin(v.y);
        float angle = Mathf.Rad2Deg * Mathf.Acos(v.x);
        if (asinAngle < 0f)
        {
            angle = 360f - angle;
        }
        return Mathf.Repeat(angle, 360f);
    }

    /// <summary>
    /// Difference of the two planar angles wrapped to [0, 360); A at 10 and B at 350 give
    /// Repeat(-340, 360) = 20.
    /// </summary>
    private float GetAngle(Vector3 _A, Vector3 _B)
    {
        float angleA = this.GetAngle(_A);
        float angleB = this.GetAngle(_B);
        return Mathf.Repeat(angleA - angleB, 360f);
    }

    /// <summary>
    /// Measures a vector with y cleared. Because the vector is Vector3.zero the result is 0, and
    /// with GetDistanceToCenter also 0 the min and max ball distances come out as -1.75 and 1.75.
    /// </summary>
    private float GetDistance()
    {
        Vector3 zero = Vector3.zero;
        zero.y = 0f;
        return zero.magnitude;
    }

    private float GetDistanceToCenter()
    {
        Vector3 zero = Vector3.zero;
        zero.y = 0f;
        return zero.magnitude;
    }

    private float GetMaxBallDistance()
    {
        return this.GetDistanceToCenter() + 1.75f;
    }

    private float GetMinBalLDistance()
    {
        return this.GetDistanceToCenter() - 1.75f;
    }

    /// <summary>
    /// Rebuilds the transform from scratch on each call: reset to the origin, rotate about y by the
    /// spin angle, then translate along the rotated axes. The result therefore depends only on
    /// _Time and the timing fields, not on the previous frame. A negative trackTime means the ball
    /// is still circling.
    /// </summary>
    private void InnerSample(float _Time)
    {
        float trackTime = _Time - this.m_DropTime;
        if (this.m_Track != null)
        {
            if (trackTime >= 0f)
            {
                if (aNum == 0)
                {
                    aNum = 1;
                }
                m_TrackBallVelocity = m_Track.Track.ApproximateBallVelocity(trackTime);
                Vector3 modelBallPos = m_Track.Track.ApproximateBallPosition(trackTime);
                base.transform.position = Vector3.zero;
                base.transform.rotation = Quaternion.identity;
                // Freezes the frame at the angle the circling ball had reached at the drop, with
                // spinTime as the circling time since m_LoopTime. Example with drop 20, loop 0 and
                // T=3: steady time 17, angle -(17*438 + 4196.25) = -11642.25 degrees.
                float spinTime = this.m_DropTime - this.m_LoopTime;
                float steadyTime = Mathf.Max(0f, spinTime - this.m_SpeedUpTime);
                float baseAngle = -(steadyTime * this.DefaultSpeed + this.AcceleratedBallPath);

                base.transform.Rotate(0f, baseAngle, 0f);

                // Past the end of the recorded animation, the frame keeps turning at the track's
                // last wheel speed (radians per second, converted to degrees) for the time beyond
                // the keyed span EndKey.Time - StartKey.Time. A speed of 1 with a 10-second span
                // at trackTime 12 adds about 114.6 degrees.
                if (this.m_Track.Track.IsCompleteBallAnim(trackTime))
                {
                    if (aNum == 1)
                    {
                        aNum = 2;
                    }

                    Track.WheelAnimKey endKey = this.m_Track.Track.WheelKeys[this.m_Track.Track.TrackEdit.EndKey];
                    Track.WheelAnimKey startKey = this.m_Track.Track.WheelKeys[this.m_Track.Track.TrackEdit.StartKey];
                    base.transform.Rotate(0f, Mathf.Rad2Deg * this.m_Track.Track.LastWheelSpeed * (trackTime - endKey.Time + startKey.Time), 0f);
                }

                fpsNum++;
                // Translate works in local space by default, so the track position lands in the
                // rotated frame. The track's ball rotation is then composed onto the frame's
                // rotation.
                base.transform.Translate(modelBallPos);

                base.transform.rotation *= this.m_Track.Track.ApproximateBallRotation(trackTime);

                // Sound follows the track only in this phase; the manager reads the volume and
                // sound type at trackTime.
                RouMusicManager.instance.CheckAudioState(m_Track.StartBallPoint, modelBallPos, trackTime, m_Track.Track);
            }
            else
            {
                // Before the drop the ball circles at StartBallPoint, with time measured from
                // m_LoopTime. CurrentSpeed stays at DefaultSpeed unless the sample falls inside
                // the slowdown window.
                this.CurrentSpeed = this.DefaultSpeed;
                base.transform.position = Vector3.zero;
                base.transform.rotation = Quaternion.identity;
                float elapsed = _Time - this.m_LoopTime;
                float steadyTime = Mathf.Max(0f, elapsed - this.m_SpeedUpTime);
                float spinAngle = 0f;
                // Inside the slowdown window, the path follows the kinematic formula and
                // CurrentSpeed falls linearly. At elapsed == m_SpeedUpTime both branches give
                // AcceleratedBallPath, so there is no jump.
                if (elapsed < this.m_SpeedUpTime)
                {
                    spinAngle = this.m_SpeedUpStartValue * elapsed + this.SpeedDownAcceleration * elapsed * elapsed / 2f;
                    this.CurrentSpeed = this.m_SpeedUpStartValue + elapsed * this.SpeedDownAcceleration;
                }
                else
                {
                    spinAngle = this.AcceleratedBallPath;
                }
                base.transform.Rotate(0f, -(steadyTime * this.DefaultSpeed + spinAngle), 0f);
                base.transform.Translate(this.m_Track.StartBallPoint);
                // Requests the wooden loop on every pre-drop sample. The manager turns the first
                // such request into LAUNCH and ignores repeats while the launch clip plays.
                RouMusicManager.instance.SetAudioState(BallSoundType.LOOP_WOOD);
            }
        }
        else
        {
            // Without a track the ball circles at a fixed offset (2.1, 7.2, 0) in the rotated
            // frame, with the spin measured from m_DropTime and the full steady-plus-slowdown
            // path.
            base.transform.position = Vector3.zero;
            base.transform.rotation = Quaternion.identity;
            this.CurrentSpeed = this.DefaultSpeed;
            float spinAngle = 0f;
            if (trackTime < this.m_SpeedUpTime)
            {
                spinAngle = this.m_SpeedUpStartValue * trackTime + this.SpeedDownAcceleration * trackTime * trackTime / 2f;
                this.CurrentSpeed = this.m_SpeedUpStartValue + trackTime * this.SpeedDownAcceleration;
            }
            else
            {
                spinAngle = (trackTime - this.m_SpeedUpTime) * this.DefaultSpeed + this.AcceleratedBallPath;
            }
            Vector3 eulers = new Vector3(0f, -spinAngle, 0f);
            base.transform.Rotate(eulers);
            Vector3 translation = new Vector3(2.1f, 7.2f, 0f);
            base.transform.Translate(translation);
            RouMusicManager.instance.SetAudioState(BallSoundType.LOOP_WOOD);
        }
        // Negates only the world z of the position after all steps; the rotation is left as built.
        if (RouletteTools._TrackReverse)
        {
            Vector3 position = base.transform.position;
            position.z = -position.z;
            base.transform.position = position;
        }

    }
    /// <summary>
    /// Keeps the current slowdown length, which is 3 after OnReset.
    /// </summary>
    public void Play(float _BeginTime,TrackListStore.TrackDesc _Track,float _Angle,float _totalTime)
    {
        this.Play(_BeginTime, _Track, _Angle, this.m_SpeedUpTime, _totalTime);
    }

    public void Play(float _BeginTime, TrackListStore.TrackDesc _Track, float _Angle, float _SpeedUpTime,float _totalTime)
    {
        // Start speed grows with the slowdown length and is full at 4 seconds: T=2 gives 438 +
        // 2562*0.5 = 1719 degrees per second, and T≥4 gives 3000. It is set before the branch so
        // that RelativeAcceleratedPath uses the new values.
        this.m_SpeedUpStartValue = DefaultSpeed + (m_SpeedUpStartValueForLongTiming - DefaultSpeed)*Mathf.Clamp01(_SpeedUpTime / 4f);
        this.m_SpeedUpTime = _SpeedUpTime;
        // When the ball was already circling without a track, the timing is shifted rather than
        // restarted. With a new track, the drop is placed where the ball, moving at ball plus
        // wheel speed, next reaches _Angle, plus any slowdown still left. Without a track, the
        // elapsed circling time is kept.
        if (this.m_Track == null && this.m_Play)
        {
            float elapsed = this.m_CurrTime - this.m_DropTime;
            if (_Track != null)
            {
                float relativeSpeed = RouletteTools.CurrentTrackDesc.WheelStartSpeed * Mathf.Rad2Deg + this.DefaultSpeed;
                float steadyTime = Mathf.Max(0f, elapsed - this.m_SpeedUpTime);
                float slowdownLeft = Mathf.Max(0f, this.m_SpeedUpTime - elapsed);
                // Subtracts the angle already covered, wrapped to one turn, from _Angle plus a
                // full turn, so angleLeft lies in (_Angle, _Angle + 360].
                float angleLeft = _Angle + 360f - Mathf.Repeat(steadyTime * relativeSpeed + this.RelativeAcceleratedPath, 360f);
                this.m_DropTime = _BeginTime + angleLeft / relativeSpeed + slowdownLeft;
                this.m_LoopTime = _BeginTime - elapsed;
            }
            else
            {
                this.m_DropTime = _BeginTime - elapsed;
            }
        }
        else
        {
            this.m_DropTime = _BeginTime;
        }
        // InnerSample then uses a drop time of 20, so trackTime equals _Time - 20. For example, a
        // totalTime of 17 reaches the drop 3 seconds later.
        this.m_DropTime = 20f;
        // Sets the clock that FixedUpdate advances once the ball is freed.
        totalTime = _totalTime;
        this.m_Free = false;
		this.m_Play = true;
		// Setting m_Play and m_Track only now lets the branch above see the state of the previous
		// run.
		this.m_Track = _Track;
		this.m_CurrTime = _BeginTime;
        base.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Returns the ball to its pre-Play state: not playing, no track, a 3-second slowdown, clocks
    /// at zero and totalTime back at 17.
    /// </summary>
    public void OnReset()
    {
        this.m_Free = false;
        base.transform.position = new UnityEngine.Vector3(0f, 0f, 0.05703956f);
        base.transform.rotation = Quaternion.Euler(Vector3.zero);
        this.m_SpeedUpStartValue = 0f;
        this.m_SpeedUpTime = 3f;
        this.m_DropTime = 0f;
        this.m_LoopTime = 0f;
        this.m_Track = null;
        this.m_CurrTime = 0f;
        fpsNum = 0;
        this.totalTime = 17;
        this.m_Play = false;
    }

    public void TestRotation()
    {
        this.Sample(4f);
        this.Stop(3f);
    }
    int fpsNum = 0;
    /// <summary>
    /// Drives the ball only while it is not freed. Play and OnReset clear m_Free, and Stop sets it.
    /// </summary>
    public void Sample(float _Time)
    {
        if (!this.m_Free)
        {
            this.m_CurrTime = _Time;
            this.InnerSample(_Time);
        }

    }

    public void SetAudioState(BallSoundType _State)
    {
        this.m_ActualAudioSwitch = false;
    }

    /// <summary>
    /// m_ActualAudioSwitch works as a pending flag. SetAudioState clears it, so a call made during
    /// the wait cancels the delayed switch.
    /// </summary>
    private IEnumerator SetAudioStateWithDelay(float _Delay, BallSoundType _State, Action _Finished)
    {
        this.m_ActualAudioSwitch = true;
        yield return new WaitForSeconds(_Delay);
        if (this.m_ActualAudioSwitch)
        {
            this.SetAudioState(_State);
        }
        if (_Finished != null)
        {
            yield return new WaitForSeconds(base.GetComponent<AudioSource>().clip.length);
            if (this.m_ActualAudioSwitch)
            {
                _Finished();
            }
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any index it returns is valid for
    /// a non-empty array. An empty array gives index 0 and the lookup throws.
    /// </summary>
    private void SetRandomClip(AudioClip[] _Clips)
    {
        int index = UnityEngine.Random.Range(0, _Clips.Length);
        base.GetComponent<AudioSource>().clip = _Clips[index];
    }


    /// <summary>
    /// Takes one last sample at _EndTime when a track is set, then hands the ball to FixedUpdate by
    /// setting m_Free; Sample is ignored from then on.
    /// </summary>
    public void Stop(float _EndTime)
    {
        this.m_Play = false;
        this.m_Free = true;
        this.m_CurrTime = Time.time - _EndTime;
        if (this.m_Track != null)
        {
            this.InnerSample(_EndTime);
        }
        this.SetAudioState(BallSoundType.NONE);
        this.m_LaunchBallTime = -1f;
    }
    private bool isFirst = true;

    private float totalTime = 17;
/// <summary>
/// Once freed, the ball keeps moving on its own clock: totalTime grows by the frame step (the fixed
/// step inside FixedUpdate) and InnerSample runs with it.
/// </summary>
void FixedUpdate() {
        if (this.m_Free)
        {
            if (isFirst)
            {
                isFirst = false;
            }
            float deltaTime = Time.deltaTime;
            totalTime += deltaTime;

            InnerSample(totalTime);
        }
    }

    /// <summary>
    /// Each call lowers m_SpinBallVolume by factor * closeness, with closeness 1 at the minimum
    /// distance and 0 at the maximum. At distance 0 within the ±1.75 band, closeness is 0.5 and the
    /// volume drops by 0.1525. The changes add up across calls.
    /// </summary>
    private void UpdateListenerVolume()
    {
        float minBalLDistance = this.GetMinBalLDistance();
        float maxBallDistance = this.GetMaxBallDistance();
        float distance = this.GetDistance();
        float closeness = (maxBallDistance - distance) / (maxBallDistance - minBalLDistance);
        closeness = Mathf.Clamp01(closeness);
        this.m_SpinBallVolume -= this.m_VolumeModulationFactor;
        this.m_SpinBallVolume += this.m_VolumeModulationFactor * (1f - closeness);
    }

    private void UpdateLowPass()
    {
        float minBalLDistance = this.GetMinBalLDistance();
        float maxBallDistance = this.GetMaxBallDistance();
        float distance = this.GetDistance();
        Mathf.Clamp01((distance - maxBallDistance) / (maxBallDistance - minBalLDistance));
    }

    private void UpdatePitch()
    {
        float speedOffset = (CurrentSpeed - DefaultSpeed) / DefaultSpeed;
    }

    /// <summary>
    /// Volume rises with how much of the slowdown is left: the ratio is 1 at the start speed and 0
    /// at DefaultSpeed, giving 0.95 + ratio*0.05. A ratio of 0.5 gives 0.975. A ratio of 1 or more,
    /// including equal start and default speeds, gives 0.95.
    /// </summary>
    private void UpdateSpeedUpBallVolume()
    {
        float speedRatio = !Mathf.Approximately(this.m_SpeedUpStartValue, this.DefaultSpeed) ? (this.CurrentSpeed - this.DefaultSpeed) / (this.m_SpeedUpStartValue - this.DefaultSpeed) : 1f;
        this.m_SpinBallVolume = this.m_StartVolume + speedRatio * (1f - this.m_StartVolume);
        if (speedRatio >= 1f)
        {
            this.m_SpinBallVolume = this.m_StartVolume;
        }
    }

    /// <summary>
    /// Estimates the angular speed about y from two frames. Velocity comes from a finite
    /// difference, then |v||r|sin(angle) / |r|² gives the size of r×v over r², converted to
    /// degrees. This needs a nonzero deltaTime and a position off the y axis.
    /// </summary>
    private void UpdateW()
    {
        Vector3 position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
        this.m_TrackBallVelocity = (base.transform.position - this.m_PrevBallWorldPosition) / Time.deltaTime;
        this.m_PrevBallWorldPosition = base.transform.position;
        Vector3 from = new Vector3(this.m_TrackBallVelocity.x, 0f, this.m_TrackBallVelocity.z);
        float sin = Mathf.Sin(Mathf.Deg2Rad * this.GetAngle(position, from));
        Vector3 cross = new Vector3(0f, from.magnitude * position.magnitude * sin, 0f);
        Vector3 angularVelocity = (cross / position.magnitude / position.magnitude);
        float sign = Mathf.Sign(angularVelocity.y);
        this.m_BallWorldAngularVelocity = sign * angularVelocity.magnitude * Mathf.Rad2Deg;
    }

    public void ValidateView()
    {
    }
}

/// <summary>
/// Uses one AudioSource for the launch, dot and loop sounds, and fires strikes as one-shot clips
/// through PlayClipAtPoint. All volumes are scaled by soundVol.
/// </summary>
public class RouMusicManager : MonoBehaviour
{

    public AudioClip[] m_BallLaunch;

    public AudioClip[] m_BallLoopPlastic;

    public AudioClip[] m_BallLoopWood;

    public AudioClip[] m_BallStrike1;

    public AudioClip[] m_BallStrike2;

    public AudioClip[] m_BallStrike3;

    public AudioClip[] m_BallStrikeDot;

    private float m_BallWorldAngularVelocity;

    public static float WheelStartSpeed = 1.7f;

    private BallSoundType m_AudtioState;

    private float m_LastAudioTime;

    private bool m_ActualAudioSwitch;

    private float m_OriginPlasticLoopVolume;


    public static RouMusicManager instance;
    private void Start()
    {
        // Ball reaches the manager through this static, so Start must run before Ball calls
        // CheckAudioState or SetAudioState.
        instance = this;
        // Scales the global sound volume to 45%. CheckAudioState caps sample volumes at this
        // value, and the AudioState setter multiplies by it again.
        soundVol = SoundsManager._soundvol * 0.45f;
        delayStart();
    }
   private AudioSource cAudio;
    private void delayStart()
    {
        cAudio = base.transform.GetComponent<AudioSource>();
    }
    private void Update()
    {

    }
    private float m_LaunchBallTime = -1f;
    private float soundVol = 1f;
    /// <summary>
    /// Fills one clip array from a Lua table: type 1 is launch, 2 the plastic loop, 3 the wood
    /// loop, 4–6 strikes 1–3, and 7 the dot. The array is sized by length() and filled in iteration
    /// order. A type outside 1..7 allocates and stores nothing.
    /// </summary>
    public void SetBallLaunch(SLua.LuaTable data,int type)
    {
        if (data == null)
        {

            return;
        }
        if (type == 1)
        {
            this.m_BallLaunch = new AudioClip[data.length()];
        }
        else if (type == 2)
        {
            this.m_BallLoopPlastic = new AudioClip[data.length()];
        }
        else if (type == 3)
        {
            this.m_BallLoopWood = new AudioClip[data.length()];
        }
        else if (type == 4)
        {
            this.m_BallStrike1 = new AudioClip[data.length()];
        }
        else if (type == 5)
        {
            this.m_BallStrike2 = new AudioClip[data.length()];
        }
        else if (type == 6)
        {
            this.m_BallStrike3 = new AudioClip[data.length()];
        }
        else if (type == 7)
        {
            this.m_BallStrikeDot = new AudioClip[data.length()];
        }
        int index = 0;
        foreach (SLua.LuaTable.TablePair data_item in data)
        {
            if (type == 1)
            {
                this.m_BallLaunch[index] = (AudioClip)data_item.value;
            }
            else if (type == 2)
            {
                this.m_BallLoopPlastic[index] = (AudioClip)data_item.value;
            }
            else if (type == 3)
            {
                this.m_BallLoopWood[index] = (AudioClip)data_item.value;
            }
            else if (type == 4)
            {
                this.m_BallStrike1[index] = (AudioClip)data_item.value;
            }
            else if (type == 5)
            {
                this.m_BallStrike2[index] = (AudioClip)data_item.value;
            }
            else if (type == 6)
            {
                this.m_BallStrike3[index] = (AudioClip)data_item.value;
            }
            else if (type == 7)
            {
                this.m_BallStrikeDot[index] = (AudioClip)data_item.value;
            }
            index++;
        }
    }
    public float DefaultSpeed
    {
        get
        {
            return 438f;
        }
    }

    public void CheckAudioState(Vector3 _StartBallPos, Vector3 _CurPos,float _DelataTime,Track _Track)
    {
        // A latency of -0.1 means the track is read 0.1 seconds ahead of the ball's time. A
        // negative track volume leaves the sound untouched.
        float latency = -0.1f;
        float volume = _Track.ApproximateBallVolume(_DelataTime - latency);
        if(volume >= 0) {
            // Example with soundVol 0.45: a track volume of 0.8 is capped to 0.45, and a
            // METAL_STRIKE then multiplies by 0.45 * 0.9 in the setter, playing at about 0.182.
            if (volume > soundVol)
            {
                volume = soundVol;
            }
            cAudio.volume = volume;
            // NONE stops the source directly without changing AudioState. Every other type goes
            // through SetAudioState, which filters repeats.
            switch (_Track.GetBallSound(_DelataTime -latency)) {
		case BallSoundType.NONE:
                    cAudio.clip = null;
                    cAudio.volume = soundVol;
                    cAudio.Stop();
			break;
		case  BallSoundType.METAL_STRIKE:
				SetAudioState(BallSoundType.METAL_STRIKE);
			break;
		case BallSoundType.WOOD_STRIKE:
				SetAudioState(BallSoundType.WOOD_STRIKE);
			break;
		case BallSoundType.FINAL_STRIKE:
				SetAudioState(BallSoundType.FINAL_STRIKE);
			break;
		case BallSoundType.DOT:
				SetAudioState(BallSoundType.DOT);
			break;
		case BallSoundType.LOOP_WOOD:
				SetAudioState(BallSoundType.LOOP_WOOD);
			break;
		case BallSoundType.LOOP_PLASTIC:
				SetAudioState(BallSoundType.LOOP_PLASTIC);
			break;
		}
}
}

/// <summary>
/// The setter does the actual switching. Strikes pick a random clip, stop the source and play a
/// one-shot at the origin, while dot, loops and launch play on cAudio itself. The state is stored
/// even when the source is disabled. The volume is multiplied in place, so it builds on whatever
/// CheckAudioState last set.
/// </summary>
private BallSoundType AudioState {
    get{
        return this.m_AudtioState;
    }
    set{
        this.m_AudtioState = value;
            if (cAudio.enabled) {
            switch (value)
            {
                case BallSoundType.NONE:
                    cAudio.Stop();
                    cAudio.clip = null;
                    cAudio.loop = false;
                    return;
                case BallSoundType.METAL_STRIKE:
                    SetRandomClip(m_BallStrike1);
                    cAudio.loop = false;
                    cAudio.Stop();

                    cAudio.volume *= (soundVol * 0.9f);
                    AudioSource.PlayClipAtPoint(cAudio.clip, Vector3.zero, cAudio.volume);
                    break;
                case BallSoundType.WOOD_STRIKE:
                    SetRandomClip(m_BallStrike2);
                    cAudio.loop = false;
                    cAudio.Stop();
                    cAudio.volume *= soundVol;
                    AudioSource.PlayClipAtPoint(cAudio.clip, Vector3.zero, cAudio.volume);

                    break;
                case BallSoundType.FINAL_STRIKE:
                    SetRandomClip(m_BallStrike3);
                    cAudio.loop = false;
                    cAudio.Stop();
                    cAudio.volume *= (soundVol * 0.9f);
                    AudioSource.PlayClipAtPoint(cAudio.clip, Vector3.zero, cAudio.volume);

                    break;
                case BallSoundType.DOT:
                    SetRandomClip(m_BallStrikeDot);
                    cAudio.loop = false;
                    cAudio.volume *= soundVol;
                    cAudio.Play();
                    return;
                case BallSoundType.LOOP_WOOD:
                    SetRandomClip(m_BallLoopWood);
                    cAudio.loop = true;
                    cAudio.volume *= soundVol;
                    cAudio.Play();
                    return;
                case BallSoundType.LOOP_PLASTIC:
                    SetRandomClip(m_BallLoopPlastic);
                    cAudio.loop = true;
                    cAudio.volume *= soundVol;
                    cAudio.Play();
                    // Keeps the scaled loop volume as the base that FixPlastincLoopVolume scales.
                    this.m_OriginPlasticLoopVolume = cAudio.volume;
                    this.FixPlastincLoopVolume();
                    return;
                case BallSoundType.LAUNCH:
                    SetRandomClip(m_BallLaunch);
                    cAudio.loop = false;
                    cAudio.volume *= soundVol;
                    cAudio.Play();
                    return;
            }
        }
}
}
/// <summary>
/// Applies a new state once, with two rules for the wood loop. The first LOOP_WOOD request becomes
/// LAUNCH, because m_LaunchBallTime starts at -1 and is set only here. Later LOOP_WOOD requests are
/// dropped while the launch clip, at the current pitch, is still playing. A repeated non-loop state
/// replays only after its clip length has passed.
/// </summary>
public void SetAudioState(BallSoundType _State)
{
        if (this.AudioState != _State)
        {
            if (_State == BallSoundType.LOOP_WOOD && Mathf.Approximately(this.m_LaunchBallTime, -1f))
            {
                this.m_LaunchBallTime = Time.time;
                _State = BallSoundType.LAUNCH;
            }
            else if (_State == BallSoundType.LOOP_WOOD && this.AudioState == BallSoundType.LAUNCH && cAudio.clip != null && Time.time - this.m_LaunchBallTime < cAudio.clip.length / cAudio.pitch)
            {
                return;
            }
            this.AudioState = _State;
            this.m_LastAudioTime = Time.time;
        }
        else if (cAudio.clip != null && Time.time - this.m_LastAudioTime >= cAudio.clip.length && this.AudioState != BallSoundType.LOOP_WOOD && this.AudioState != BallSoundType.LOOP_PLASTIC)
        {
            this.AudioState = _State;
            this.m_LastAudioTime = Time.time;
        }
        this.m_ActualAudioSwitch = false;
}
/// <summary>
/// Sets NONE through the setter directly, skipping SetAudioState's checks, so the source stops even
/// when the state is already NONE.
/// </summary>
public void ReSetBallSoundType()
{
        this.AudioState = BallSoundType.NONE; 
}
private void SetRandomClip(AudioClip[] _Clips)
{
    int index = UnityEngine.Random.Range(0, _Clips.Length);
        cAudio.clip = _Clips[index];
}

/// <summary>
/// The deviation is the angular velocity minus Mathf.Rad2Deg (about 57.3). Deviations under 90 mute
/// the loop; larger ones scale the saved volume linearly over DefaultSpeed - WheelStartSpeed =
/// 436.3. A velocity of 275.45 gives a deviation of about 218.15, a factor of 0.5.
/// </summary>
private void FixPlastincLoopVolume()
{
    if (this.AudioState == BallSoundType.LOOP_PLASTIC)
    {
        float deviation = this.m_BallWorldAngularVelocity - Mathf.Rad2Deg;

        if (Mathf.Abs(deviation) < 90f)
        {
            deviation = 0f;
        }
        float volumeFactor = Mathf.Clamp01(Mathf.Abs(deviation) / (this.DefaultSpeed - RouMusicManager.WheelStartSpeed));
        cAudio.volume = this.m_OriginPlasticLoopVolume * volumeFactor;
    }

}
}
