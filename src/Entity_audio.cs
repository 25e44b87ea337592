/// <summary>
/// Master asset of audio rows: id, type, group, clip name, path.
/// </summary>
public class Entity_audio : MasterEntity<Entity_audio.Param>
{
	[System.Serializable]
	public class Param
	{
		public int id;
		public int type;
		public string group;
		public string clipname;
		public string path;
	}
}
