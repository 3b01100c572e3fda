/*
 * Sends a request from a URL or a prepared UnityWebRequest, returning the response text or an
 * error string.
 */
using System;
using UnityEngine.Networking;

public interface IWebManager : IMgr
{
    void SendWebRequest(string url, System.Action<string> cb, System.Action<string> errCb);

    void SendWebRequest(UnityWebRequest req, System.Action<string> cb, System.Action<string> errCb);

}
