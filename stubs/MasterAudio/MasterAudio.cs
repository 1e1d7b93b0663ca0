// Stand-in for the MasterAudio package: there is no audio device, so it logs what would play or stop.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound(string sType) { Debug.Log("MasterAudio: play sound " + sType); }
    public static void StopAllOfSound(string sType) { Debug.Log("MasterAudio: stop sound " + sType); }
    public static void StartPlaylist(string playlistName) { Debug.Log("MasterAudio: start playlist " + playlistName); }
    public static void StopAllPlaylists() { Debug.Log("MasterAudio: stop all playlists"); }
}
