/*
 * Builds a one-object scene from the command line: an AudioSource plus the named MonoBehaviour
 * script, wired to the source when it is a MicrophoneRepeat, then runs the engine.
 */
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Fewer than four arguments, or a type name that does not resolve, yields null and prints
		// usage.
		var script = args.Length < 4 ? null : Type.GetType(args[0]);
		if (script == null || !script.IsSubclassOf(typeof(MonoBehaviour)))
		{
			Console.Error.WriteLine("usage: SCRIPT HEARD.wav PLAYED.wav SECONDS [POWER]");
			return 2;
		}
		var gameObject = new GameObject();
		var source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		if (gameObject.AddComponent(script) is MicrophoneRepeat repeat)
		{
			repeat.audioSource = source;
			source.loop = true;
			repeat.power = args.Length > 4 ? float.Parse(args[4]) : 1;
		}
		Engine.Run(gameObject, float.Parse(args[3]), args[1], args[2]);
		return 0;
	}
}
