/*
 * Base for environment animations; both hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class EnvAnimCom : MonoBehaviour
{
    
    public virtual void PlayAnim() { }
    public virtual void PlayEndAnim() { }
}
