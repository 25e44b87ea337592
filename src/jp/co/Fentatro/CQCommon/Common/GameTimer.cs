/*
 * Wall-clock timer that leaves out paused spans: time marks the start, suspendedSeconds adds up
 * finished pauses, and while suspended the reading stays frozen at suspendedAt.
 */
using System;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// 開始時刻からの経過秒（中断していた時間を除く）
	/// </summary>
	[Serializable]
	public class GameTimer
	{
		public DateTime time = DateTime.Now;
		public double suspendedSeconds;
		public bool suspended;
		public DateTime suspendedAt;

		public double GetTotalSeconds()
		{
			DateTime now = suspended ? suspendedAt : DateTime.Now;
			// Started 100 s ago with one finished 30 s pause: 100 − 30 = 70 seconds.
			return (now - time).TotalSeconds - suspendedSeconds;
		}

		public bool IsSuspend()
		{
			return suspended;
		}

		public void Suspend()
		{
			if (suspended)
			{
				return;
			}
			suspended = true;
			suspendedAt = DateTime.Now;
		}

		public void Resume()
		{
			if (!suspended)
			{
				return;
			}
			suspended = false;
			suspendedSeconds += (DateTime.Now - suspendedAt).TotalSeconds;
		}

		public void ResetTimer()
		{
			time = DateTime.Now;
			suspendedAt = time;
			suspendedSeconds = 0;
		}
	}
}
