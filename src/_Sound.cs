using UnityEngine;

/// <summary>
/// A one-shot sound object: plays its clip when it starts and removes itself once the clip has
/// ended.
/// </summary>
public class _Sound : MonoBehaviour
{
	// When false, _Manager_2_Sound.PauseSound leaves this sound playing.
	[HideInInspector] public bool _Enable_Pause = true;

	private AudioSource audioSource;

	private void Start()
	{
		// Played in Start, so the clip and volume set right after Instantiate are used.
		audioSource = GetComponent<AudioSource>();
		audioSource.Play();
	}

	private void Update()
	{
		if (audioSource.isPlaying) return;

		// A paused clip stops partway through and is kept for UnPause; a clip that played to its
		// end, or was stopped, is back at 0 or at its length.
		if (audioSource.time > 0 && audioSource.time < audioSource.clip.length) return;

		Destroy(gameObject);
	}
}
