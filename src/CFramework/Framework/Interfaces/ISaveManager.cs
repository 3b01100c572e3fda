/*
 * Typed save data: init, save, load, file path and existence check for each save type.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public interface ISaveManager : IMgr
{
    void InitData<T>() where T : BaseSaveInfo, new();


    void Save<T>(T data);


    T Load<T>() where T : BaseSaveInfo, new();


    string GetPath<T>();


    bool IsExist<T>();
}
