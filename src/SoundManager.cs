/*
 * Holds sound settings and pauses or unpauses the assigned music AudioSource.
 */
using UnityEngine;

public class SoundManager : CustomUnitySingletonPersistent<SoundManager> {
	public float soundVolume = 1;
	public bool soundEnabled = true;
	public AudioSource music;

	public void pauseAllMusic() {
		music.Pause();
	}

	public void restoreMusic() {
		music.UnPause();
	}
}
