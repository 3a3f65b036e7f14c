/*
 * Keeps one music object alive across scene loads; Initialize plays it at half volume.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicPlayer : MonoBehaviour
{

	public void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
   public void Initialize()
   {
		audio.volume = 0.5f;
		audio.Play();
   }
   
   public void Destroy()
   {
		Destroy(this.gameObject);
   }
}
