/// <summary>
/// Master asset of collection items: each row's id, route, level, exp, name, before and after
/// stories and resource paths.
/// </summary>
public class Entity_CollectionItem : MasterEntity<Entity_CollectionItem.Param>
{
	[System.Serializable]
	public class Param
	{
		public int Id;
		public int Level;
		public int Route;
		public int Exp;
		public string ResourcePath;
		public string Name;
		public string BeforeStory;
		public string AfterStory;
		public string OdekakeResourcePath;
		public string BookObjectPath;
	}
}
