using UnityEngine;
using UnityEngine.UI;

// A button with a chosen mark and a light (red point).
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public bool choosed;
    public GameObject choosedObj;
    public GameObject lightObj;

    public void SetChoosed(bool isChoosed)
    {
        choosed = isChoosed;
        choosedObj.SetActive(isChoosed);
    }

    public void SetLight(bool isLight)
    {
        lightObj.SetActive(isLight);
    }
}
