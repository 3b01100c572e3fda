/*
 * Pins the object at its Start position by restoring it each LateUpdate, which runs after the
 * frame's Update calls.
 */
using UnityEngine;

public class UIDontMoveCom : MonoBehaviour
{
    public Vector3 pos;

    private void Start()
    {
        pos = transform.position;
    }

    void LateUpdate()
    {
        transform.position = pos;
    }
}
