/*
 * Plays music through one AudioSource and effects through another, picking clips by index from the
 * two arrays.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioSource bgmSource   = null;
	public AudioSource seSource    = null;
	public AudioClip[] bgmtrack = new AudioClip[18];
	public AudioClip[] setrack  = new AudioClip[37];
	/// <summary>
	/// Loop flag for each BGM clip, read by bgmPlay; only the last entry, index 17, plays once.
	/// </summary>
	public   bool[]  bgmloopf = new bool[18] {
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		false,
	};

	void Start () {
	}

	/// <summary>
	/// track must be a valid index for both bgmtrack and bgmloopf, or the array access throws.
	/// </summary>
	public void bgmPlay(int track, float vol){
		bgmSource.clip   = bgmtrack[track];
		bgmSource.volume = vol;
		bgmSource.loop   = bgmloopf[track];
		bgmSource.Play();
	}
	public void bgmVolC(float vol){
		bgmSource.volume = vol;
	}
	public void bgmStop(){
		bgmSource.Stop();
	}
	public bool bgmCheck(){
		return bgmSource.isPlaying;
	}
	public void sePlay(int track, float vol){
		// PlayOneShot lets effects overlap without cutting off each other or the BGM.
		seSource.PlayOneShot(setrack[track], vol);
	}
}
