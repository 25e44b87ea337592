// Stand-in for the iTween asset (third-party, not available here): named paths and points on them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A named path, registered while enabled.</summary>
public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() { paths[pathName.ToLower()] = this; }

	void OnDisable() { paths.Remove(pathName.ToLower()); }

	public static Vector3[] GetPath(string requestedName)
	{
		return paths.TryGetValue(requestedName.ToLower(), out var path) ? path.nodes.ToArray() : null;
	}

	internal static void Clear() { paths.Clear(); }
}

public static class iTween
{
	/// <summary>The point at that fraction (0..1) of the path's length, along straight segments.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = Mathf.Clamp01(percent) * total;
		for (int i = 1; i < path.Length; i++)
		{
			float segment = Vector3.Distance(path[i - 1], path[i]);
			if (left <= segment && segment > 0) return Vector3.Lerp(path[i - 1], path[i], left / segment);
			left -= segment;
		}
		return path[path.Length - 1];
	}
}
