/*
 * Records a short clip from the default microphone and plays it back faster, in a repeating cycle.
 * Start reads the device's frequency range, waits one second, sets testing to "recording" and
 * starts Timer once a second. Timer counts time up to 5, then sets "playing" and switches to
 * NTimer, which counts down to 0 and switches back. OnGUI polls testing and starts or stops the
 * microphone to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class sound : MonoBehaviour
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
		// maxFreq, read here, sets the sample rate of each recording.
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
		if (!Microphone.IsRecording(null))
		{
			if (testing == "recording")
			{
				// A 20-second looping buffer, of which about five seconds get filled before
				// playback.
				myaudio.clip = Microphone.Start(null, true, 20, maxFreq);
			}
		}
		else if (testing == "playing")
		{
			// Ending the microphone leaves the recorded audio in myaudio.clip, which is then
			// played.
			Microphone.End(null);
			myaudio.pitch = 1.5f;
			myaudio.Play();
		}
		GUI.Label(new Rect(10f, 10f, 100f, 100f), testing);
	}

	public virtual void Main()
	{
	}
}
