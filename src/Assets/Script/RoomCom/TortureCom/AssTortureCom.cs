/*
 * Torture station that, after the base end handling runs, adds 1000 through AddCiviValue.
 */
using UnityEngine;

public class AssTortureCom : TortureCom
{
    public override void OnEndTorture() {
        base.OnEndTorture();
        ((PrisonerCom)people).AddCiviValue(1000);
    }
}
