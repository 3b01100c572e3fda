/*
 * Keeps a tree of red point nodes keyed by slash-separated paths, where a node's parent is its
 * path minus the last segment, and mirrors each node's state onto an optional receiver. Nodes are
 * created lazily on lookup. Every TriggerRed call is appended to a saved list and applied at once,
 * and RefreshRedPoints replays that whole list, so a receiver registered later catches up. Red and
 * New spread to every ancestor, while None climbs only through ancestors whose subtrees hold no
 * directly flagged node.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class RedPointHandler
{
    //key 是路径
    static Dictionary<string, RedPointNode> nodeDic = new Dictionary<string, RedPointNode>();

    static RedPointInfo rinfo;
    /// <summary>
    /// Loaded from the save manager on first access, then cached.
    /// </summary>
    static RedPointInfo redpointData
    {
        get
        {
            if (rinfo == null)
            {
                rinfo = Mgr.saveMgr.Load<RedPointInfo>();
            }
            return rinfo;
        }
    }

    public static void Regist(string path, IRedPointNodeReciever reciever)
    {
        if (nodeDic.ContainsKey(path))
        {
            nodeDic[path].reciever = reciever;
        }
        else
        {
            var node = GetNode(path);
            if (node != null)
            {
                node.reciever = reciever;
            }
        }
        // Replays every saved record so the newly attached receiver gets its current state.
        RefreshRedPoints();
    }

    public static void UnRegister(string path)
    {
        if (nodeDic.ContainsKey(path))
        {
            // The node keeps its state; only the receiver is detached, so a later Regist picks it
            // up again.
            nodeDic[path].reciever = null;
        }
    }

    //刷新全红点状态
    public static void RefreshRedPoints()
    {
        // Records are appended, never replaced, so a path can appear many times; applying them in
        // saved order applies each path's latest record last.
        for (int i = 0; i < redpointData.redpoints.Count; i++)
        {
            var node = GetNode(redpointData.redpoints[i].path);
            if (node != null)
            {
                SetNodeRed(node, redpointData.redpoints[i].redPointType);
            }
        }
    }

    private static RedPointNode GetNode(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        if (nodeDic.ContainsKey(path))
        {
            return nodeDic[path];
        }

        // Any non-empty path gets a node, so walking up from a child also creates its missing
        // ancestors.
        var temp = new RedPointNode(null, path);
        nodeDic.Add(path, temp);

        return temp;
    }

    private static bool HasNode(string key)
    {
        return nodeDic.ContainsKey(key);
    }


    public static List<RedPointNode> GetChildren(RedPointNode node)
    {
        List<RedPointNode> children = new List<RedPointNode>();
        foreach (var item in nodeDic)
        {
            if (item.Value.parentPath.Equals(node.path))
            {
                children.Add(item.Value);
            }
        }
        return children;
    }
    public static bool IsNodeAllClean(RedPointNode node)
    {
        var children = GetChildren(node);
        // A subtree is clean when neither the node nor any existing descendant is flagged
        // directly; the displayed type is not consulted.
        bool isAllClean = !node.isSelf;
        if (isAllClean)
        {
            for (int i = 0; i < children.Count; i++)
            {
                if (!IsNodeAllClean(children[i]))
                {
                    isAllClean = false;
                }
            }
        }

        return isAllClean;
    }

    private static void SetNodeRed(RedPointNode node, eRedPointType redType)
    {
        if (redType == eRedPointType.Red || redType == eRedPointType.New)
        {
            SetNodeNParent(node, redType, true);
        }
        else
        {
            // None, or any type other than Red and New, clears only the node's own flag; the
            // display changes only when no descendant is still flagged.
            node.isSelf = false;
            if (IsNodeAllClean(node))
            {
                SetNodeNParent(node, eRedPointType.None, false);
            }
        }
    }

    private static void SetNodeNParent(RedPointNode node, eRedPointType redType, bool isSelf)
    {
        // isSelf marks a node flagged directly, as opposed to one showing a type spread up from a
        // descendant.
        node.isSelf = redType != eRedPointType.None && isSelf;
        node.SetRed(redType);
        List<RedPointNode> parents = new List<RedPointNode>();
        var parentNode = GetNode(node.parentPath);
        if (parentNode != null)
        {
            parents.Add(parentNode);
            // Walks one ancestor at a time toward the root; top-level paths have an empty
            // parentPath, for which GetNode returns null, ending the walk.
            while (parents.Count > 0)
            {
                if (redType == eRedPointType.None)
                {
                    // With Equip/Normal/ID and Equip/Normal/Other both Red, clearing ID stops here
                    // at Equip/Normal, which stays Red because Other is still flagged.
                    if (IsNodeAllClean(parents[0]))
                    {
                        parents[0].SetRed(redType);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Ancestors take the triggering type, replacing what they showed, so a later
                    // New on any descendant turns a Red ancestor to New.
                    parents[0].SetRed(redType);
                }

                var tempParent = GetNode(parents[0].parentPath);
                if (tempParent != null)
                {
                    parents.Add(tempParent);
                }
                parents.RemoveAt(0);
            }
        }
    }

    public static void TriggerRed(string path, eRedPointType redPointType)
    {
        // Persisted before it is applied, with one save per call.
        SaveRed(path, redPointType);
        var pNode = GetNode(path);
        if (pNode != null)
        {
            SetNodeRed(pNode, redPointType);
        }
    }

    private static void SaveRed(string path, eRedPointType redType)
    {
        var red = new RedPoint(path, redType);
        redpointData.redpoints.Add(red);
        Mgr.saveMgr.Save(redpointData);
    }

    public static string GetPath(IRedPointNodeReciever reciever)
    {
        // Reverse lookup by receiver; an unregistered receiver logs an error and gets an empty
        // string.
        foreach (var item in nodeDic)
        {
            if (item.Value.reciever == reciever)
            {
                return item.Key;
            }
        }
        Debug.LogError("Not right path!");
        return "";
    }

    public static string GetParentPath(IRedPointNodeReciever reciever)
    {
        foreach (var item in nodeDic)
        {
            if (item.Value.reciever == reciever)
            {
                return item.Value.parentPath;
            }
        }
        Debug.LogError("No right path!");
        return "";
    }

    /// <summary>
    /// 查询红点类型是否为非None
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool IsNodeRed(string path)
    {
        // GetNode creates missing nodes, so unknown non-empty paths return false, and the log line
        // is reached only for a null or empty path.
        var node = GetNode(path);
        if (node != null)
        {
            return node.type != eRedPointType.None;
        }
        else
        {
            Debug.Log("Cant find node at path:" + path);
        }
        return false;
    }
}

public class RedPoint
{
    public string path;
    public eRedPointType redPointType;

    public RedPoint() { }

    public RedPoint(string p, eRedPointType t)
    {
        path = p;
        redPointType = t;
    }

}

public class RedPointInfo : BaseSaveInfo
{
    public List<RedPoint> redpoints = new List<RedPoint>();

    public override void InitDefault()
    {
        redpoints = new List<RedPoint>();
    }
}

public class RedPointNode
{
    public IRedPointNodeReciever reciever;
    public string parentPath;
    public string path;
    public eRedPointType type;

    public bool isSelf;

    public RedPointNode(IRedPointNodeReciever rvr, string pth)
    {
        reciever = rvr;
        path = pth;

        // Equip/Normal/ID gets parent Equip/Normal; a path without '/' is top-level with an empty
        // parent.
        if (path.IndexOf("/") >= 0)
        {
            parentPath = GetParentPath(path);
        }
        else
        {
            parentPath = "";
        }
    }

    public void SetRed(eRedPointType t)
    {
        type = t;
        if (reciever != null)
        {
            reciever.SetRed(type);
        }
    }

    private string GetParentPath(string path)
    {
        var t = path.Split('/');
        string parent = "";
        if (t.Length >= 2)
        {
            for (int i = 0; i < t.Length - 1; i++)
            {
                if (i == 0)
                {
                    parent += t[i];
                }
                else
                {
                    parent += "/" + t[i];
                }
            }
        }
        else
        {
            return "";
        }
        return parent;
    }
}
