/*
 * Lists of scene names and the prefabs, audio and UI assets a scene change requires; each list
 * starts empty.
 */
using System.Collections.Generic;

public class SceneData
{
    public List<string> sceneNames = new List<string>();
    public List<string> requirePrefabs = new List<string>();
    public List<string> requireAudios = new List<string>();
    public List<string> requireUIs = new List<string>();
}
