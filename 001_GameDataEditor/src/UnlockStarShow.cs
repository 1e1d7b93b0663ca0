/*
 * Shows progress toward unlocking free mode. Start chooses the hint text and the count color from
 * the unlock state and the star total, then writes the star count against the target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UnlockStarShow : MonoBehaviour {

    public Text nowNum;
    public Text needNum;
    public Text ShowHintInfo;
    void Start ()
    {
		if(GameConfiguration.GetScene1FreeUnlockState())
        {
            ShowHintInfo.text = "Free Mode has been unlocked.You can go main menu to play.";
            nowNum.color = Color.white;

        }
        else if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            // Reached only when free mode isn't already unlocked but the star total meets the
            // target. This branch also plays the child UITween show animation.
            GetComponentInChildren<UITween>().Show();
            ShowHintInfo.text = "Free Mode has been unlocked.You can go main menu to play.";
            nowNum.color = Color.white;

        }
        else
        {
            ShowHintInfo.text = "Free Mode  won't be unlocked until you get " + GameConfiguration.NeedUnlockStar + " stars";
            nowNum.color = Color.red;

        }
        CalculateStar();

    }

    void CalculateStar()
    {
        int sum = GameConfiguration.GetNowUnLockStar();
        float fillAmount = (float)sum / (float)GameConfiguration.NeedUnlockStar;
        fillAmount = Mathf.Clamp(fillAmount, 0f, 1f);

        nowNum.text = sum.ToString();
        // With 7 stars and a target of 20, the texts read "7" and "/20".
        needNum.text = "/" + GameConfiguration.NeedUnlockStar.ToString();

      
    }

    private float GetRealValue(float p1, float p2, float cz)
    {
        return p1 + (p2 - p1) * cz;
    }

	void Update () {
		
	}
}
