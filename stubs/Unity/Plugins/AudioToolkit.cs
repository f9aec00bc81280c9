// Stand-in for the Audio Toolkit plug-in. Nothing is heard: Play returns a live AudioObject (on its own
// object, outside the scene, with an AudioSource that .audio and GetComponent<AudioSource>() reach),
// and the names played are kept for the start and tests. Logs nothing.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : Component
{
	public string audioID;

	internal static AudioObject Make(string audioID)
	{
		GameObject go = new GameObject("AudioObject " + audioID, true);
		go.AddComponent<AudioSource>();
		AudioObject ao = go.AddComponent<AudioObject>();
		ao.audioID = audioID;
		return ao;
	}

	public static float TransformPitch(float pitchSemiTones)
	{
		return Mathf.Pow(2f, pitchSemiTones / 12f);
	}
}

public static class AudioController
{
	// Audio ids played, oldest first (the last 200).
	public static List<string> Played = new List<string>();
	public static string LastPlayed;
	public static string CurrentMusic;


	public static AudioObject Play(string audioID)
	{
		LastPlayed = audioID;
		Played.Add(audioID);
		if (Played.Count > 200)
			Played.RemoveAt(0);
		return AudioObject.Make(audioID);
	}

	public static AudioObject PlayMusic(string audioID)
	{
		CurrentMusic = audioID;
		return AudioObject.Make(audioID);
	}

	public static bool StopMusic()
	{
		bool wasPlaying = CurrentMusic != null;
		CurrentMusic = null;
		return wasPlaying;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
	}

}
