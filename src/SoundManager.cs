/*
 * Plays sound effects, a looping run sound and looping background music through three
 * AudioSources, one for each role, so muting one role leaves the others alone. PlaySound reads the
 * game manager's sound state. The mute states switch sources on or off, NONE does nothing, and any
 * other state picks a clip from soundClips by its numeric value.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds. Clips are set in the scene; a missing clip plays nothing.
/// </summary>
public class SoundManager : MonoBehaviour
{
	// By GameManager.SoundState.
	public AudioClip[] soundClips;
	// By Constants.HUMAN.
	public AudioClip[] humanClips;
	public AudioClip[] nonLivingClips;
	// 0 on level fail, 1 on level complete.
	public AudioClip[] otherClips;
	public AudioClip dolphinClip;
	public AudioClip runClip;
	public AudioClip backgroundMusic;

	private AudioSource soundSource;
	private AudioSource runSource;
	private AudioSource musicSource;

	void Awake()
	{
		// The sources are made in Awake so they exist before any Start runs, including Start here
		// and Start in scripts that call the play methods.
		soundSource = gameObject.AddComponent<AudioSource>();
		runSource = gameObject.AddComponent<AudioSource>();
		runSource.loop = true;
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	void Start()
	{
		musicSource.clip = backgroundMusic;
		musicSource.Play();
	}

	/// <summary>
	/// Plays what the game manager's sound state names; the mute states switch sound or music.
	/// </summary>
	public void PlaySound()
	{
		GameManager.SoundState state = SingeltonBase<GameManager>.Instance.GetSoundState();
		switch (state)
		{
			case GameManager.SoundState.MUTESOUND:
			case GameManager.SoundState.UNMUTESOUND:
				soundSource.mute = state == GameManager.SoundState.MUTESOUND;
				// The run sound follows the sound-effect mute setting, not the music one.
				runSource.mute = soundSource.mute;
				break;
			case GameManager.SoundState.MUTEMUSIC:
			case GameManager.SoundState.UNMUTEMUSIC:
				musicSource.mute = state == GameManager.SoundState.MUTEMUSIC;
				break;
			case GameManager.SoundState.NONE:
				break;
			default:
				soundSource.PlayOneShot(GetClip(soundClips, (int)state));
				break;
		}
	}

	public void playRunSound()
	{
		runSource.clip = runClip;
		// The run loop is only started when it is not already playing, so calling this every frame
		// does not restart it.
		if (!runSource.isPlaying)
		{
			runSource.Play();
		}
	}

	public void stopRunSound()
	{
		runSource.Stop();
	}

	public void playHumanSound(int human)
	{
		soundSource.PlayOneShot(GetClip(humanClips, human));
	}

	public void playNonLivingSound(int index)
	{
		soundSource.PlayOneShot(GetClip(nonLivingClips, index));
	}

	public void playOtherSound(int index)
	{
		soundSource.PlayOneShot(GetClip(otherClips, index));
	}

	public void playDolphinSound()
	{
		soundSource.PlayOneShot(dolphinClip);
	}

	public void MuteMusic()
	{
		musicSource.mute = true;
	}

	private AudioClip GetClip(AudioClip[] clips, int index)
	{
		// An index past the end, or an unset array, gives null. For example, index 3 of a
		// three-clip array plays nothing.
		return clips != null && index < clips.Length ? clips[index] : null;
	}
}
