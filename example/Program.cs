// The host: does the engine player's part for the game's scripts. It registers the two scenes,
// starts the publish-check stand-in, loads Title and runs frames, reading a player's input from
// standard input, one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using jp.co.Fentatro.CQHandG.MasterData;

namespace CQHandG.Example
{
	public static class Host
	{
		/// <summary>Frames keep pace with the clock, as on a device (the game's timers use the wall clock).</summary>
		public static bool RealTime = true;

		public static void Main(string[] args)
		{
			Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CQHandG");
			using (StartPublishCheck())
			{
				Scenes.Register();
				UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
				Run(2);
				string line;
				while ((line = Console.ReadLine()) != null && Execute(line))
				{
				}
			}
		}

		/// <summary>Answers "1" at the check URLs that the GameSystem master names.</summary>
		public static PublishCheckServer StartPublishCheck()
		{
			var system = Resources.Load<GameSystemMaster>("MasterData/GameSystem");
			var ads = new Uri(system.adEnableCheckUrl);
			var movie = new Uri(system.adMovieEnableCheckUrl);
			return new PublishCheckServer(ads.GetLeftPart(UriPartial.Authority) + "/", new Dictionary<string, string> { { ads.AbsolutePath, "1" }, { movie.AbsolutePath, "1" } });
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++)
			{
				Engine.Tick();
				if (RealTime) Thread.Sleep(33);
			}
		}

		/// <summary>One command; false on quit.</summary>
		public static bool Execute(string line)
		{
			var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			switch (w[0])
			{
				case "quit":
					return false;
				case "wait":
					Run(float.Parse(w[1]));
					return true;
				case "tap":
					var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == w[1]);
					if (button == null) Console.WriteLine("no button " + w[1]);
					else button.OnPointerClick(new PointerEventData());
					break;
				case "hold":
				case "release":
					if (!Scenes.Holds.TryGetValue(w[1], out var press)) Console.WriteLine("no hold button " + w[1]);
					else if (w[0] == "hold") press.Key();
					else press.Value();
					break;
				case "drag":
					Drag(Object.FindObjectsOfType<ScrollRect>().First(s => s.name == w[1]), float.Parse(w[2]), float.Parse(w[3]));
					break;
				case "key":
					var key = w[1] == "A" ? KeyCode.A : KeyCode.D;
					Input.SetKey(key, true);
					Run(float.Parse(w[2]));
					Input.SetKey(key, false);
					break;
				case "tilt":
					Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0);
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("commands: wait S, tap NAME, hold NAME, release NAME, drag NAME DX DY, key A|D S, tilt X, show, quit");
					break;
			}
			Run(0);
			return true;
		}

		/// <summary>A finger pressed on the scroll view, moved by (dx, dy) and lifted.</summary>
		public static void Drag(ScrollRect view, float dx, float dy)
		{
			var e = new PointerEventData { pressPosition = Vector2.zero, position = Vector2.zero };
			view.OnBeginDrag(e);
			e.delta = new Vector2(dx, dy);
			e.position = e.delta;
			view.OnDrag(e);
			Engine.Tick();
			view.OnEndDrag(e);
		}

		/// <summary>What the screen shows: the active texts and buttons.</summary>
		public static void Show()
		{
			foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
			{
				Console.WriteLine("[text] " + text.name + ": " + text.text.Replace("\n", " / "));
			}
			foreach (var b in Object.FindObjectsOfType<Button>())
			{
				Console.WriteLine("[button] " + b.name + (b.interactable ? "" : " (off)"));
			}
		}
	}
}
