/*
 * Loads the first sheet of the language asset once, at construction, into a key-to-text map;
 * unknown keys return null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.MasterData
{
	/// <summary>
	/// 文言マスター（MasterData/Language）
	/// </summary>
	public class BaseLanguageMaster
	{
		private Dictionary<string, string> texts = new Dictionary<string, string>();

		public BaseLanguageMaster()
		{
			foreach (var param in Resources.Load<Entity_Language>("MasterData/Language").sheets[0].list)
			{
				// A repeated key keeps the text of the last row.
				texts[param.key] = param.text;
			}
		}

		public string getText(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}
