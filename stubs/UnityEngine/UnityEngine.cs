// A plain stand-in for the Unity engine, which does not run here: only the members that src/ and
// example/ call. The microphone hears a WAV file, the audio sources play into one, labels are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NAudio.Wave;

namespace UnityEngine
{
	public class GameObject
	{
		internal List<Component> components = new List<Component>();

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component
	{
		internal GameObject gameObject;

		public Component GetComponent(Type type)
		{
			// First throws when no component matches, unlike Unity's GetComponent, which returns
			// null.
			return gameObject.components.First(type.IsInstanceOfType);
		}
	}

	public class MonoBehaviour : Component
	{
		internal Dictionary<string, float[]> invokes = new Dictionary<string, float[]>();

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes[methodName] = new[] { Engine.time + time, repeatRate };
		}

		public void CancelInvoke(string methodName)
		{
			invokes.Remove(methodName);
		}

		internal object Call(string methodName)
		{
			// GetMethod with only a name finds public methods alone, so a private Start, Update or
			// OnGUI is never called here, unlike Unity, which calls them whatever their access.
			return GetType().GetMethod(methodName)?.Invoke(this, null);
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored here, whereas Unity adds the required component when the
		/// script is added.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class GUI
	{
		internal static string last;

		public static void Label(Rect position, string text)
		{
			if (text != last)
			{
				Console.WriteLine($"{Engine.time:0.00}s {text}");
			}
			last = text;
		}
	}

	public class AudioClip
	{
		internal float[] data;

		public int samples, channels, frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { data = new float[lengthSamples * channels], samples = lengthSamples, channels = channels, frequency = frequency };
		}

		public void GetData(float[] data, int offsetSamples)
		{
			Array.Copy(this.data, offsetSamples, data, 0, data.Length);
		}

		public void SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, this.data, offsetSamples, data.Length);
		}
	}

	public class AudioSource : Component
	{
		private AudioClip playing;

		private double position;

		public AudioClip clip;

		public float pitch = 1;

		public bool loop;

		public void Play()
		{
			playing = clip;
			position = 0;
		}

		internal float Next()
		{
			if (playing == null || playing != clip)
			{
				return 0;
			}
			float sample = clip.data[(int)position];
			position += pitch * clip.frequency / 44100.0;
			if (position >= clip.samples)
			{
				position -= clip.samples;
				playing = loop ? clip : null;
			}
			return sample;
		}
	}

	public static class Microphone
	{
		internal static float[] heard;

		internal static int rate;

		private static AudioClip recording;

		private static long start, written;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			// The loop argument is ignored: Record always wraps around the clip, whereas Unity
			// with loop false stops recording once the clip is full.
			recording = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false, false);
			start = written = (long)Engine.frame * frequency / 60;
			return recording;
		}

		public static void End(string deviceName)
		{
			recording = null;
		}

		public static bool IsRecording(string deviceName)
		{
			return recording != null;
		}

		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
		{
			minFreq = maxFreq = rate;
		}

		internal static void Record()
		{
			for (; recording != null && written < (long)Engine.frame * recording.frequency / 60; written++)
			{
				long i = written * rate / recording.frequency;
				recording.data[(written - start) % recording.samples] = i < heard.Length ? heard[i] : 0;
			}
		}
	}

	public static class Engine
	{
		internal static int frame;

		internal static float time => frame / 60f;

		public static void Run(GameObject gameObject, float seconds, string heardWav, string playedWav)
		{
			using (var reader = new WaveFileReader(heardWav))
			{
				Microphone.rate = reader.WaveFormat.SampleRate;
				Microphone.heard = new float[reader.SampleCount];
				reader.ToSampleProvider().ToMono().Read(Microphone.heard, 0, Microphone.heard.Length);
			}
			Microphone.End(null);
			GUI.last = null;
			var behaviours = gameObject.components.OfType<MonoBehaviour>().ToList();
			var sources = gameObject.components.OfType<AudioSource>().ToList();
			var coroutines = new List<(IEnumerator routine, float until)>();
			using var writer = new WaveFileWriter(playedWav, new WaveFormat(44100, 16, 1));
			for (frame = 0; frame < seconds * 60; frame++)
			{
				Microphone.Record();
				foreach (var behaviour in behaviours)
				{
					if (frame == 0 && behaviour.Call("Start") is IEnumerator routine)
					{
						Resume(routine);
					}
				}
				behaviours.ForEach(behaviour => behaviour.Call("Update"));
				foreach (var coroutine in coroutines.Where(coroutine => coroutine.until <= time).ToList())
				{
					coroutines.Remove(coroutine);
					Resume(coroutine.routine);
				}
				foreach (var behaviour in behaviours)
				{
					foreach (var invoke in behaviour.invokes.Where(invoke => invoke.Value[0] <= time).ToList())
					{
						invoke.Value[0] += invoke.Value[1];
						behaviour.Call(invoke.Key);
					}
				}
				behaviours.ForEach(behaviour => behaviour.Call("OnGUI"));
				for (int i = 0; i < 735; i++)
				{
					writer.WriteSample(sources.Sum(source => source.Next()));
				}
			}

			void Resume(IEnumerator routine)
			{
				if (routine.MoveNext())
				{
					coroutines.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
				}
			}
		}
	}
}
