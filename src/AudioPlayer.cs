using UnityEngine;

/// <summary>The board's music player and sound effects, switched on and off by the settings.</summary>
public class AudioPlayer : MonoBehaviour
{
	public AudioSource bgmPlayer;
	public bool enableMusic = true;
	public bool enableSoundFX = true;
	public SoundFx gameOverSoundFx = new SoundFx();

	void Awake()
	{
		if (!bgmPlayer)
			bgmPlayer = gameObject.AddComponent<AudioSource>();
		gameOverSoundFx.player = this;
	}

	/// <summary>Pauses the music when it plays, else plays it when music is enabled.</summary>
	public void toggleBGM()
	{
		if (bgmPlayer.isPlaying)
			bgmPlayer.Pause();
		else if (enableMusic)
			bgmPlayer.Play();
	}

	public class SoundFx
	{
		public AudioSource source;
		public AudioPlayer player;

		public void play()
		{
			if (source && player && player.enableSoundFX)
				source.Play();
		}
	}
}
