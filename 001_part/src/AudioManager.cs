/*
 * Plays game sounds through the object's single AudioSource, choosing the clip by a numeric id. It
 * also lets a pause menu suspend that source and start it again later.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip start;
	public AudioClip bump;
	public AudioClip coin;
	public AudioClip door;
	public AudioClip fan;
	public AudioClip laser;
	public AudioClip finished;
	public AudioClip falling;
	public AudioClip jump;
	public AudioClip mine;
	public AudioClip powerUp;
	public AudioClip powerUpA;
	
	/// <summary>
	/// Set only when Pause actually stopped a playing clip, so Resume does not start a sound that
	/// had already ended.
	/// </summary>
	private bool resume;
	
	/// <summary>
	/// Ids 1 to 12 map to the clips in field order, and any other id is ignored. Assigning a clip
	/// replaces whatever the source was playing.
	/// </summary>
	public void PlayAudio(int id) {
		
		switch(id) {
			
		case 1:
			audio.clip = start;
			audio.Play();
			break;
			
		case 2:
			audio.clip = bump;
			audio.Play();
			break;
			
		case 3:
			audio.clip = coin;
			audio.Play();
			break;
			
		case 4:
			audio.clip = door;
			audio.Play();
			break;
			
		case 5:
			audio.clip = fan;
			audio.Play();
			break;
			
		case 6:
			audio.clip = laser;
			audio.Play();
			break;
			
		case 7:
			audio.clip = finished;
			audio.Play();
			break;
			
		case 8:
			audio.clip = falling;
			audio.Play();
			break;
			
		case 9:
			audio.clip = jump;
			audio.Play();
			break;
			
		case 10:
			audio.clip = mine;
			audio.Play();
			break;
			
		case 11:
			audio.clip = powerUp;
			audio.Play();
			break;
			
		case 12:
			audio.clip = powerUpA;
			audio.Play();
			break;
			
		} // end switch
		
	} // end PlayAudio
	
	public void Pause() {
		
		if(audio.isPlaying) {
			resume = true;
			audio.Pause();
		}

	}
	
	public void Resume() {
		
		if(resume) {
			resume = false;
			audio.Play();
		}
	}
}
