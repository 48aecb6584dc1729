/*
 * Drives a wheel transform's Y rotation over time from the shared current track description. Play
 * sets the track and timing and resets the pose. Sample then places the wheel for each given time
 * until Stop marks it free; after that, FixedUpdate advances its own clock by the frame step and
 * keeps sampling. Before the drop time the wheel turns at a constant starting speed; afterwards it
 * follows the track's wheel keys on top of the spin built up so far.
 */
using SLua;
using UnityEngine;



[CustomLuaClass]
public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Latest time given to Sample or Play, or the value Stop derives.
    /// </summary>
    private float m_CurrTime;
    /// <summary>
    /// Sample time at which InnerSample switches from constant spin to the track's wheel keys.
    /// </summary>
    private float m_DropTime;
    public bool m_Free;
    /// <summary>
    /// Sample time the constant spin is measured from.
    /// </summary>
    private float m_LoopTime;
    private float m_PrevRotationY;
    private TrackListStore.TrackDesc m_Track;

    /// <summary>
    /// Extra degrees added to each sampled angle.
    /// </summary>
    public static float _addTime = 3f;
    public Ball Ball
    {
        get
        {
            return null;
        }
    }

    public TrackListStore.TrackDesc CurrentTrack
    {
        get
        {
            return RouletteTools.CurrentTrackDesc;
        }
    }

    public float WorldAngularVelocity
    {
        get;
        private set;
    }

    /// <summary>
    /// Cell order of the 37-cell wheel, returned by GetCells for French and European types; a
    /// cell's position here is its slot index.
    /// </summary>
    public static CellType[] WheelType37 = new CellType[]
    {
        CellType.Number23,
        CellType.Number8,
        CellType.Number30,
        CellType.Number11,
        CellType.Number36,
        CellType.Number13,
        CellType.Number27,
        CellType.Number6,
        CellType.Number34,
        CellType.Number17,
        CellType.Number25,
        CellType.Number2,
        CellType.Number21,
        CellType.Number4,
        CellType.Number19,
        CellType.Number15,
        CellType.Number32,
        CellType.Number0,
        CellType.Number26,
        CellType.Number3,
        CellType.Number35,
        CellType.Number12,
        CellType.Number28,
        CellType.Number7,
        CellType.Number29,
        CellType.Number18,
        CellType.Number22,
        CellType.Number9,
        CellType.Number31,
        CellType.Number14,
        CellType.Number20,
        CellType.Number1,
        CellType.Number33,
        CellType.Number16,
        CellType.Number24,
        CellType.Number5,
        CellType.Number10
    };

    private static CellType[] WheelType38 = new CellType[]
    {
        CellType.Number1,
        CellType.Number13,
        CellType.Number36,
        CellType.Number24,
        CellType.Number3,
        CellType.Number15,
        CellType.Number34,
        CellType.Number22,
        CellType.Number5,
        CellType.Number17,
        CellType.Number32,
        CellType.Number20,
        CellType.Number7,
        CellType.Number11,
        CellType.Number30,
        CellType.Number26,
        CellType.Number9,
        CellType.Number28,
        CellType.Number0,
        CellType.Number2,
        CellType.Number14,
        CellType.Number35,
        CellType.Number23,
        CellType.Number4,
        CellType.Number16,
        CellType.Number33,
        CellType.Number21,
        CellType.Number6,
        CellType.Number18,
        CellType.Number31,
        CellType.Number19,
        CellType.Number8,
        CellType.Number12,
        CellType.Number29,
        CellType.Number25,
        CellType.Number10,
        CellType.Number27,
        CellType.Number00
    };

    /// <summary>
    /// Clock FixedUpdate samples with after Stop; Play sets it and OnReset restores 17.
    /// </summary>
    private float totalTime = 17f;
    private int fpsNum;

    private void Awake()
    {
    }

    public static CellType[] GetCells(RouletteType _Type)
    {
        switch (_Type)
        {
            case RouletteType.American:
                return WheelType38;
            case RouletteType.French:
            case RouletteType.European:
                return WheelType37;
            default:
                return null;
        }
    }

    /// <summary>
    /// Linear search returning the first slot holding _Cell, or -1; on WheelType37, Number0 sits at
    /// slot 17.
    /// </summary>
    public static int GetNumberIndexByCellType(CellType[] _WhellCells, CellType _Cell)
    {
        for (int i = 0; i < _WhellCells.Length; i++)
        {
            if (_WhellCells[i] == _Cell)
            {
                return i;
            }
        }
        return -1;
    }



    /// <summary>
    /// Sets the Y euler angle in degrees for a sample time and negates it when
    /// RouletteTools._TrackReverse is set. Speed and start angle come from
    /// RouletteTools.CurrentTrackDesc; m_Track supplies the wheel keys and decides whether anything
    /// moves.
    /// </summary>
    private void InnerSample(float _Time)
    {
        if (this != null && this.transform != null)
        {
            float trackTime = _Time - m_DropTime;
            if (m_Track != null)
            {
                if (trackTime >= 0f)
                {
                    fpsNum++;
                    Vector3 eulerAngles = this.transform.eulerAngles;
                    // Spin built up before the drop carries into the track phase: WheelStartSpeed
                    // 1 rad/s over 2 s from loop to drop adds about 114.6 degrees to the track
                    // angle.
                    float spinTime = m_DropTime - m_LoopTime;
                    float trackAngle = m_Track.Track.ApproximateWhellAngle(trackTime);
                    eulerAngles.y = RouletteTools.CurrentTrackDesc.WheelStartSpeed * Mathf.Rad2Deg * spinTime + trackAngle + (int)_addTime;
                    if (RouletteTools._TrackReverse)
                    {
                        eulerAngles.y = -eulerAngles.y;
                    }
                    this.transform.eulerAngles = eulerAngles;
                }
                else
                {
                    Vector3 eulerAngles2 = this.transform.eulerAngles;
                    // Before the drop the wheel turns at WheelStartSpeed from the track's start
                    // angle, measured from m_LoopTime.
                    eulerAngles2.y = RouletteTools.CurrentTrackDesc.WheelStartSpeed * Mathf.Rad2Deg * (_Time - m_LoopTime) + RouletteTools.CurrentTrackDesc.StartWheelAngle;
                    eulerAngles2.y += _addTime;
                    if (RouletteTools._TrackReverse)
                    {
                        eulerAngles2.y = -eulerAngles2.y;
                    }
                    this.transform.eulerAngles = eulerAngles2;
                }
            }
            else
            {
                // Without a track the current angles are written back, leaving the wheel where it
                // is.
                Vector3 targetAngle = this.transform.eulerAngles;
                this.transform.eulerAngles = targetAngle;
            }
        }
        else
        {
            Debug.Log("===wheel=============@");
        }
    }

    public void Play(float _BeginTime, TrackListStore.TrackDesc _Track, float _Angle, float _totalTime = 17f)
    {
        if (m_Track == null)
        {
            // With no track playing, the time elapsed since the drop shifts either the loop time
            // or the drop time by that amount.
            float elapsed = m_CurrTime - m_DropTime;
            if (_Track != null)
            {
                m_LoopTime = _BeginTime - elapsed;
            }
            else
            {
                m_DropTime = _BeginTime - elapsed;
            }
        }
        else
        {
            m_DropTime = _BeginTime;
        }
        m_Free = false;
        m_Track = _Track;
        m_CurrTime = _BeginTime;
        // -90 degrees about X is the same pose OnReset sets as 270.
        this.transform.rotation = Quaternion.identity;
        this.transform.Rotate(-90f, 0f, 0f);
        // This value replaces whatever the branch above set, so the track phase starts at sample
        // time 20.
        m_DropTime = 20f;
        this.totalTime = _totalTime;
    }

    public void OnReset()
    {
        m_Free = false;
        m_CurrTime = 0f;
        m_DropTime = 0f;
        m_LoopTime = 0f;
        m_Track = null;
        this.transform.localRotation = Quaternion.Euler(new Vector3(270f, 0f, 0f));
        this.totalTime = 17f;
    }

    public void PlaySound()
    {
    }

    public void Sample(float _Time)
    {
        if (!m_Free)
        {
            m_CurrTime = _Time;
            InnerSample(_Time);
        }
    }

    public void Stop(float _EndTime)
    {
        // FixedUpdate then keeps sampling from totalTime while a track is set.
        m_CurrTime = Time.time - _EndTime;
        m_Free = true;
        if (m_Track != null)
        {
            InnerSample(_EndTime);
        }
    }

    private void FixedUpdate()
    {
        UpdateW();
        if (m_Free && m_Track != null)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so totalTime advances by
            // that step each call.
            float deltaTime = Time.deltaTime;
            this.totalTime += deltaTime;
            InnerSample(this.totalTime);
        }
    }

    /// <summary>
    /// Runs on each fixed step, free or not, and measures degrees per second from the change in Y
    /// since the previous step: 3 degrees over a 0.02 s step gives 150.
    /// </summary>
    private void UpdateW()
    {
        float y = this.transform.eulerAngles.y;
        float deltaY = y - m_PrevRotationY;
        m_PrevRotationY = this.transform.eulerAngles.y;
        WorldAngularVelocity = deltaY / Time.deltaTime;
    }
}
