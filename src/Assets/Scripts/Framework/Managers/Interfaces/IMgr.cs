/*
 * Lifecycle every manager implements: init, readiness and skip checks, disposal.
 */
using UnityEngine;

public interface IMgr
{
    void Init();

    bool IsInited();

    bool CanSkip();

    void Dispose();
}
