/*
 * Runs Program.Main end to end: Play writes twelve seconds of a 44.1 kHz sine tone as the heard
 * WAV, runs the script, and returns the played samples for checks within 0.001.
 */
using System;
using System.IO;
using NAudio.Wave;
using Xunit;

public class JobTests
{
	private static float Tone(long n)
	{
		return 0.5f * MathF.Sin(n * 0.06f);
	}

	private static float[] Play(string[] args)
	{
		string heard = Path.GetTempFileName(), played = Path.GetTempFileName();
		using (var writer = new WaveFileWriter(heard, new WaveFormat(44100, 16, 1)))
		{
			for (int n = 0; n < 44100 * 12; n++)
			{
				writer.WriteSample(Tone(n));
			}
		}
		Assert.Equal(0, Program.Main([args[0], heard, played, .. args[1..]]));
		using var reader = new WaveFileReader(played);
		var samples = new float[reader.SampleCount];
		reader.ToSampleProvider().Read(samples, 0, samples.Length);
		return samples;
	}

	[Fact]
	public void MicrophoneRepeatEchoesASecondLaterTimesPower()
	{
		var played = Play(["MicrophoneRepeat", "3", "0.25"]);
		for (int n = 0; n < played.Length; n++)
		{
			// The first second is silent; after that each sample is the tone heard one second
			// earlier, scaled by the power 0.25.
			Assert.Equal(n < 44100 ? 0 : 0.25f * Tone(n - 44100), played[n], 0.001f);
		}
	}

	[Theory]
	[InlineData("sound")]
	[InlineData("TestSound")]
	public void RecordsFiveSecondsThenPlaysThemAtPitchOneAndAHalf(string script)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		var played = Play([script, "12"]);
		Assert.Equal("1.00s recording\n6.00s playing\n11.00s recording\n", output.ToString());
		for (int n = 0; n < played.Length; n++)
		{
			int k = n - 264600;
			// Playback starts at 6 s, sample 264600; each output step advances 1.5 source samples,
			// so output k is tone sample 44100 + 1.5k, and 147000 outputs span 220500 samples, the
			// five recorded seconds.
			Assert.Equal(k < 0 || k >= 147000 ? 0 : Tone(44100 + k * 3 / 2), played[n], 0.001f);
		}
	}

	[Fact]
	public void UsageExitsTwo()
	{
		Assert.Equal(2, Program.Main(["sound", "heard.wav", "played.wav"]));
		Assert.Equal(2, Program.Main(["Program", "heard.wav", "played.wav", "1"]));
	}
}
