/*
 * Plays looping music and one-shot tones loaded from Resources under Audio/, keeps the on/off
 * choices in PlayerPrefs, and remembers the last requested track so that turning music back on
 * resumes it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager Instance;

	AudioSource musicSource;
	AudioSource toneSource;
	//最后要求播放的音乐, StopMusic后为空
	MusicType? music;

	bool musicStatus;
	public bool MusicStatus{
		get{
			return musicStatus;
		}
		set{
			musicStatus = value;
			PlayerPrefs.SetInt("music",value?1:0);
			if(!value)
				musicSource.Stop();
			else if(music != null)
				PlayMusic(music.Value);
		}
	}

	bool soundStatus;
	public bool SoundStatus{
		get{
			return soundStatus;
		}
		set{
			soundStatus = value;
			PlayerPrefs.SetInt("sound",value?1:0);
		}
	}

	void Awake(){
		Instance = this;
		// Missing keys default to 1, so both music and sound are on at first launch.
		musicStatus = PlayerPrefs.GetInt("music",1) == 1;
		soundStatus = PlayerPrefs.GetInt("sound",1) == 1;
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		toneSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayTone(ToneType type){
		if(!soundStatus)
			return;
		toneSource.PlayOneShot(Resources.Load("Audio/"+type) as AudioClip);
	}

	public void PlayRandomTone(ToneType first,int n){
		// Random.Range with ints excludes the top, so n picks first..first+n-1; bodyhit1 with 9
		// gives 70 to 78.
		PlayTone(first+Random.Range(0,n));
	}

	public void PlayMusic(MusicType type){
		// Recorded even when music is off, so the MusicStatus setter can start it later.
		music = type;
		if(!musicStatus)
			return;
		musicSource.clip = Resources.Load("Audio/"+type) as AudioClip;
		musicSource.Play();
	}

	public void PlayRandomMusic(MusicType first,int n){
		PlayMusic(first+Random.Range(0,n));
	}

	public void StopMusic(){
		music = null;
		musicSource.Stop();
	}
}
