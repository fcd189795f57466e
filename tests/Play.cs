using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scenes as the host does, with the host's typed commands, a PlayerPrefs file of the tests' own and
/// a score server on a free port.
/// </summary>
static class Play {
	static StringWriter log = new StringWriter();
	public static readonly string ScoreUrl;

	static Play() {
		PlayerPrefs.Use(Path.GetTempFileName());
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Task.Run(() => ScoreServer.Program.Main(new[] { port.ToString() }));
		ScoreUrl = "http://localhost:" + port + "/";
		Environment.SetEnvironmentVariable("SCOREBOARD_URL", ScoreUrl);
		for (int i = 0; i < 50 && new WWW(ScoreUrl).error != null; i++) {
			System.Threading.Thread.Sleep(100);
		}
	}

	/// <summary>
	/// Loads the scene as a new run of the host would, with the rows' generator at its first draw.
	/// </summary>
	public static void Start(string scene) {
		BlockLine.rd = new System.Random(1234);
		log = new StringWriter();
		Console.SetOut(log);
		Engine.quit = false;
		Time.timeScale = 1;
		Host.Start(scene);
	}

	/// <summary>
	/// The game with the spikes taken away, once the player has landed.
	/// </summary>
	public static void StartGame() {
		Start("Game");
		GameObject.Find("Espinho").SetActive(false);
		Do("wait 0.5");
	}

	public static OTAnimatingSprite Player {
		get { return Get<OTAnimatingSprite>("Player"); }
	}

	public static bool Do(params string[] commands) {
		return commands.All(Host.Command);
	}

	public static string Log {
		get { return log.ToString(); }
	}

	public static T Get<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static int Count(string name) {
		return Engine.Objects.Count(o => o.name == name);
	}
}
