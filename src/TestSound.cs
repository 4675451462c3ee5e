/*
 * Alternates between recording from the default microphone and playing it back at a raised pitch,
 * about five seconds each. Start waits one second and then begins a once-a-second Timer, which
 * counts time up to 5 and hands over to NTimer, which counts it back down to 0. OnGUI reacts to
 * the shared testing string, starting or ending the microphone to match it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class TestSound : MonoBehaviour
{
	public string testing;

	public bool recording = true;

	public int time;

	public int minFreq;

	public int maxFreq;

	public bool mic;

	public AudioSource myaudio;

	public int test;

	public virtual IEnumerator Start()
	{
		// Stores the frequency range of the default device; maxFreq is later the recording rate.
		Microphone.GetDeviceCaps(null, out minFreq, out maxFreq);
		myaudio = (AudioSource)GetComponent(typeof(AudioSource));
		yield return new WaitForSeconds(1f);
		testing = "recording";
		InvokeRepeating("Timer", 1f, 1f);
	}

	public virtual void Timer()
	{
		time = time + 1;
		if (time >= 5)
		{
			testing = "playing";
			recording = false;
			time = 5;
			// Only one counter runs at a time, so time goes 0→5, then 5→0, and repeats.
			CancelInvoke("Timer");
			InvokeRepeating("NTimer", 1f, 1f);
		}
	}

	public virtual void NTimer()
	{
		time = time - 1;
		if (time <= 0)
		{
			testing = "recording";
			recording = true;
			time = 0;
			CancelInvoke("NTimer");
			InvokeRepeating("Timer", 1f, 1f);
		}
	}

	public virtual void OnGUI()
	{
		// OnGUI can run several times a frame, so these checks keep Start and End from being
		// called again while the state is unchanged.
		if (!Microphone.IsRecording(null))
		{
			if (testing == "recording")
			{
				myaudio.clip = Microphone.Start(null, true, 20, maxFreq);
			}
		}
		else if (testing == "playing")
		{
			Microphone.End(null);
			// Playback at 1.5 times speed raises the pitch as well.
			myaudio.pitch = 1.5f;
			myaudio.Play();
		}
		GUI.Label(new Rect(10f, 10f, 100f, 100f), testing);
	}

	public virtual void Main()
	{
	}
}
