/*
 * Component that runs one BaseState at a time. Update calls the current state's Execute every
 * frame, and ChangeState calls Exit on the old state before Enter on the new one. Passing null
 * leaves no state running.
 */
using UnityEngine;

public class BaseFSMCom : MonoBehaviour
{
    private BaseState currentState;

    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Subclasses that override Update must call the base method, or the current state stops
    /// running.
    /// </summary>
    protected virtual void Update()
    {
        if (currentState != null)
        {
            currentState.Execute();
        }
    }

    public void ChangeState(BaseState state)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }
        currentState = state;
        if (currentState != null)
        {
            currentState.Enter();
        }
    }

    public BaseState GetCurrentState()
    {
        return currentState;
    }
}
