// Each test runs the real scenes on a clean engine with its own fresh data folder, one at a time.
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "arrows-" + Guid.NewGuid().ToString("N"));
	protected StringWriter Log;

	protected Game() { Launch(); }

	// Starts the game as the phone would, keeping the data folder of an earlier launch.
	protected void Launch()
	{
		Player.Reset(Data);
		Player.Out = Log = new StringWriter();
		Program.Register();
		Player.LoadScene("_1_Init");
	}

	// Launches and waits on the main screen.
	protected void Home()
	{
		Player.Wait(12);
		Assert.NotNull(Player.Find("Canvas/MainScene"));
	}

	protected static GameObject Find(string path) { return Player.Find(path); }
	protected static T Get<T>(string path) { GameObject go = Player.Find(path); Assert.True(go != null, "no active " + path); return go.GetComponent<T>(); }
	protected static void Do(params string[] commands) { foreach (string c in commands) Player.Command(c); }

	public void Dispose()
	{
		Player.Out = Console.Out;
		Assert.Empty(Player.Errors);
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}
}
