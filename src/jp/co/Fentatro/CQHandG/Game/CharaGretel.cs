/*
 * Drives a character through a repeating walk, work and stand cycle on its path, one Update at a
 * time. Each state runs its setup only on the first frame after m_eState changes, found by
 * comparing it with m_eStatePre. It then adds Time.deltaTime toward a random target duration.
 * Walking moves the character along the path, while work and stand stop it. Stand waits until the
 * animator reports the walk state before walking again.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
[RequireComponent(typeof(cs_PathControl))]
public class CharaGretel : CharaBase
{
    cs_PathControl path_control;

    protected override void initialize()
    {
        m_eState = STATE.WALK;
        // MAX differs from WALK, so the first Update treats WALK as newly entered and runs its
        // setup.
        m_eStatePre = STATE.MAX;
        path_control = this.GetComponent<cs_PathControl>();
        // The path name is "path" followed by the model name, so model "g" uses "pathg".
        path_control.Initialize(string.Format("path{0}", model_name));

    }

    private void Update()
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
                path_control.addSpeed = SPEED * 0.0001f;
                // The duration is the base plus a random extra, so base 3 with range 3 gives
                // between 3 and 6 seconds.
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
                // The work trigger fires only when the animator is still in the walk state.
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
                if (stateInfo.IsName(GetMotionName(STATE.WALK)) == false)
                {
                    animator.SetTrigger("StartWalk");
                }
            }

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
