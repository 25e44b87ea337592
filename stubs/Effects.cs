// Stand-ins for the UI tween and particle scaler assets (third-party, not available here).
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>Plays over its duration, then raises onFinished.</summary>
	public class TweenMain : MonoBehaviour
	{
		public float duration = 0.3f;
		public UnityEvent onFinished = new UnityEvent();
		bool playing;
		float elapsed;

		public void PlayForward()
		{
			if (playing) return;
			playing = true;
			elapsed = 0;
		}

		void Update()
		{
			if (!playing) return;
			elapsed += Time.deltaTime;
			if (elapsed < duration) return;
			playing = false;
			onFinished.Invoke();
		}
	}
}

/// <summary>Scales the effect it sits on.</summary>
public class ParticleScaler : MonoBehaviour
{
	public float Scale
	{
		get { return transform.localScale.x; }
		set { transform.localScale = Vector3.one * value; }
	}
}
