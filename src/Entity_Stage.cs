using System.Collections.Generic;
using UnityEngine;

public class Entity_Stage : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public int Id;
		public int Level;
		public int Route;
		public string ModelPath;
	}
}
