/*
 * Shows the Help tween when enabled; the buttons change scene to Cover or Garage.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {

	void OnEnable()
	{
		UITween.ShowTween ("Help");
	}
	public void OnBack()
	{
        ChangeScene.StartChange("Cover", 2);
    }
    public void OnPlay()
    {
        ChangeScene.StartChange("Garage", 2);
    }

}
