/*
 * Per-scene data that sets up the selected mission and the sky. Start finds the GameState,
 * instantiates the MissionInitializer prefab bound to the selected mission, activates that
 * mission's scene objects, and then passes this component to GameState.ParseLevelData.
 * ApplySkySetup picks a sky by map type and copies its skybox, ambient light, fog and background
 * colour into the render settings.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
	
	public bool autoLoadGameRoot = true;
	
	[System.Serializable]
	public class SkySetup {
		
		public Material skyBoxMaterial;
		
		public Color fogColor;
		public Color ambientLight;
		public AudioClip music;
		public FogMode fogMode;
		public float linearFogStart;
		public float linearFogEnd;
		public float fogDensity;
		
		
		
		public GameObject[] lightObjects;
		
		
	}
	
	[System.Serializable]
	public class MissionSkyBinding {
		
		public GameManager.MapType mapType;
		public int skySetupIndex;
		
	}
	
	public SkySetup[] skies;
	
	public MissionSkyBinding[] missionSkies;
	
	public MobileSkySystem skySystem;
	
	
	[System.Serializable]
	public class MissionElements {
		
		public GameManager.MissionKeys mission;
		public MissionInitializer missionInitializer;
		public GameObject[] missionElements;
		
	}
	
	public MissionElements[] missionSetup;
	
	[System.Serializable]
	public class PlayerBinding {
		
		public GameManager.PlayerType playerType;
		public Transform cameraPoint;
		public Animator targetAnimator;
		
	}
	
	
	[HideInInspector]
	public MissionInitializer missionData;
	
	void OnEnable() {
		// A scene opened without a GameRoot loads scene 0 instead, unless autoLoadGameRoot is
		// turned off.
		if (GameRoot.instance==null && autoLoadGameRoot) {
			Debug.LogWarning("AUTOMATIC SWITCH TO FIRST SCENE");
			Application.LoadLevel(0);
		}
	}
	
	void Start () {
	
		var state = FindObjectOfType<GameState>();
		if (state!=null) {
			
			//setup missions
			var element = System.Array.Find(missionSetup, (match) => match.mission == GameRoot.Game.selectedMission);
			// If no entry matches the selected mission, no initializer is created and missionData
			// stays unset, but ParseLevelData is still called.
			if (element!=null) {
				var mi = Instantiate(element.missionInitializer.gameObject) as GameObject;
				missionData = mi.GetComponent<MissionInitializer>();
			
				System.Array.ForEach(element.missionElements, (match)=> match.SetActive(true));
			}
			
			state.ParseLevelData(this);
		}
		
	}
	
	
	public void ApplySkySetup(GameManager.MapType mapType) {
		
		int skyIndex = -1;
		if (skySystem!=null) {
			var mission = GameRoot.Game.currentMission;
			skySystem.currentTime = mission.daytime;
			
		}
		// The first binding with a matching map type wins; if none matches, skyIndex stays -1 and
		// the render settings are left unchanged.
		foreach (var m in missionSkies) {
			if (m.mapType == mapType) {
				skyIndex = m.skySetupIndex;
				break;
			}
		}
		
		if (skyIndex>=0 && skyIndex<skies.Length) {
		
			var sky = skies[skyIndex];

			RenderSettings.skybox = sky.skyBoxMaterial;
			RenderSettings.ambientLight = sky.ambientLight;
			RenderSettings.fogColor = sky.fogColor;
			RenderSettings.fogStartDistance = sky.linearFogStart;
			RenderSettings.fogEndDistance = sky.linearFogEnd;
			RenderSettings.fogDensity = sky.fogDensity;
			RenderSettings.fogMode = sky.fogMode;
		
			// Lights are only switched on here, never off.
			foreach (var l in sky.lightObjects) {
				l.SetActive(true);
			}
			Camera.main.backgroundColor = sky.fogColor;
		
		}
		
	}
	
}
