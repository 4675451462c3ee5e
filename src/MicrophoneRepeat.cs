/*
 * Streams the default microphone back through an AudioSource with a gain applied. Start opens a
 * looping one-second microphone clip and a separate one-second playback clip, and then each frame
 * Update copies the microphone buffer, scales it by power and writes it over the playback clip.
 */
using System;
using UnityEngine;

[Serializable]
public class MicrophoneRepeat : MonoBehaviour
{
	public AudioSource audioSource;
	public float power;

	private float[] samples;

	private AudioClip audioClip;

	public virtual void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// An empty device name selects the default microphone; the clip loops, so it always holds
		// the most recent second at 44100 Hz.
		audioClip = Microphone.Start(string.Empty, true, 1, 44100);
		audioSource.clip = AudioClip.Create(string.Empty, 44100, 1, 44100, false, false);
		audioSource.Play();
		samples = new float[audioClip.samples * audioClip.channels];
	}

	public virtual void Update()
	{
		audioClip.GetData(samples, 0);
		for (int i = 0; i < samples.Length; i++)
		{
			// Gain on each sample: power 2 turns 0.3 into 0.6, and power 0 gives silence.
			samples[i] = samples[i] * power;
		}
		audioSource.clip.SetData(samples, 0);
	}

	public virtual void Main()
	{
	}
}
