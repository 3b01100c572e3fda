/*
 * Dining table holding chairs. GetFreeChair checks them in RandomUtils order and returns an
 * unoccupied one, or null when all are taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableCom : BaseUpgradeCom
{
    public List<ChairCom> chairs = new List<ChairCom>();

    public ChairCom GetFreeChair() {
        ChairCom freeChair = null;
        RandomUtils.RandomForeach<ChairCom>(chairs, (c) => {
            if (!c.IsOccupied()) {
                freeChair = c;
                return true;
            }
            return false;
        });
        return freeChair;
    }
}
