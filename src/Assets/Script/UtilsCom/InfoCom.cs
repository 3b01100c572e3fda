/*
 * Holds a list of strings set on the component; no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoCom : MonoBehaviour
{
    public List<string> infos;
}
