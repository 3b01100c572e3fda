/*
 * Keeps save data in PlayerPrefs through PlayerPrefsHelper, with each type stored under the key
 * SaveFactory gives for it. Every Save writes PlayerPrefs to disk right away, and Dispose flushes
 * as well.
 */
using UnityEngine;

namespace CFramework
{
    public class SaveManager : ISaveManager
    {
        private SaveFactory factory;

        public SaveManager(SaveFactory _factory)
        {
            factory = _factory;
        }

        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => false;

        public void Dispose()
        {
            PlayerPrefs.Save();
        }

        public void InitData<T>() where T : BaseSaveInfo, new()
        {
            var data = new T();
            data.InitDefault();
            Save(data);
        }

        public void Save<T>(T data)
        {
            PlayerPrefsHelper.SetData(GetPath<T>(), data);
            PlayerPrefs.Save();
        }

        public T Load<T>() where T : BaseSaveInfo, new()
        {
            // The first load of a type creates an instance, fills its defaults and saves it, so
            // the read below finds a stored entry.
            if (!IsExist<T>())
            {
                InitData<T>();
            }
            return PlayerPrefsHelper.GetData<T>(GetPath<T>());
        }

        public string GetPath<T>() => factory.GetPath<T>();

        public bool IsExist<T>() => PlayerPrefsHelper.IsExists(GetPath<T>());
    }
}
