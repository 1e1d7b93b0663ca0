/*
 * Keeps per-scene progress and the last car pose in PlayerPrefs, with every key built from
 * sceneName so scenes never share values. Awake registers the object as MultiSceneManage's current
 * scene, and Start shows the directional light when CarParkGameRule.single exists. The pose saved
 * by StoreCarPosition is read back by oldCarPosition and oldCarAngle.
 */
using UnityEngine;




public class SceneItem : MonoBehaviour {

	public Transform directLight;
	public bool dontDestoy = true;
	public string sceneName = "scene1";
	/// <summary>
	/// These prefixes go before sceneName, e.g. "carPosition_Xscene1", unlike the mission keys,
	/// which put sceneName first.
	/// </summary>
	string carPosition_X = "carPosition_X"; 
	string carPosition_Y = "carPosition_Y";
	string carPosition_Z = "carPosition_Z";
	string carAngle_X = "carAngle_X"; 
	string carAngle_Y = "carAngle_Y";
	string carAngle_Z = "carAngle_Z";
	public int nowMissionIndex
	{
		// With sceneName "scene1" the key is "scene1_NowMission"; an unsaved key reads as 0.
		get { return PlayerPrefs.GetInt(sceneName+"_NowMission",0);}
		set { PlayerPrefs.SetInt(sceneName+"_NowMission",value);}
	}
	
	public int nextMissionIndex
	{
		get { return PlayerPrefs.GetInt(sceneName+"_NextMission",0);}
		set { PlayerPrefs.SetInt(sceneName+"_NextMission",value);}
	}
	public int nowPeopleNumber
	{
		get { return PlayerPrefs.GetInt(sceneName+"_nowPeopleNumber",0);}
		set { PlayerPrefs.SetInt(sceneName+"_nowPeopleNumber",value);}
	}
	void Awake()
	{
		// Done in Awake so the registration is in place before any Start method runs.
		MultiSceneManage.GetSingle().nowScene = this;
	}
	
	void Start () 
	{
		// FillInfo can only turn the light on; it never hides it.
		FillInfo();
		if(dontDestoy)
			DontDestroyOnLoad(gameObject);
	}

	public void hideDirectLight()
	{
		// directLight must be assigned, or this throws.
		directLight.gameObject.SetActive(false);
	}

	public void showDirectLight()
	{
		directLight.gameObject.SetActive(true);
	}

	public void FillInfo()
	{
		if(CarParkGameRule.single != null)
		{
			showDirectLight();
		}

	}

	public void StoreCarPosition(Vector3 position,Vector3 angle)
	{
		PlayerPrefs.SetFloat(carPosition_X+sceneName, position.x);
		PlayerPrefs.SetFloat(carPosition_Y+sceneName, position.y);
		PlayerPrefs.SetFloat(carPosition_Z+sceneName, position.z);
		
		PlayerPrefs.SetFloat(carAngle_X+sceneName, angle.x);
		PlayerPrefs.SetFloat(carAngle_Y+sceneName, angle.y);
		PlayerPrefs.SetFloat(carAngle_Z+sceneName, angle.z);
	}

	public Vector3 oldCarPosition()
	{
		Vector3 pos;
		// A missing key reads as 0, so a scene with no saved pose returns Vector3.zero.
		pos = new Vector3(PlayerPrefs.GetFloat(carPosition_X+sceneName),PlayerPrefs.GetFloat(carPosition_Y+sceneName),PlayerPrefs.GetFloat(carPosition_Z+sceneName));
		return pos;
	}

	public Vector3 oldCarAngle()
	{
		Vector3 angle;
		angle = new Vector3(PlayerPrefs.GetFloat(carAngle_X+sceneName),PlayerPrefs.GetFloat(carAngle_Y+sceneName),PlayerPrefs.GetFloat(carAngle_Z+sceneName));
		return angle;
	}
}
