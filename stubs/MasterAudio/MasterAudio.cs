// Stand-in for Master Audio: no sound is made. PlaySound records the name; the playlist calls change the
// one playlist controller's name and state; the mixer and music volumes are kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    /// <summary>Every sound asked for, in order.</summary>
    public static List<string> playedSounds = new List<string>();
    internal static PlaylistController controller = new PlaylistController();

    public static PlaylistController OnlyPlaylistController { get { return controller; } }

    public static void PlaySound(string sType)
    {
        playedSounds.Add(sType);
    }

    /// <summary>
    /// The position is ignored and no sound plays; Master Audio plays the sound at that point.
    /// </summary>
    public static void PlaySound3DAtVector3(string sType, Vector3 position)
    {
        playedSounds.Add(sType);
    }

    /// <summary>
    /// Does nothing here; Master Audio stops every playing variation of that sound.
    /// </summary>
    public static void StopAllOfSound(string sType)
    {
    }

    /// <summary>
    /// Only the playlists stop here; Master Audio also stops every sound effect.
    /// </summary>
    public static void StopEverything()
    {
        StopAllPlaylists();
    }

    public static void StartPlaylist(string playlistName)
    {
        controller.PlaylistName = playlistName;
        controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
    }

    public static void StopAllPlaylists()
    {
        controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
    }

    public static void PauseAllPlaylists()
    {
        if (controller.PlaylistState == PlaylistController.PlaylistStates.Playing)
            controller.PlaylistState = PlaylistController.PlaylistStates.Paused;
    }

    public static void ResumeAllPlaylists()
    {
        if (controller.PlaylistState == PlaylistController.PlaylistStates.Paused)
            controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
    }
}

public class PlaylistController
{
    public enum PlaylistStates
    {
        Stopped,
        Playing,
        Paused,
    }

    public string PlaylistName = "";
    public PlaylistStates PlaylistState = PlaylistStates.Stopped;
}

namespace DarkTonic.MasterAudio
{
    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat("MA_mixerVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_mixerVolume", value); }
        }

        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat("MA_musicVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_musicVolume", value); }
        }
    }
}
