/*
 * Spawns the soul container effect under this object on Start and sizes it by level progress. The
 * scale is current experience divided by the maximum, so 30 of 120 gives 0.25. It stays 0 when
 * either value is zero or less. Enabled and DisEnabled toggle the spawned effect, so Init must
 * have run before either is called.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
/// <summary>
/// かまどうの状態を管理するスクリプト
/// </summary>
public class BrazierController : MonoBehaviour {

    [SerializeField]
    private GameObject soulContainer;
    private GameObject _obj;

    void Start()
    {
        Init();
        var current = SingletonMonoBehaviour<GameLevelManager>.Instance.CurrentExp;
        var fullval = SingletonMonoBehaviour<GameLevelManager>.Instance.MaxExp;

        float scale = 0.0f;

        if (current > 0 && fullval > 0)
        {
            scale = (float)current / (float)fullval;
        }
        SetScale(scale);
    }

    /// <summary>
    /// かまどうのエフェクトを作る
    /// </summary>
    public void Init()
    {
        _obj = (GameObject)Instantiate(soulContainer, new Vector3(0, 1, 0), Quaternion.identity);
        _obj.transform.SetParent(this.transform, true);
    }

    /// <summary>
    /// エフェクトのサイズを変更
    /// </summary>
    public void SetScale(float scale)
    {
        // Nothing changes when no child has a ParticleScaler.
        var component = this.gameObject.GetComponentInChildren<ParticleScaler>();
        if (component != null)
        {
            component.Scale = scale;
        }
    }

    public void DisEnabled() {
        _obj.SetActive (false);
    }

    public void Enabled() {
        _obj.SetActive (true);
    }
}
}
