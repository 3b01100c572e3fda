/*
 * Compares local files with the server manifest and downloads the changed ones; UpdateManager
 * implements it.
 */
using System;
using System.Collections.Generic;
using CFramework;

public interface IUpdateManager: IMgr
{  
    void CheckAllLocalFiles(System.Action<List<UpdateFile>> finishCb, System.Action<string> errorCb);

    void CheckAndUpdateFiles(System.Action finishCb, System.Action<float> progressCb, System.Action<string> errorCb);
}
