using UnityEngine;

/// <summary>
/// Sounds are children found by name: a single sound is a child with an AudioSourcePlayer, a group
/// is a child whose children are its variants. Background tracks are AudioSources under Music.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;

	public Transform Music;
	public float BackgroundVolume = 1f;
	public float LowVolumeLevel = 0.3f;
	public float FadeTime = 0.5f;

	private AudioSource background;
	private float volumeLevel = 1f;
	private bool musicMuted;
	private bool soundMuted;

	private void Awake()
	{
		Instance = this;
	}

	public AudioSourcePlayer GetAudioSourcePlayer(string name)
	{
		Transform child = transform.Find(name);
		return child != null ? child.GetComponent<AudioSourcePlayer>() : null;
	}

	/// <summary>
	/// Plays the named variant of a group, or a random one when no variant is named.
	/// </summary>
	public void PlayAudio(string group, string variant = null)
	{
		Transform parent = transform.Find(group);
		if (parent == null || parent.childCount == 0)
			return;

		Transform child = variant == null ? parent.GetChild(Random.Range(0, parent.childCount)) : parent.Find(variant);
		if (child != null)
			child.GetComponent<AudioSourcePlayer>().Play();
	}

	private void Play(string name)
	{
		AudioSourcePlayer player = GetAudioSourcePlayer(name);
		if (player != null)
			player.Play();
	}

	public void PlayUIClick() => Play("UIClick");
	public void PlayGoText() => Play("GoText");
	public void PlayConfeti1() => Play("Confeti1");
	public void PlayConfeti2() => Play("Confeti2");
	public void PlayIceBlockDrop() => Play("IceBlockDrop");
	public void PlayStarEnding() => Play("StarEnding");
	public void PlayTimerTick1() => Play("TimerTick1");
	public void PlayTimerTick2() => Play("TimerTick2");
	public void PlayTutorialBump() => Play("TutorialBump");
	public void PlayTutorialSwipe1() => Play("TutorialSwipe1");
	public void PlayTutorialSwipe2() => Play("TutorialSwipe2");

	/// <summary>
	/// Switches to the named track at volume 0; FadeInBackground brings it up.
	/// </summary>
	public void ChangeBackgroundMusic(string name)
	{
		Transform track = Music.Find(name);
		if (track == null || (background != null && track.gameObject == background.gameObject))
			return;

		LeanTween.cancel(gameObject);
		if (background != null)
			background.Stop();

		background = track.GetComponent<AudioSource>();
		background.volume = 0f;
		background.Play();
	}

	public void FadeInBackground()
	{
		FadeBackground(BackgroundVolume * volumeLevel);
	}

	public void FadeOutBackground()
	{
		FadeBackground(0f);
	}

	/// <summary>
	/// True restores the full level, false lowers the music under other sounds.
	/// </summary>
	public void ToggleBackgroundVolumeLevel(bool state)
	{
		volumeLevel = state ? 1f : LowVolumeLevel;
		FadeInBackground();
	}

	private void FadeBackground(float to)
	{
		if (background == null)
			return;

		AudioSource source = background;
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, source.volume, to, FadeTime).setOnUpdate((float v) => source.volume = v);
	}

	public void SetMusicMuted(bool muted)
	{
		musicMuted = muted;
		ApplyMute();
	}

	public void SetSoundMuted(bool muted)
	{
		soundMuted = muted;
		ApplyMute();
	}

	private void ApplyMute()
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
			source.mute = soundMuted;

		foreach (AudioSource source in Music.GetComponentsInChildren<AudioSource>(true))
			source.mute = musicMuted;
	}
}
