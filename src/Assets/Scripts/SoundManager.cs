/*
 * Plays music and sound effects through two AudioSources added in Awake, which also publishes
 * Instance. Only the music source loops, and that loop flag is how the host finds it. Effects play
 * as one-shots so they can overlap, and clip numbers index the arrays directly.
 */
using UnityEngine;

//BGMとSEの再生
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	//BGM 0-2:通常とタイトル 3-5:EX
	public AudioClip[] bgmClips = new AudioClip[6];
	//SE 0:小ボタン 1:大ボタン 2:ミス 3:アイテム 4-7:レーン移動(デザイン別)
	public AudioClip[] seClips = new AudioClip[8];
	AudioSource bgmSource;
	AudioSource seSource;

	void Awake () {
		Instance = this;
		bgmSource = this.gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = this.gameObject.AddComponent<AudioSource>();
	}

	public void PlayBGM(int num){
		bgmSource.clip = bgmClips[num];
		bgmSource.Play();
	}

	public void StopBGM(){
		bgmSource.Stop();
	}

	public void PlaySE(int num){
		seSource.PlayOneShot(seClips[num]);
	}
}
