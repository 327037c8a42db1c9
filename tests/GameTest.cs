using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, from a fresh state, with the server stand-in on loopback
/// reached through http_proxy, and keeps what the game printed.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>The game's static state as it is before any start.</summary>
	private static readonly (FieldInfo field, object value)[] _Statics = typeof(GameModel).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t =>
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		})
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToArray();
	private static readonly WebApplication _Server = StartServer();
	private static readonly HttpClient _Client = new HttpClient();
	private readonly TextWriter _Console = Console.Out;
	private readonly StringWriter _Output = new StringWriter();
	protected readonly string PrefsFile = Path.GetTempFileName();

	private static WebApplication StartServer()
	{
		var app = ServerApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
		app.Start();
		Environment.SetEnvironmentVariable("http_proxy", app.Urls.First());
		return app;
	}

	protected GameTest()
	{
		File.Delete(PrefsFile);
		_Server.Services.GetRequiredService<Dictionary<string, List<(string name, string country, int score)>>>().Clear();
		foreach (var (field, value) in _Statics) field.SetValue(null, value);
		Console.SetOut(_Output);
	}

	public void Dispose()
	{
		Console.SetOut(_Console);
		File.Delete(PrefsFile);
	}

	/// <summary>Starts the game with the ad config the server answers, and the application code of the build.</summary>
	protected void Start(string adConfig = "0", string applicationCode = "ad", string country = "Other")
	{
		_Server.Configuration["AdConfig"] = adConfig;
		_Server.Configuration["Country"] = country;
		Scenes.ApplicationCode = applicationCode;
		Host.Start(PrefsFile);
	}

	/// <summary>Stores a value as an earlier start would have.</summary>
	protected void Saved(string key, int value)
	{
		Engine.Reset(PrefsFile);
		PlayerPrefs.SetInt(key, value);
	}

	protected void Run(params string[] commands)
	{
		foreach (var command in commands) Assert.True(Host.Run(command), command);
	}

	/// <summary>A score on a board of the server, as another player's submission would leave it.</summary>
	protected static void Posted(int board, string name, string country, int score) =>
		_Client.GetStringAsync(ScoreScene.GetScoreLink(board) + "&Name=" + name + "&Country=" + country + "&Score=" + score).Wait();

	protected string Printed => _Output.ToString().Replace("\r", "");

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name && !o.destroyed);

	protected string Screen => string.Join("\n", Engine.Screen);

	/// <summary>Waits up to ten seconds of game time for the screen to show the text.</summary>
	protected void WaitFor(string shown)
	{
		for (int i = 0; i < 100 && !Screen.Contains(shown); i++) Run("wait 0.1");
		Assert.Contains(shown, Screen);
	}

	/// <summary>Past the splash, with no ads: the sound prompt answered OK, on the main menu.</summary>
	protected void ToMenu()
	{
		Run("wait 3.5", "tap 132 475", "wait 0.2");
	}

	/// <summary>From the menu, through the level picker, into a game of the mode: 1 Classic, 2 Time Attack, 3 Goal Attack.</summary>
	protected void Play(int mode)
	{
		Run("tap 240 270", "tap 240 " + (187 + 55 * (mode - 1)), "wait 1.5");
	}
}
