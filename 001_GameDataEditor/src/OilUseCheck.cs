/*
 * Watches two input axes and reports throttle use to OilAdder, switching a touch throttle between
 * a working axis and a dead axis as fuel runs out or returns. Each frame while useOil is true,
 * OilAdder's decreaseOil flag is set whenever either oilAxis or nameAxis reads nonzero. When
 * OilPesent drops to zero on a touch-button setup, the button is rebound to nameAxis and the
 * "OilAddCanvas" resource is spawned; when fuel is back, the button is rebound to oilAxis.
 * isNameAxis records the current binding so each switch runs once.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;
public class OilUseCheck : MonoBehaviour
{
	ThrottleCtrl1 DpadAxis;//used with  ThrottleCtrl1
	public bool  isAxisTouchButton;//used with  AxisTouchButton
	public UnityStandardAssets.CrossPlatformInput.AxisTouchButton axisTouchButton;
	
	public bool isNameAxis = false;
	public string oilAxis = "Vertical";
	string nameAxis = "nooil";
	
	public bool useOil = true;

	void Start()
	{
		// Overwrites any inspector value, so fuel is only tracked in free mode.
		if(ModeInfo.GetSington().IsInFreeMode())
			useOil = true;
		else useOil = false;
		
		// Only one component is fetched, so the other reference stays null for the object's
		// lifetime.
		if(isAxisTouchButton)
			axisTouchButton =GetComponent<AxisTouchButton>();
		else
			DpadAxis = GetComponent<ThrottleCtrl1>();
	}

	void Update() 
	{
		if(!useOil)
			return;

		CheckUse();
		// Debug keys V and B log the live reading of each axis.
		if (Input.GetKeyDown(KeyCode.V)) {
			Debug.Log("axis name---:" + oilAxis + " value-->" + CrossPlatformInputManager.GetAxis(oilAxis));
		}
		if (Input.GetKeyDown(KeyCode.B)) {
			Debug.Log("axis name---:" + nameAxis + " value-->" + CrossPlatformInputManager.GetAxis(nameAxis));
		}
	}

	public void CheckUse()
	{
		//axis value != 0
		if( CrossPlatformInputManager.GetAxis(oilAxis) != 0 || CrossPlatformInputManager.GetAxis(nameAxis) != 0)
		{
			OilAdder.GetSington().decreaseOil = true;
		}
		else
		{
			OilAdder.GetSington().decreaseOil = false;
		}
		if(OilAdder.GetSington().OilPesent() > 0.0f)
		{
			
			if(!isAxisTouchButton)
			{
				if(DpadAxis!=null)
				{
				}
			}
			else
			{
				// AxisTouchButton registers its virtual axis when enabled, so toggling it off and
				// on makes the new axisName take effect.
				if(isNameAxis)
				{
					//first close 
					axisTouchButton.enabled = false;
					//then set axis name
					axisTouchButton.axisName = oilAxis;
					//then open
					axisTouchButton.enabled = true;
					isNameAxis = false;
				}
			}
		}
		else
		{
			if(!isAxisTouchButton)
			{
				if(DpadAxis!=null)
				{
				}
			}
			else
			{
				if(!isNameAxis)
				{
					//first close 
					axisTouchButton.enabled = false;
					//then set axis name
					axisTouchButton.axisName = nameAxis;
					//then open
					axisTouchButton.enabled = true;
					isNameAxis = true;
					// Because isNameAxis was just set true, the refill canvas is created once per
					// empty tank, not every frame.
					Instantiate(Resources.Load("OilAddCanvas"));
				}
			}
		}
	}
}
