using UnityEngine;
using System.IO;

using LuaFramework;

public class ARPreviewScene : BaseScene
{
	public ImuModel m_imuModel = null;
	public EnvModel m_envModel = null;
	
	public ARPreviewScene(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation)
	{
		InitScene(path, index, orientation);
	}
	
	public override void InitScene(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation)
	{
		InitScenePaths(path, index, orientation);
		
		SetPreviewTemplate();
		SetQualitySettings();

		m_globalConfig = GetGlobalConfig();
	}
	
	public override void ResetScene()
	{
		string sceneName = GetSceneName();
		DestroyScenePrefabs();
		
		if(PostProcessingCtrl.Instance != null)
		{
			PostProcessingCtrl.Instance.ResetPostEffect();
		}

#if !UNITY_EDITOR
		AudioManager.Instance.Reset();
#endif
		EnvironmentManager.Instance.Reset();
		RuntimeProfiler.instance.Reset();
	}
	
	public override void ReEnterScene()
	{
		string sceneName = GetSceneName();

		string uiPath = GetUIPath();
		string sceneUIName = GetSceneUIName();
		string renderPath = GetRenderPath();

		CtrlMgr.Instance.uiManager.SetContentPath(uiPath);
		// 初始化UI管理器（初始化时将加载android layout、资源）
		CtrlMgr.Instance.uiManager.Init();

		//加载AR界面
		if(!string.IsNullOrEmpty(uiPath))
		{
			LuaFramework.PanelManager.Instance.CreateUI (sceneUIName);
		}
		SeldeRa.InsightAR.InsightARPreviewManager.Instance.ResetAR();
		
		if(PostProcessingCtrl.Instance != null)
		{
			PostProcessingCtrl.Instance.UpdatePostEffect();
		}
		
		EnvironmentManager.Instance.SetEnvironmentLighting(renderPath);
	}
	
	public override void StopScene()
	{
		string sceneName = GetSceneName();
		
		ResetScene();
		SeldeRa.InsightAR.InsightARPreviewManager.Instance.StopAR();
	}
	
	public override void CloseScene()
	{
		CloseSceneData();
		m_imuModel = null;
		m_envModel = null;
	}
	
	//设置全局相关参数
	public override GlobalConfig GetGlobalConfig()
	{
		GlobalConfig globalConfig = new GlobalConfig();
		string configJsonPath = m_globalConfigPath + "/" + "globalConfig.json";
		if(File.Exists(configJsonPath))
		{
			string json = File.ReadAllText(configJsonPath);
			globalConfig = GlobalConfig.CreateFromJSON(json);
		}
		else
		{
			//是否开启单指旋转（0：关闭 1：开启）
			if(m_imuModel != null)
			{
				globalConfig.oneFingerR = m_imuModel.GetTranslateEnabled();
				globalConfig.twoFingerM = m_imuModel.GetScaleEnabled();
				globalConfig.twoFingerR = m_imuModel.GetRotateEnabled();
			}
			else if(m_envModel != null)
			{
				globalConfig.oneFingerR = m_envModel.GetTranslateEnabled();
				globalConfig.twoFingerM = m_envModel.GetScaleEnabled();
				globalConfig.twoFingerR = m_envModel.GetRotateEnabled();
			}
			else
			{
				globalConfig.oneFingerR = 1;
				globalConfig.twoFingerM = 1;
				globalConfig.twoFingerR = 1;
			}
		}
		return globalConfig;
	}
	
	public override void SetQualitySettings()
	{
		//AR投影距离
		if(m_imuModel != null)
		{
			QualitySettings.shadowDistance = m_imuModel.GetShadowDistance();
		}
		if(m_envModel != null)
		{
			QualitySettings.shadowDistance = m_envModel.GetShadowDistance();
		}
	}

	public override string GetSceneUIName()
	{
		if(m_imuModel != null)
		{
			return "Sticker1Ctrl";
		}
		if(m_envModel != null)
		{
			return "Sticker2Ctrl";
		}	
		return m_sceneInfo.GetSceneUIName();
	}

	//预览模式相关参数
	public void SetPreviewTemplate()
	{	
		string uiPath = m_uiPath;
		string uiJsonPath1 = uiPath + "/" + "template1.json";
		if(File.Exists(uiJsonPath1))
		{
			string json = File.ReadAllText(uiJsonPath1);
			m_imuModel = ImuModel.CreateFromJSON(json);
		}

		string uiJsonPath2 = uiPath + "/" + "template2.json";
		if(File.Exists(uiJsonPath2))		
		{
			string json = File.ReadAllText(uiJsonPath2);
			m_envModel = EnvModel.CreateFromJSON(json);
		}
	}
	
	public string GetPreviewTemplateName()
	{
		string templateName = string.Empty;
		if(m_imuModel != null)
		{
			int clickScreenAction = m_imuModel.GetClickScreenAction();
			switch(clickScreenAction)
			{						
				case 0:
					templateName = "ModelClickAnimation";
					break;
				case 1:
					templateName = "ModelScreenAnimation";
					break;
				case 2:
					templateName = "ModelScreenInstance";
					break;
				case 3:
					templateName = "ModelScreenMove";
					break;	
				case 4:
					templateName = "ModelScreenInstanceMove";
					break;
			}
		}
		if(!string.IsNullOrEmpty(templateName))
		{
			return templateName;
		}
		if(m_envModel != null)
		{
			int animTriggerMode = m_envModel.GetAnimTriggerMode();
			switch(animTriggerMode)
			{	
				case 1:
					templateName = "EnvLookAtObject";
					break;
				case 2:
					templateName = "EnvClickObject";
					break;
				case 3:
					templateName = "EnvScreenInstanceGround";
					break;
				case 4:
					templateName = "EnvScreenInstanceSpace";
					break;
				case 5:
					templateName = "EnvScreenObject";
					break;
			}
		}
		return templateName;
	}

	public override int GetDiableAutoScale()
	{
		if(m_imuModel != null)
		{
			return m_imuModel.GetDisableAutoScale();
		}
		if(m_envModel != null)
		{
			return m_envModel.GetDisableAutoScale();
		}
		return 0;
	}

}
