/*
 * Torture station using only TortureCom behaviour; its Start is empty.
 */
using UnityEngine;

public class HandstandTortureCom : TortureCom
{
    void Start()
    {
        
    }
}
