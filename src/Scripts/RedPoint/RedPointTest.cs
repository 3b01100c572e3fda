/*
 * Drives red point components for testing. After the manager's Init callback, each listed
 * component is reset to None and registered. At runtime, Q destroys the test panel and remembers
 * its parent, and N spawns a new panel there and registers every RedPointTestCom inside it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedPointTest : MonoBehaviour
{
    public RedPointCom redPointCom;
    public List<RedPointCom> allPoints = new List<RedPointCom>();

    public GameObject testPnlPrefab;
    public GameObject testPnl;
    Transform root;

    // Start is called before the first frame update
    void Start()
    {
        Mgr.inst.Init(() => {
            for (int i = 0; i < allPoints.Count; i++) {
                allPoints[i].SetRed(eRedPointType.None);
                allPoints[i].Regist();
            }
        });
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q) && testPnl != null)
        {
            root = testPnl.transform.parent;
            Destroy(testPnl);
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            // Until a Q press has stored a parent, root is null and the new panel is created
            // without a parent.
            testPnl = Instantiate(testPnlPrefab, root);
            testPnl.IterateGameObject(x => {
                if (x.GetComponent<RedPointTestCom>() != null)
                {
                    x.GetComponent<RedPointTestCom>().Regist();
                }
            });
        }
    }
}
