using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound effects by name. Nothing is heard here: it keeps the music that plays and the
/// sounds started, and logs the music.
/// </summary>
public class AudioManger : MonoSingletonBase<AudioManger>
{
    public enum MusicName
    {
        UIBackground,
    }

    public enum SoundName
    {
        AngryEgg, ButtonClick, CallHuLu, CallRole, CashMachine, CloseBtClick, CountDown, FireCracker,
        GetAircraft, GetLove, GetMagnet, GetShield, GuideFirstGame, GuideFirstLevelUp, GuidePet,
        GuideSecondGame, GuideTry, HighJump, HitBoss, KnifeLight, LaunchFire, LevelUp, LevelUp5, Shoot,
        SnakeHit, SpeedUp, WuGongJing, WuGongJing1,
    }

    /// <summary>The music playing, or null.</summary>
    public string curMusic;
    public readonly List<string> playingSounds = new List<string>();

    public override void Init()
    {
    }

    public void PlayMusic(MusicName musicName)
    {
        curMusic = musicName.ToString();
        Debug.Log("Music: " + curMusic);
    }

    public void PlaySound(SoundName soundName)
    {
        PlaySoundByName(soundName.ToString());
    }

    public void PlaySoundByName(string soundName)
    {
        playingSounds.Add(soundName);
    }

    public void StopSound(SoundName soundName)
    {
        StopSoundByName(soundName.ToString());
    }

    public void StopSoundByName(string soundName)
    {
        playingSounds.RemoveAll(s => s == soundName);
    }

    public void StopAll()
    {
        curMusic = null;
        playingSounds.Clear();
    }
}
