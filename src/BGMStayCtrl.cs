/*
 * Starts the MusicName playlist 0.1 seconds after Start, unless that playlist is already the one
 * playing.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour {

    public string MusicName = "Cover";
    // Use this for initialization
    void Start () {
        Invoke("PlayBGM",0.1f);
    }

    void PlayBGM()
    {
        // Restarts when the playlist is stopped or when a different playlist is loaded.
        if(MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }  
        if(MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
       
    }
}
