/*
 * Wraps an Animator so callers can play states, fire triggers, set bools and query the current
 * state by name without their own null checks. Each method does nothing, or returns false, when no
 * Animator was assigned and none was found on the same GameObject in Awake.
 */
using UnityEngine;

public class AnimCom : MonoBehaviour
{
    public Animator animator;

    void Awake()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    public void StopAnim()
    {

    }

    public void Play(string animName)
    {
        if (animator != null)
        {
            // Layer -1 with normalized time 0 restarts the named state from its beginning, even if
            // it is already playing.
            animator.Play(animName, -1, 0);
            // A zero-delta update applies the new state at once, so the pose and IsPlaying reflect
            // it in this same frame.
            animator.Update(0);
        }
    }

    public void Trigger(string triggerName)
    {
        if (animator != null)
        {
            animator.SetTrigger(triggerName);
        }
    }

    public void SetBool(string boolName, bool value)
    {
        if (animator != null)
        {
            animator.SetBool(boolName, value);
        }
    }

    public bool IsPlaying(string animName)
    {
        if (animator != null)
        {
            // Only base layer 0 is checked.
            return animator.GetCurrentAnimatorStateInfo(0).IsName(animName);
        }
        return false;
    }
}
