/*
 * Base for path-walking characters: it holds the shared state fields and the timing and speed
 * tuning, and it builds animator state names from the model name. Start runs Initialize, which
 * logs errors for an empty model name or for a motion table whose length differs from STATE.MAX.
 * It then fetches the Animator and calls the subclass's initialize hook.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
[RequireComponent(typeof(Animator))]
public abstract class CharaBase : TargetController
{
    public enum STATE
    {
        WALK,
        CROUCH,
        WORK,
        STAND, 

        /// <summary>
        /// MAX counts the real states; the subclasses also use it as the "no previous state"
        /// marker.
        /// </summary>
        MAX
    }

    /// <summary>
    /// モファリエのモデル名
    /// </summary>
    public string model_name;

    // ガーテル用
    public STATE m_eState;
    public STATE m_eStatePre;

    /// <summary>
    /// 各動作用のパラメータ
    /// </summary>
    [Range(0.0f, 10.0f)]
    [SerializeField]
    protected float WALKING_TIME_BASE = 3.0f;
    [Range(0.0f, 10.0f)]
    [SerializeField]
    protected float WALKING_TIME_RANGE = 3.0f;
    [Range(0.0f, 10.0f)]
    [SerializeField]
    protected float WORKING_TIME_BASE = 5.0f;
    [SerializeField]
    [Range(0.0f, 10.0f)]
    protected float WORKING_TIME_RANGE = 3.0f;
    protected const float WORKING_TIME = 10.0f;

    [Range(0.0f, 100.0f)]
    [SerializeField]
    protected float SPEED = 10.0f;

    protected float m_fTimer;
    protected float m_fTargetTimer;

    protected Animator animator;

    protected string[] MotionName = new string[] { "walk", 
        "crouch",
        "work", "stand" 
    };

    // 開始
    private void Start()
    {
        Initialize();
    }

    // モーション名称取得
    public string GetMotionName(STATE _eState)
    {
        // Joins the model name and the motion name with an underscore, so model "a" with
        // STATE.WORK gives "a_work"; the MotionName order must match the STATE enum.
        return string.Format("{0}_{1}", model_name, MotionName[(int)_eState]);
    }

    // 初期化
    private void Initialize()
    {
        // 名称確認
        if (model_name.Equals(string.Empty) == true) { Debug.LogError("Please set model name!"); }
        // アニメ名称確認
        if (MotionName.Length != (int)STATE.MAX) { Debug.LogError("Please set MotionName!"); }

        // コンポーネント取得
        animator = this.GetComponent<Animator>();

        initialize();
    }

    protected abstract void initialize ();
}
}
