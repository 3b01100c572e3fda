/*
 * Brings local resource files in line with a remote manifest. CheckAllLocalFiles downloads
 * file.txt to its local path, reads it back through LoadFromLocal, and builds an UpdateFile for
 * every listed file whose local copy is missing or whose MD5 differs. CheckAndUpdateFiles starts
 * all of those downloads at once, reports their combined progress, and calls finishCb when every
 * one has completed. Errors from the manifest download, the manifest read or any file download go
 * to errorCb.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace CFramework
{
    public class UpdateManager : IUpdateManager
    {
        /// <summary>
        /// Manifest name, resolved under the UpdateFile asset type for both the local path and the
        /// web path.
        /// </summary>
        public const string FILE_NAME = "file.txt";
        private ILoadManager loadMgr;
        public UpdateManager(ILoadManager _loadMgr)
        {
            loadMgr = _loadMgr;
        }
        
        public void Init()
        {
        }

        public bool CanSkip() => true;


        public bool IsInited() => true;

        public void Dispose()
        {
            loadMgr = null;
        }

        public void CheckAndUpdateFiles(System.Action finishCb, System.Action<float> progressCb, System.Action<string> errorCb)
        {
            CheckAllLocalFiles((files) =>
            {
                // An empty list finishes at once, because no update callback would ever fire.
                if (files.Count == 0)
                {
                    finishCb.Invoke();
                    return;
                }

                var fileCount = files.Count;
                var fileUpdated = 0;
                // All downloads start together. finishCb fires when the completed count reaches
                // the total; a failed file goes to errorCb and is never counted.
                for (int i = 0; i < files.Count; i++)
                {
                    files[i].UpdateLocalFile(() =>
                    {
                        fileUpdated++;
                        if (fileUpdated == fileCount)
                        {
                            finishCb.Invoke();
                        }
                    }, (p) =>
                    {
                        // Each file weighs 1/fileCount. For example, with 4 files, 1 finished and
                        // the reporting file at 0.5, progress is 0.25 + 0.125 = 0.375.
                        progressCb.Invoke((1.0f / fileCount) * fileUpdated + (1.0f / fileCount) * p);
                    }, errorCb);
                }
            }, errorCb);
        }

        public void CheckAllLocalFiles(System.Action<List<UpdateFile>> finishCb,System.Action<string> errorCb)
        {
            string localFilePath = PathUtils.GetResourceLocalPath(eAssetType.UpdateFile, FILE_NAME);
            string webFilePath = PathUtils.GetResourceWebPath(eAssetType.UpdateFile, FILE_NAME);
            // Manifest download progress is ignored; the saved path p is then read back locally.
            loadMgr.LoadFromWeb(webFilePath, localFilePath, (p) =>
            {
               
            }, (p) =>
            {
                loadMgr.LoadFromLocal(p, eAssetType.Text, (progress) => { }, (obj) =>
                {
                    // The loaded object is the UnityWebRequest; its raw bytes are decoded as UTF-8
                    // and split into lines.
                    var lines = System.Text.Encoding.UTF8.GetString(((UnityWebRequest)obj).downloadHandler.data)
                        .Split('\n');
                    // One timestamp per check is appended as ?v= to every file URL, so each check
                    // requests a distinct URL.
                    string date = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    var UpdataFiles = new List<UpdateFile>();
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(lines[i]))
                        {
                            // Each line is '|'-separated: field 1 holds the relative file name and
                            // field 2 its MD5.
                            var filesInfo = lines[i].Split('|');
                            var fileName = filesInfo[1];
                            if (!IsRelativeResourceName(fileName))
                            {
                                Debug.LogWarning("Skipped update entry: " + fileName);
                                continue;
                            }
                            var localPath = PathUtils.GetResourceLocalPath(fileName);
                            var webPath = PathUtils.GetResourceWebPath(fileName);
                            var dir = Path.GetDirectoryName(localPath);
                            // Creates the parent folder so the later download has a place to
                            // write.
                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            string webUrl = webPath + "?v=" + date;
                            bool isUpdate = !File.Exists(localPath);
                            if (!isUpdate)
                            {
                                // Trim drops a trailing '\r' or spaces before the comparison with
                                // the local file's MD5.
                                string newMd5 = filesInfo[2].Trim();
                                string localMd5 = IOHelper.md5file(localPath);
                                Debug.Log(newMd5 + "-----------" + localMd5 + "-----------" + filesInfo[1]);
                                isUpdate = !newMd5.Equals(localMd5);
                            }

                            if (isUpdate)
                            {
                                var updateFile = new UpdateFile(loadMgr, localPath, webUrl);
                                UpdataFiles.Add(updateFile);
                            }
                        }
                    }
                    finishCb?.Invoke(UpdataFiles);
                }, errorCb);
            }, errorCb);
        }

        /// <summary>
        /// Rejects empty or rooted names and any name with a '/' or '\' separated part that trims
        /// to "..". For example, "ui/a.ab" passes, while "a\ ..\b" and "/x" fail.
        /// </summary>
        private static bool IsRelativeResourceName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
            {
                return false;
            }
            foreach (var part in name.Split('/', '\\'))
            {
                if (part.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
