/*
 * Wraps each static EvtData record in a model. The static constructor builds the shared list of
 * all events once, on first use of the type, and every static lookup reads that list. Instances
 * expose the record's texts and names, pick the right or wrong answer from a selection list by its
 * leading digit, and parse selection functions written as type-role.
 */
using System.Collections.Generic;
using UnityEngine;
public class EvtModel {

    static List<EvtModel> allEvts;

    EvtData data;

    public EvtModel(EvtData d) {
        data = d;
    }

    static EvtModel() {
        allEvts = new List<EvtModel>();
        if (allEvts.Count == 0) {
            List<EvtData> ds = DicStatic.GetAllEvts();
            for (int i = 0; i < ds.Count; i++) {
                allEvts.Add(new EvtModel(ds[i]));
            }
        }
        Debug.Log("InitEvt");
    }

    public int GetId() {
        return data.Id;
    }

    public eEvtType GetEvtType() {
        return (eEvtType)data.EvtType;
    }

    public string[] GetPlaintiffInfoTxt() {
        return data.PlaintiffInfos;
    }

    public string[] GetCriminalInfoTxt() {
        return data.CriminalInfos;
    }


    public string[] GetCriminalInfoR2Txt() {
        return data.CriminalInfosR2;
    }

    public string[] GetPlaintiffInfoR2Txt() {
        return data.PlaintiffInfosR2;
    }

    public string GetPlaintiffName () {
        return data.PlaintiffName;
    }

    public string[] GetSelectionR1() {
        return data.Selections;
    }

    /// <summary>
    /// Trims each entry and returns the first one starting with 1, minus that digit, so " 1Guilty"
    /// gives "Guilty"; with no match it logs and returns an empty string.
    /// </summary>
    public string GetRightSelect(string[] selects) {
        for (int i = 0; i < selects.Length; i++) {
            if (selects[i].Trim().StartsWith("1")) {
                return selects[i].Trim().Substring(1);
            }
        }
        Debug.Log("NULL::" + selects.ToString());
        return "";
    }


    /// <summary>
    /// Same scan as GetRightSelect, for entries marked with 0.
    /// </summary>
    public string GetWrongSelect(string[] selects) {
        for (int i = 0; i < selects.Length; i++) {
            if (selects[i].Trim().StartsWith("0")) {
                return selects[i].Trim().Substring(1);
            }
        }
        Debug.Log("NULL::" + selects.ToString());
        return "";
    }


    public string[] GetSelectionR2() {
        return data.SelectionsR2;
    }

    public string GetCriminalName() {
        return data.CriminalName;
    }

    public int GetRequirePositionLv() {
        return data.lvlimit;
    }


    public string GetPlaintiffModelStr() {
        return data.PlaintiffModel;
    }

    public string GetCriminalModelStr() {
        return data.CriminalModel;
    }


    /// <summary>
    /// Keeps events whose lvlimit is at most lv, then drops ids found in excepts. For example,
    /// lvlimits 0, 1 and 3 with lv 1 leave the first two, and excluding the first leaves one. If
    /// nothing remains, it picks from all events and ignores both filters.
    /// </summary>
    public static EvtModel GetRandomEvtByPositionLv(int lv, List<int> excepts) {

        List<EvtModel> canUseEvts = new List<EvtModel>();
        for (int i = 0; i < allEvts.Count; i++) {
            if (allEvts[i].GetRequirePositionLv() <= lv) {
                canUseEvts.Add(allEvts[i]);
            }
        }

        List<EvtModel> tempEvts = new List<EvtModel>(canUseEvts);
        for (int i = tempEvts.Count - 1; i >= 0; i--) {
            if (excepts.Contains(tempEvts[i].GetId()))
            {
                tempEvts.RemoveAt(i);
            }
        }
        if (tempEvts.Count == 0) {
            return RandomUtils.GetRand<EvtModel>(allEvts);
        }
        return RandomUtils.GetRand<EvtModel>(tempEvts);
    }

    /// <summary>
    /// Linear search; returns null when no event has the id.
    /// </summary>
    public static EvtModel GetEvtModelById(int id) {
        for (int i = 0; i < allEvts.Count; i++) {
            if (allEvts[i].GetId() == id) {
                return allEvts[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the number before the first '-', so "2-1" gives type 2; non-numeric text throws
    /// FormatException.
    /// </summary>
    public eSelectionType GetSelectType(string str) {
        return (eSelectionType)int.Parse(str.Split('-')[0]);
    }

    /// <summary>
    /// Parses the number after the first '-', so "2-1" gives role 1; a string with no '-' throws
    /// IndexOutOfRangeException.
    /// </summary>
    public eEvtRole GetSelectRole(string str) {
        return (eEvtRole)int.Parse(str.Split('-')[1]);
    }

    /// <summary>
    /// Selection 1 reads SelectionFunction[0], and selection 2 reads [1].
    /// </summary>
    public eSelectionType GetSelection1Type() {
        return GetSelectType(data.SelectionFunction[0]);
    }

    public eSelectionType GetSelection2Type() {
        return GetSelectType(data.SelectionFunction[1]);
    }

    public eEvtRole GetSelect1Target() {
        return GetSelectRole(data.SelectionFunction[0]);
    }

    public eEvtRole GetSelect2Target() {
        return GetSelectRole(data.SelectionFunction[1]);
    }


}
