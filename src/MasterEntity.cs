using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A generated master data asset: sheets of rows of TParam.
/// </summary>
public class MasterEntity<TParam> : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public string name = string.Empty;
		public List<TParam> list = new List<TParam>();
	}
}
