/// <summary>
/// Master asset of text rows, each pairing a key with its text.
/// </summary>
public class Entity_Language : MasterEntity<Entity_Language.Param>
{
	[System.Serializable]
	public class Param
	{
		public string key;
		public string text;
	}
}
