using UnityEngine;

/// <summary>
/// Asset listing the parameters of one AnimatorController by kind and name hash.
/// </summary>
public class AnimatorParameter: ScriptableObject
{
	/// <summary>
	/// 参照するRuntimeAnimatorController
	/// </summary>
	[SerializeField]
	RuntimeAnimatorController animatorController;

	/// <summary>
	/// 登録されているパラメータ情報のリスト
	/// </summary>
	public AnimatorParameterInfo[] parameterInfos;
	
	/// <summary>
	/// One parameter entry; hashName holds the hashed name rather than the string, and type NONE
	/// means no kind was set.
	/// </summary>
	[System.Serializable]
	public struct AnimatorParameterInfo
	{
		/// <summary>
		/// パラメータの種別
		/// </summary>
		public enum ParameterType
		{
			/// <summary>
			/// 未指定
			/// </summary>
			NONE,
			/// <summary>
			/// bool
			/// </summary>
			BOOL,
			/// <summary>
			/// float
			/// </summary>
			FLOAT,
			/// <summary>
			/// int
			/// </summary>
			INT,
			/// <summary>
			/// trigger
			/// </summary>
			TRIGGER
		}
		
		/// <summary>
		/// パラメータの種別
		/// </summary>
		public ParameterType type;
		
		/// <summary>
		/// パラメータ名のハッシュ値
		/// </summary>
		public int hashName;
	}
}
