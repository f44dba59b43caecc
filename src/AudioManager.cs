/*
 * Wraps FSoundManager with two extra AudioSource components on its game object: one for one-shot
 * effects and one for the motor sound. Each effect or motor call that finds its source missing
 * runs Setup first.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioManager : FSoundManager {
    protected static AudioSource fxSoundSource;
    protected static AudioSource motorSoundSource;
	
	public new static void Setup () {
		FSoundManager.Init ();
	
		motorSoundSource = FSoundManager.gameObject.AddComponent<AudioSource>();
        fxSoundSource = FSoundManager.gameObject.AddComponent<AudioSource> ();
	}
	
	public static void PlayOneShot (AudioClip clip) {
		if (!fxSoundSource) {
			Setup ();
		}
	
		fxSoundSource.PlayOneShot(clip);
	}
    
    public static void MotorClip (AudioClip clip) {
		if (!motorSoundSource) {
			Setup ();
		}
	
		motorSoundSource.clip = clip;
	}
	
	public static void MotorPitch (float pitch) {
		if (!motorSoundSource) {
			Setup ();
		}
	
		motorSoundSource.pitch = pitch;
	}
	
	/// <summary>
	/// Can run every frame without restarting the sound, because it starts playback only when cond
	/// is true and nothing is playing, and stops only when cond is false and something is playing.
	/// It expects the motor source to exist already.
	/// </summary>
	public static void EnsurePlayMotor (bool cond) {
		if (cond && !motorSoundSource.isPlaying) motorSoundSource.Play();
		if (!cond && motorSoundSource.isPlaying) motorSoundSource.Stop();
	}
}
