/*
 * Registers LitJson importers that turn parsed int and uint JSON values into long targets.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Events;

public static class JsonExtension
{
    static public void RegisterImporters()
    {
        JsonMapper.RegisterImporter<int, long>((value) => { return value; });
        JsonMapper.RegisterImporter<uint, long>((value) => { return value; });
    }
}
