/*
 * Sets up an AR scene by resolving paths, then reading the global config, applying quality
 * settings and loading asset bundles; GetDiableAutoScale always returns 0.
 */
using UnityEngine;

public class ARScene : BaseScene
{	
	public ARScene(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation)
	{
		InitScene(path, index, orientation);
	}
	
	public override void InitScene(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation)
	{
		InitScenePaths(path, index, orientation);
		
		m_globalConfig = GetGlobalConfig();
		SetQualitySettings();
		LoadSceneAssetBundles();
	}
	
	public override void CloseScene()
	{
		CloseSceneData();
	}

	public override int GetDiableAutoScale()
	{
		return 0;
	}
}
