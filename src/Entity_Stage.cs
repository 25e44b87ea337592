/// <summary>
/// Master asset of stage rows: id, level, route and model path.
/// </summary>
public class Entity_Stage : MasterEntity<Entity_Stage.Param>
{
	[System.Serializable]
	public class Param
	{
		public int Id;
		public int Level;
		public int Route;
		public string ModelPath;
	}
}
