/*
 * Shows or hides the serialized target, calling ResumeAnimator.RestoreAnimator on it first
 * whenever it is being hidden.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

public class ActiveDeactiveObject : MonoBehaviour
{
    [SerializeField]
    private GameObject target;

    /// <summary>
    /// Activeを入れ替えることです
    /// </summary>
    /// <param name="isTrue"></param>
    public void UpdateRegister(bool isTrue)
    {
        if (!isTrue) {
            ResumeAnimator.RestoreAnimator(target);
        }
        target.SetActive(isTrue);
    }
}
