/*
 * Loads fixed sound clips from the Resources folder, one static method per clip. Each method
 * reloads its clip on every call and returns the result, keeping a copy in its matching static
 * field. If no clip exists at a path, Resources.Load returns null, and the cast and the caller get
 * null too.
 */
using UnityEngine;

public class GamePlaySounds
{
    /// <summary>
    /// Each field only holds the clip from its method's most recent call, and each call overwrites
    /// it, so none of them is read before a reload.
    /// </summary>
    private static AudioClip sound_ignition;
    private static AudioClip sound_win;
    private static AudioClip sound_fail;
    private static AudioClip sound_star;
    private static AudioClip sound_touch;
    private static AudioClip sound_crash;
    private static AudioClip sound_coinMixer;
    public static AudioClip Sound_ignition()
    {  
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
        return sound_ignition;
    }
    public static AudioClip Sound_win()
    {
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        return sound_win;
    }
    public static AudioClip Sound_fail()
    {
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        return sound_fail;
    }
    public static AudioClip Sound_star()
    {
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        return sound_star;
    }
    public static AudioClip Sound_touch()
	{ 
		sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
		return sound_touch;
	}
    public static AudioClip Sound_crash()
    {   
            sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
            return sound_crash;
    }
	
    public static AudioClip Sound_coinMixer()
    {
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));// Load audio
        return sound_coinMixer;
    }
}
