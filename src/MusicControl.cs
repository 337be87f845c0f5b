/*
 * Plays four music clips on four non-positional AudioSources that are all started together, and
 * switches between them by muting every source but one. setTrack switches at once. playTrack only
 * records a request, which Update applies when the current source stops; otherwise Update restarts
 * the current source so it repeats.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

    public enum track {none, track1, track2, track3, track4};
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	public AudioClip clip4;
	
	private AudioSource track1;
	private AudioSource track2;
	private AudioSource track3;
	private AudioSource track4;
	
	private AudioSource currentTrack;
	
	public track playingTrack = track.track1;
	
	private track requestedTrack;
	

	public void playTrack (track playTrack) {
		this.requestedTrack = playTrack;
	}
	
	public void setTrack (track playTrack) {
		track1.volume = 0;
		track2.volume = 0;
		track3.volume = 0;
		track4.volume = 0;
		switch (playTrack){
		
		case track.track1:
			track1.volume = 1;
			currentTrack = track1;
			break;
		case track.track2:
			track2.volume = 1;
			currentTrack = track2;
			break;
		case track.track3:
			track3.volume = 0.65f;
			currentTrack = track3;
			break;
		case track.track4:
			track4.volume = 1;
			currentTrack = track4;
			break;	
		}
		// Clearing the request stops later track ends from applying it again, so the new track
		// just repeats.
		requestedTrack = track.none;
	}
	
	// Use this for initialization
	void Start () {
		track1 = gameObject.AddComponent<AudioSource>();
		track2 = gameObject.AddComponent<AudioSource>();
		track3 = gameObject.AddComponent<AudioSource>();
		track4 = gameObject.AddComponent<AudioSource>();
		
		track1.clip = clip1;
		track2.clip = clip2;
		track3.clip = clip3;
		track4.clip = clip4;
		
		// Infinite min and max distance, together with a zero pan level, make the music play the
		// same wherever the listener is; priority 0 is the highest voice priority.
		track1.maxDistance = track1.minDistance = float.PositiveInfinity;
		track2.maxDistance = track2.minDistance = float.PositiveInfinity;
		track3.maxDistance = track3.minDistance = float.PositiveInfinity;
		track4.maxDistance = track4.minDistance = float.PositiveInfinity;
		track1.priority = 0;
		track2.priority = 0;
		track3.priority = 0;
		track4.priority = 0;
		track1.panLevel = 0;
		track2.panLevel = 0;
		track3.panLevel = 0;
		track4.panLevel = 0;
		
		currentTrack = track1;
		// All four sources start together, but only track1 is audible, because the others are
		// muted straight after Play.
		track1.Play();
		track2.Play();
		track2.volume = 0;
		track3.Play();
		track3.volume = 0;
		track4.Play();
		track4.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Because of the isPlaying check, a request made through playTrack waits until the current
		// source stops.
		if (!currentTrack.isPlaying) {
		    if (requestedTrack == track.none) {
		        currentTrack.Play();
		    } else {
		        setTrack(requestedTrack);
		    }
		}
	}
}
