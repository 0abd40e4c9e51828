using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global, like the engine's: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and reads what the scripts log.</summary>
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Host.Reset();
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected void ClearLog()
	{
		log.GetStringBuilder().Clear();
	}

	protected static void Frames(int count, float deltaTime = 0.02f)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(deltaTime);
	}

	protected static void FramesUntil(Func<bool> done)
	{
		Scenes.PlayUntil(done);
		Assert.True(done());
	}

	/// <summary>An inactive object: its scripts wake once it is activated, after the scene's fields are set.</summary>
	protected static GameObject Hidden(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
