// The game's sounds (from their callers): a kept "SoundsManager" object holds a music and an effect AudioSource; each
// cue plays the clip of its name from Resources/Sounds (a blank clip while the file is missing) at the set volume.
using UnityEngine;

public static class SoundsManager
{
    public static float _soundvol = 1f, _musicvol = 1f;
    static AudioSource music, effect;

    static AudioSource source(bool isMusic)
    {
        if (effect == null)
        {
            GameObject go = new GameObject("SoundsManager");
            Object.DontDestroyOnLoad(go);
            music = go.AddComponent<AudioSource>();
            music.loop = true;
            effect = go.AddComponent<AudioSource>();
        }
        return isMusic ? music : effect;
    }

    static void play(string clip, bool isMusic = false)
    {
        AudioSource s = source(isMusic);
        s.clip = Resources.Load<AudioClip>("Sounds/" + clip) ?? new AudioClip { name = clip };
        s.volume = isMusic ? _musicvol : _soundvol;
        s.Play();
    }

    public static void setSoundVolume(float vol) { _soundvol = vol; source(false).volume = vol; }
    public static void setMusicVolume(float vol) { _musicvol = vol; source(true).volume = vol; }
    /// <summary>Stops the sound effect playing.</summary>
    public static void Stop() { source(false).Stop(); }

    public static void PlayHallBg() { play("HallBg", true); }
    public static void Tap() { play("Tap"); }
    public static void LEVEL_UP() { play("LEVEL_UP"); }
    public static void SMALL_NOTICE() { play("SMALL_NOTICE"); }
    public static void FLY_CARD() { play("FLY_CARD"); }
    public static void Fly_Pokers() { play("Fly_Pokers"); }
    public static void Player_Bet() { play("Player_Bet"); }
    public static void Insurance_() { play("Insurance_"); }
    public static void PlayChipsDropSound() { play("ChipsDrop"); }
    public static void PlayTurnPlanteSound() { play("TurnPlante"); }
    public static void PolishCardSound() { play("PolishCard"); }
    public static void RewardUpgradeSound() { play("RewardUpgrade"); }
    public static void CrazyMusicSound() { play("CrazyMusic"); }
    public static void CrazyTaskOpenShowSound() { play("CrazyTaskOpenShow"); }
}
