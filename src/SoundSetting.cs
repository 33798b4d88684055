/*
 * Keeps sound and music mute state in MasterAudio's persistent mixer and music volumes, mirrors it
 * onto the settings toggles, and applies it to extra AudioSources registered in three static
 * lists. Sources registered as muted in time freeze are also muted whenever timeScale is at most
 * 0.01. A hidden SoundsTimeFreezeChecker instance is created on the first such registration, and
 * Update re-applies mute when the frozen state changes. The view lists point at the static lists
 * so the inspector can show them.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System;

public class SoundSetting : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
	bool hasInit;

    static SoundSetting TimeFreezeChecker;
    bool isSettingOpen;

    List<AudioSource> viewAdditionSoundList = new List<AudioSource>();
    List<AudioSource> viewAdditionSoundMuteInTimeFreezeList = new List<AudioSource>();
    List<AudioSource> viewAdditionMusicList = new List<AudioSource>();

    static List<AudioSource> additionSoundList = new List<AudioSource>();
    static List<AudioSource> additionSoundMuteInTimeFreezeList = new List<AudioSource>();
    static List<AudioSource> additionMusicList = new List<AudioSource>();

    static bool preNotMuteTimeFreeze = false;

	void Start () {
        Init();
	}

    public void Init()
    {
		// This guard makes sure the listeners are added once, even if Init is called before Start.
		if (hasInit) {
			return;
		}
		hasInit = true;
        if (sound != null)
        {
            // Toggles show on when not muted. They are set before the listeners are added, so the
            // initial value does not fire OnSound or OnMusic.
            sound.isOn = !MixerMuted;
            sound.onValueChanged.AddListener(OnSound);
        }
        if (music != null)
        {
            music.isOn = !MusicMuted;
            music.onValueChanged.AddListener(OnMusic);
        }

        FreshStaticList();
    }

    [ContextMenu("FreshStaticList")]
    public void FreshStaticList()
    {
        // These assign references, not copies, so the inspector view follows later changes to the
        // static lists.
        viewAdditionSoundList = additionSoundList;
        viewAdditionSoundMuteInTimeFreezeList = additionSoundMuteInTimeFreezeList;
        viewAdditionMusicList = additionMusicList;
    }
    #region Property
    /// <summary>
    /// Frozen means timeScale at or below 0.01, e.g. 0 while a Tip is shown.
    /// </summary>
    public static bool TimeFreeze{get{ return Time.timeScale <= 0.01f; }}
    public static void CheckTimeFreezeCheckerManager()
    {
        if(TimeFreezeChecker==null)
        TimeFreezeChecker=new GameObject("SoundsTimeFreezeChecker").AddComponent<SoundSetting>();
    }

    void Update()
    {
        // preNotMuteTimeFreeze holds the frozen state last applied; a change triggers a re-apply,
        // but only while the mixer is not muted.
        if(!MixerMuted&&preNotMuteTimeFreeze!=TimeFreeze)
        CheckTimeScaleAdditionMixerMuted();
    }

    public void OnSound(bool ison)
    {
        MixerMuted = !ison;
    }

    public void OnMusic(bool ison)
    {
        MusicMuted = !ison;
    }
    public void OnSetting()
    {
        if (!isSettingOpen)
            OnOpenSetting();
        else
            OnCloseSetting();
    }
    void OnOpenSetting()
    {
        isSettingOpen = true;
        UITween.ShowTween("Setting");
    }
    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public static void CheckTimeScaleAdditionMixerMuted()
    {
        if (!MixerMuted)
        {
            preNotMuteTimeFreeze=TimeFreeze;
            if(TimeFreeze)
               ToggleMute(additionSoundMuteInTimeFreezeList,true); 
            else
               ToggleMute(additionSoundMuteInTimeFreezeList,false); 
        }
    }
    public static bool MixerMuted
    {
        get
        {
            // Muted is read as a mixer volume of exactly 0; the setter writes 0 or 1.
            return PersistentAudioSettings.MixerVolume == 0;

        }
        set
        {
            PersistentAudioSettings.MixerVolume = value?0:1;
            ToggleMute(additionSoundList,value);
            // Time-freeze sources are unmuted only when time is running; while frozen they stay
            // muted even when sound is switched on.
            if(value||!TimeFreeze)
            ToggleMute(additionSoundMuteInTimeFreezeList,value);
        }
    }


    
    public static void AdditionSoundAudio(AudioSource audio,bool  muteInTimeFreeze)
    {
        if (muteInTimeFreeze)
        {
            // Ensures a checker's Update is running to follow timeScale changes for these sources.
            CheckTimeFreezeCheckerManager();
            // Only sources newly added take the current mute state, muted also while time is
            // frozen; ones already listed are left as they are.
            AddToList(ref additionSoundMuteInTimeFreezeList, audio, MixerMuted || TimeFreeze);
        }
        else
        {
            AddToList(ref additionSoundList, audio, MixerMuted);
        }
    }
    public static void AdditionSoundAudio(List<AudioSource> audios, bool muteInTimeFreeze)
    {
        if (muteInTimeFreeze)
        {
            CheckTimeFreezeCheckerManager();
            // Unlike the single-source overload, every non-null source in audios gets the mute
            // state, including ones already listed.
            AddToList(ref additionSoundMuteInTimeFreezeList, audios, MixerMuted || TimeFreeze);
        }
        else
        {
            AddToList(ref additionSoundList, audios, MixerMuted);
        }
    }
    #endregion

   
    #region Property
    

    public static bool MusicMuted
    {
        get
        {
            return
                PersistentAudioSettings.MusicVolume == 0;
        }
        set
        {
            PersistentAudioSettings.MusicVolume = value?0:1;
            // ToggleMute reads MusicMuted back after the volume write, so it gets the new state.
            ToggleMute(additionMusicList, MusicMuted);
            if (value)
            {
                MasterAudio.PauseAllPlaylists();
            }
            else
            {
                MasterAudio.ResumeAllPlaylists();
            }
        }
    }

    public static void AdditionMusicAudio(AudioSource audio)
    {
        AddToList(ref additionMusicList, audio, MusicMuted);
    }
    static void AdditionMusicAudio(List<AudioSource> audios)
    {
        AddToList(ref additionMusicList, audios, MusicMuted);
    }

    #endregion

    #region AudioSource操作
    static void ToggleMute(List<AudioSource> list, bool mute)
    {
        // Destroyed sources compare equal to null in Unity and are dropped before muting.
        RemoveNullElement(ref list);
        if (list.Count == 0)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].mute = mute;
        }
    }
    static void AddToList(ref List<AudioSource> list, AudioSource item, bool mute)
    {
        RemoveNullElement(ref list);
        if (item != null && !list.Contains(item))
        {
            list.Add(item);
            item.mute = mute;
        }
    }
    static void AddToList(ref List<AudioSource> list, List<AudioSource> items, bool mute)
    {
        RemoveNullElement(ref list);
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null && !list.Contains(items[i]))
                list.Add(items[i]);
        }
        ToggleMute(items, mute);
    }
    static void RemoveNullElement(ref List<AudioSource> list)
    {
        if (list.Count == 0)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
                // Steps back one index after each RemoveAt so the element shifted into slot i is
                // checked too.
                i--;
            }
        }
    }

    #endregion
}
