/*
 * Runs the same walk, work and stand cycle as the other path-following character, but only while
 * isLaughModel is false. A laugh model still sets up its path and state but never advances. Each
 * state's setup runs on the first frame after m_eState changes, and the timers add Time.deltaTime
 * against a randomized target.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
[RequireComponent(typeof(cs_PathControl))]
public class CharaWiz : CharaBase
{
    cs_PathControl path_control;

    /// <summary>
    /// When true, Update does nothing, so the state never leaves WALK and WALK's setup never runs.
    /// </summary>
    public bool isLaughModel;

    protected override void initialize()
    {
        m_eState = STATE.WALK;
        // Setting the previous state to MAX makes the first NormalAction call run WALK's setup.
        m_eStatePre = STATE.MAX;
        path_control = this.GetComponent<cs_PathControl>();
        path_control.Initialize(string.Format("path{0}", model_name));
    }

    private void Update()
    {
        // ノーマル
        if (!isLaughModel)
        {
            NormalAction();
        }
    }

    private void NormalAction()
    {
        AnimatorStateInfo stateInfo;
        bool bStateChange = false;
        // 状態が変わったか
        if (m_eStatePre != m_eState)
        {
            bStateChange = true;
            m_eStatePre = m_eState;
        }
        switch (m_eState)
        {
            // 徘徊
            case STATE.WALK:
                if (bStateChange == true)
                {
                    m_fTimer = 0.0f;
                    // Scales the inspector speed down by 0.0001, so the default 10 gives an
                    // addSpeed of 0.001.
                    path_control.addSpeed = SPEED * 0.0001f;
                    m_fTargetTimer = WALKING_TIME_BASE + Random.Range(0.0f, WALKING_TIME_RANGE);
                    stateInfo = animator.GetCurrentAnimatorStateInfo(0);

                    if (stateInfo.IsName(GetMotionName(STATE.WALK)) == true)
                    {
                    }
                    else
                    {
                        animator.SetTrigger("StartWalk");
                    }
                    path_control.bMove = true;
                }
                m_fTimer += Time.deltaTime;

                // The comparison is strict: the state changes on the first frame whose accumulated
                // time passes the target.
                if (m_fTargetTimer < m_fTimer)
                {
                    m_eState = STATE.WORK;
                }
                break;
            // 仕事
            case STATE.WORK:
                if (bStateChange == true)
                {
                    path_control.bMove = false;
                    m_fTimer = 0.0f;
                    m_fTargetTimer = WORKING_TIME_BASE + Random.Range(0.0f, WORKING_TIME_RANGE);
                    stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo.IsName(GetMotionName(STATE.WALK)) == true)
                    {
                        animator.SetTrigger("StartWork");
                    }
                }
                m_fTimer += Time.deltaTime;
                if (m_fTargetTimer < m_fTimer)
                {
                    m_eState = STATE.STAND;
                }
                break;
            // 待機
            case STATE.STAND:
                if (bStateChange == true)
                {
                    path_control.bMove = false;
                    stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                    // If the animator is not already walking, StartWalk is requested; the state
                    // then waits below for the animator to reach the walk state.
                    if (stateInfo.IsName(GetMotionName(STATE.WALK)) == false)
                    {
                        animator.SetTrigger("StartWalk");
                    }
                }

                // This check runs every frame, so STAND lasts until the animator state named
                // model_walk is current, however long that takes.
                stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(GetMotionName(STATE.WALK)) == true)
                {
                    m_eState = STATE.WALK;
                }
                break;
            case STATE.MAX:
                break;

        }
    }
}
}
