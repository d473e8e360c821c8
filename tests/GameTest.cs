using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player anew, as a new run would, on its own empty PlayerPrefs file, and
// reads what it logs.
public abstract class GameTest : IDisposable {
	private static readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	static GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "playerprefs-tests-" + Environment.ProcessId + ".txt"));
	}

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		// A new run starts with an empty scene history.
		typeof(ApplicationController).GetField("lastScenes", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ArrayList());
		Console.SetOut(log);
	}

	// The player logs what a script throws and goes on; no test may leave such a line.
	public void Dispose() {
		Console.SetOut(console);
		Assert.DoesNotContain("Exception:", log.ToString());
	}

	protected static string Start(string scene = "Home") => Player.Start(scene);

	protected static string Do(string command) => Player.Command(command);

	protected static T Find<T>() => Engine.Active<T>().First();
}
