/*
 * Saves the chosen control scheme index in PlayerPrefs under keyId + "CtrlType" and shows only the
 * yess marker at that index. A Choose method saves the value, then posts "FreshControlType", which
 * this component subscribes to in Start, so subscribed instances reread the value; OnEnable
 * rereads it for instances that were inactive.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour 
{
    public GameObject[] yess;

    public int nowChoose;


    public string keyId = "vehicle";

    void Start()
    {
        FreshControlType();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshControlType");
  
    }

    public void OnEnable()
    {
        Debug.Log("OnEnable");
        FreshControlType();

    }

    void FreshControlType()
    {
        // Defaults to 0; a stored value outside the yess range throws when indexing below.
        nowChoose = GetPlayerPrefs(0);
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        yess[nowChoose].SetActive(true);
    }


    public void Choose1()
    {
        nowChoose = 0;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
      
    }

    public void Choose2()
    {
        nowChoose = 1;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
       
    }

    public void Choose3()
    {
        nowChoose = 2;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
    }

    public void SetPlayerPrefs(int value)
    {
        PlayerPrefs.SetInt(keyId + "CtrlType", value);
    }

    public int GetPlayerPrefs(int defaultValue)
    {
       return PlayerPrefs.GetInt(keyId + "CtrlType", defaultValue);
    }


}
