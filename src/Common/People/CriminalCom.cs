/*
 * Criminal character whose walk and idle clips depend on whether its rope part is shown. After the
 * base mesh setup it finds the rope child and picks the clip names again.
 */
using System;
using UnityEngine;

public class CriminalCom : BasePeopleCom
{
    public GameObject rope;

    public override void InitMesh()
    {
        base.InitMesh();
        meshRoot.IterateGameObject((g) =>
        {
            // If several children start with "rope", the last one visited is kept.
            if (g.name.StartsWith("rope"))
            {
                rope = g;
            }
        });
        // Runs again now that rope is known for the active mesh, because the base Awake picked the
        // clip names before InitMesh.
        InitAnimName();
    }

    public override void MoveTo(Vector3 pos, Action callback)
    {
        base.MoveTo(pos, callback);
    }

    public override void InitAnimName()
    {
        // activeInHierarchy is also false when a parent of the rope is inactive.
        if (rope != null && rope.activeInHierarchy)
        {
            walkAnimName = Prisoner.Walk;
            idleAnimName = Prisoner.Stand;
        } else
        {
            walkAnimName = People.Walk;
            idleAnimName = People.Stand;
        }
    }
}
