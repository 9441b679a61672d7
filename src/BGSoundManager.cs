/*
 * Plays looping background music through one persistent AudioSource. The Instance getter finds an
 * existing manager or creates one on a new GameObject, and Awake adds the AudioSource if it is
 * missing. DontDestroyOnLoad keeps the music playing across scene loads.
 */
using UnityEngine; 


public class BGSoundManager : MonoBehaviour {




	private static BGSoundManager _instance;public static BGSoundManager Instance{get{if(_instance==null){_instance = FindObjectOfType<BGSoundManager>();}if(_instance==null){GameObject container=new GameObject("BGSoundManager");_instance = container.AddComponent<BGSoundManager>();}return _instance;}}
	void Awake()
	{
		if(!GetComponent<AudioSource>())
		{
			gameObject.AddComponent<AudioSource>();
		}
		DontDestroyOnLoad(this);
	}
	
	public void PlayAudioClip(AudioClip audioClip)
	{
		if(GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Stop();
		
		GetComponent<AudioSource>().clip = audioClip;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}
	
	public void StopPlaying()
	{
		if(GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Takes a percentage and scales it to the AudioSource's 0 to 1 range, so 50 becomes 0.5.
	/// </summary>
	public void SetVolume(float percent)
	{
		GetComponent<AudioSource>().volume = percent * 0.01f;
	}
	
	public bool IsMute
	{
		get
		{
			return GetComponent<AudioSource>().mute ;
		}
		set
		{
			GetComponent<AudioSource>().mute = value;
		}
	}
}
