using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CQHandG.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQHandG.Game;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CQHandG.Tests
{
	/// <summary>A fresh player each test: the host's scenes, a new data folder, frames as fast as they go.</summary>
	public abstract class GameTest : IDisposable
	{
		static readonly PublishCheckServer server = Host.StartPublishCheck();
		static readonly Dictionary<string, string> answers = (Dictionary<string, string>)typeof(PublishCheckServer).GetField("answers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
		readonly TextWriter console = Console.Out;
		readonly StringWriter log = new StringWriter();
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "cqhandg-test-" + Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Console.SetOut(log);
			Host.RealTime = false;
			SetAnswers("1", "1");
			Launch();
		}

		public void Dispose()
		{
			Console.SetOut(console);
			Assert.Empty(Engine.Exceptions);
		}

		protected static void SetAnswers(string ads, string movie)
		{
			lock (answers)
			{
				answers["/ads"] = ads;
				answers["/admovie"] = movie;
			}
		}

		/// <summary>Starts the app again (same saved data), without loading a scene.</summary>
		protected void Launch()
		{
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			Scenes.Register();
		}

		protected string Log { get { return log.ToString(); } }

		protected static int Count(string text, string part) { return (text.Length - text.Replace(part, "").Length) / part.Length; }

		protected static void Load(string scene)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			Engine.Tick(2);
		}

		protected static InGameSceneManager InGame()
		{
			Load("Title");
			Load("InGame");
			return Object.FindObjectOfType<InGameSceneManager>();
		}

		/// <summary>A host command; a tap must find its button on screen.</summary>
		protected static void Do(string command)
		{
			if (command.StartsWith("tap ")) Assert.NotNull(Button(command.Substring(4)));
			Host.Execute(command);
		}
		protected static void Wait(float seconds) { Host.Run(seconds); }

		/// <summary>Frames until the condition holds (for answers from the publish-check server).</summary>
		protected static void WaitFor(Func<bool> condition)
		{
			var clock = Stopwatch.StartNew();
			while (!condition() && clock.Elapsed.TotalSeconds < 10)
			{
				Engine.Tick();
				Thread.Sleep(2);
			}
			Assert.True(condition());
		}

		protected static GameObject Find(string path) { return GameObject.Find(path); }
		protected static Button Button(string name) { return Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name); }
		protected static T Field<T>(object target, string name) { return (T)Engine.Field(target.GetType(), name).GetValue(target); }
		protected static GameObject Holder(string name) { return Find("Stage/" + name); }

		/// <summary>Gives the exp that this level needs and plays the evolution through.</summary>
		protected static void LevelUp()
		{
			GameLevelManager.Instance.AddExp(GameLevelManager.Instance.MaxExp);
			Wait(12);
		}

		/// <summary>From level 1 on route A: up to level 5 and through the route choice.</summary>
		protected static void ChooseRoute(string routeButton)
		{
			for (int i = 0; i < 3; i++)
			{
				LevelUp();
				Do("tap CloseEvolutionInfo");
			}
			LevelUp();
			Do("tap CloseStory");
			Do("tap " + routeButton);
			Do("tap CloseEvolutionInfo");
		}
	}
}
