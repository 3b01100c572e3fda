/*
 * Pairs a local file path with a download URL. UpdateLocalFile deletes the local file if it is
 * present, downloads the URL to that same path through ILoadManager, and then calls callback on
 * success.
 */
using System;
using System.IO;
using UnityEngine;

namespace CFramework
{
    public class UpdateFile
    {
        private string localPath;
        private string webPath;
        private ILoadManager loadMgr;
        public UpdateFile(ILoadManager _loadMgr, string l, string w)
        {
            localPath = l;
            webPath = w;
            loadMgr = _loadMgr;
        }

        /// <summary>
        /// A missing local file is only logged, and the download still proceeds; errors go straight
        /// to errCb.
        /// </summary>
        public void UpdateLocalFile(System.Action callback, System.Action<float> progressCb, System.Action<string> errCb)
        {
            var t = new FileInfo(localPath);
            if (!t.Exists)
            {
                Debug.Log("not found!!!!");
            }
            else
            {
                File.Delete(localPath);
            }

            loadMgr.LoadFromWeb(webPath, localPath, progressCb, (p) =>
            {
                Debug.Log("文件已更新：" + webPath + "--更新到" + p);
                callback();
            }, errCb);
        }
    }
}
