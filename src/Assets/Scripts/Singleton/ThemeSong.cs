/*
 * Keeps a static handle to this object's AudioSource so that any script can mute the theme.
 */
using UnityEngine;

public class ThemeSong : Singleton<ThemeSong>
{
    public static AudioSource themeSong;

    private void Start()
    {
        themeSong = GetComponent<AudioSource>();
    }

    public static void ThemeSongMute(bool mute)
    {
        // Needs Start to have run first.
        themeSong.mute = mute;
    }
}
