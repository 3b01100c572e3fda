/// <summary>
/// Asset categories; UIManager and UpdateManager use UI, Text and UpdateFile.
/// </summary>
public enum eAssetType
{
	Prefab,
	Text,
	Character,
	Effect,
	Texture,
	Audio,
	Anim,
	UI,
	AssetBundle,
	Localization,
	Shader,
	UpdateFile,
	Framework
}
