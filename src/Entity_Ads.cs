/// <summary>
/// Master asset of ad rows: controller id with iOS and Android ids.
/// </summary>
public class Entity_Ads : MasterEntity<Entity_Ads.Param>
{
	[System.Serializable]
	public class Param
	{
		public string controllerId;
		public string iOSId;
		public string androidId;
	}
}
