/*
 * Holds one collection item's master data row and answers story, model and completion questions
 * about it. The constructor copies the row's fields and casts the route number to the route enum.
 * Story text is stored as one string with pages separated by "##". The paged getters split it, and
 * the plain getters join the pages again with newlines. Models, the bookmark object and capture
 * paths come through the singleton initializer's resource manager. The stage and completion checks
 * compare the item against the current level and story route managers.
 */
using System;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using UnityEngine;

namespace jp.co.Fentatro.CQHandG.Game
{
/// <summary>
/// 楽譜の管理クラス
/// </summary>
public class CollectionItem : BaseCollectionItem
{
	// アイテムIDを持つ
    public int id;
	// 楽譜のレベル
    public int level;
	// どの物語から出る
    public StoryRouteManager.Route route;
	// prefab取得用のパス
    public string resourcePath;
	// 楽譜の名前
    public string name;
	// 物語テキスト
    public string beforeStory;
	// 物語テキスト
    public string afterStory;
	// 経験値
    public int exp;
	// お出かけ時表示するキャラのprefab取得用のパス
    public string odekakeResourcePath;
	// しおりの入ってるオブジェクトのprefab取得用のパス
	public string bookObjectPath;
	
    public CollectionItem(Entity_CollectionItem.Param item)
    {
        id = item.Id;
        level = item.Level;
        route = (StoryRouteManager.Route)item.Route;
        resourcePath = item.ResourcePath;
        name = item.Name;
        beforeStory = item.BeforeStory;
        afterStory = item.AfterStory;
        exp = item.Exp;
        odekakeResourcePath = item.OdekakeResourcePath;
        bookObjectPath = item.BookObjectPath;
    }

    static readonly string PageDelimiter = "##";
	// 物語テキスト取得
    public override string GetBeforeStory()
    {
        string[] stories = GetPagedBeforeStory();

        return String.Join("\n", stories);
    }
	
	// ページ数分のテキスト配列を取得
    public override string[] GetPagedBeforeStory()
    {
        string[] delimiter = new string[] { PageDelimiter };
        // Empty pages are dropped, so "A####B##" yields ["A", "B"] and GetBeforeStory returns
        // "A\nB".
        return beforeStory.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
    }
	
	// 物語テキスト取得
    public override string GetAfterStory()
    {
        string[] stories = GetPagedAfterStory();

        return String.Join("\n", stories);
    }

	// ページ数分のテキスト配列を取得
    public virtual string[] GetPagedAfterStory()
    {
        string[] delimiter = new string[] { PageDelimiter };
        return afterStory.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
    }
	
	// お出かけ シーン用にキャラクターのプレハブを読み込みます
    public override GameObject LoadModel(bool isOdekake)
    {
        // Falls back to the normal resource path when the call is not for an outing or when no
        // outing path is set.
        if (isOdekake && !String.IsNullOrEmpty(odekakeResourcePath))
        {
            return SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.LoadCharacter(odekakeResourcePath);
        }
        return SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.LoadCharacter(resourcePath);
    }
	
	// お出かけ シーン用にキャラのしおりを読み込みます
	public GameObject LoadBookObjectModel()
	{
		return SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.LoadResourceObject(bookObjectPath);
	}
	
	// このレベル、このルートで登場する楽譜か
    public override bool IsCurrentStageItem()
    {
        // True only when both the level and the route match the current ones.
        return level == SingletonMonoBehaviour<GameLevelManager>.Instance.Level && route == SingletonMonoBehaviour<StoryRouteManager>.Instance.storyRoute;
    }
	
	// 楽譜取得済み 
    public override bool IsCompleteItem()
    {
        // An item is complete when its route has been cleared. For route A only, it is also
        // complete after any clear at all, or when its level is below the current level, such as a
        // level 2 item at level 3.
        if (SingletonMonoBehaviour<StoryRouteManager>.Instance.IsClear(route))
        {
            return true;
        }

        if (route == StoryRouteManager.Route.A) {
            if(SingletonMonoBehaviour<StoryRouteManager>.Instance.clearCount > 0)
            {
                return true;
            }
            if(level < SingletonMonoBehaviour<GameLevelManager>.Instance.Level)
            {
                return true;
            }
        }
        
        return false;
    }

	// コレクション一覧シーンで使うキャプチャの画像パスを読み込みます
    public override string GetCapturePath(bool isComplete)
    {
        return isComplete ? SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.GetCompleteCollectionItemCapturePath(id)
                          : SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.GetNotCompleteCollectionItemCapturePath(id);
    }

	// LoadModel
	public override GameObject LoadModel() {
		return null;
	}
	
	/// <summary>
	/// These overridden properties read and write the same public fields the constructor fills.
	/// </summary>
	public override int Level{
		get{return level;}
		set{level = value;}
	}
	
	public override StoryRouteManager.Route Route{
		get{return route;}
		set{route = value;}
	}

	public override int Exp{
		get{return exp;}
		set{exp = value;}
	}
	
	public override int Id{
		get{return id;}
		set{id = value;}
	}
    public override string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
}
}
