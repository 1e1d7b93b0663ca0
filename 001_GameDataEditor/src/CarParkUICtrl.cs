/*
 * Shows the in-level HUD and the result panels for CarParkGameRule. It fades a black background
 * during the first 2 seconds, writes gameRule.time as mm:ss every frame, and opens the pause, win
 * and fail panels through UITween. It applies the pause menu's sound toggles to
 * PersistentAudioSettings. In Treasure_hunt mode it finds two ChangeVehicleNode objects, and the
 * switchCar toggle chooses which one to start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;

public class CarParkUICtrl : MonoBehaviour
{

    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;
    public Text infoText2;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;
    public Text bestTime;
    public GameObject blackmask;
    /// <summary>
    /// isStart keeps BlackBg running in Update until BGFlase clears it after 2 seconds; blackmask
    /// is destroyed after 0.5 seconds.
    /// </summary>
    void Start()
    {
        isStart = true;
        StartCoroutine(BGFlase());
        Destroy(blackmask, 0.5f);
        FreashCtrl();
        if(GameConfiguration.GetGameMode() != GameMode.Treasure_hunt)
        {
            switchCar.gameObject.SetActive(false);
        }

        SetSoundState();
    }

    public void SetSoundState()
    {
        if (PersistentAudioSettings.MixerVolume != 0)
        {
            soundVol = true;
        }
        else
        {
            soundVol = false;
        }

        if (PersistentAudioSettings.MusicVolume != 0)
        {
            musicVol = true;
        }
        else
        {
            musicVol = false;
        }
    }

    public Image blackBg;
    bool isStart = false;
    public float showMenuDuration = 1f;

    void BlackBg()
    {
        // Each frame moves the colour by a deltaTime fraction of the remaining distance, e.g.
        // about 1/60 at 60 fps, so the fade slows as it goes.
        blackBg.color = Color.Lerp(blackBg.color, Color.clear, Time.deltaTime);
    }
    IEnumerator BGFlase()
    {
        yield return new WaitForSeconds(2f);
        blackBg.gameObject.SetActive(false);
        isStart = false;
    }

    /// <summary>
    /// Shows the button group for level or free mode, then mutes the mixer after 0.2 seconds;
    /// ClosePause restores it through FreashCtrl.
    /// </summary>
    public void OpenPause()
    {
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            pause.SetActive(true);
            pauseButtonGroupLevel.SetActive(true);
            pauseButtonGroupFree.SetActive(false);
            UITween.ShowTween("Pause");
        }
        else
        {
            pause.SetActive(true);
            pauseButtonGroupLevel.SetActive(false);
            pauseButtonGroupFree.SetActive(true);
            UITween.ShowTween("Pause");
        }
        DOVirtual.DelayedCall(0.2f, () =>
        {
            PersistentAudioSettings.MixerVolume = 0;
        });
    }

    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The panel is deactivated only after the 0.5-second hide tween has had time to play.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            pause.SetActive(false);
        });
    }

    /// <summary>
    /// isShowFail makes the fail panel open only once.
    /// </summary>
    public void OpenFail()
    {
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }
    public bool isShowFail = false;

    public GameObject[] ctrls;

    /// <summary>
    /// Activates only the control scheme at the stored vehicleCtrlType index, 0 by default, which
    /// must lie within ctrls, and sets each volume to 1 or 0 from the pause toggles.
    /// </summary>
    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }

        ctrls[PlayerPrefs.GetInt("vehicleCtrlType", 0)].SetActive(true);

        if (pauseSetting.music.isOn)
            PersistentAudioSettings.MusicVolume = 1f;
        else
            PersistentAudioSettings.MusicVolume = 0f;

        if (pauseSetting.sound.isOn)
            PersistentAudioSettings.MixerVolume = 1f;
        else
            PersistentAudioSettings.MixerVolume = 0f;
    }

    public int nowGameGetMoney = 0;
    public int nowGameGetMoney2 = 0;
    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
        completeGroupLevel.SetActive(true);
        completeGroupFree.SetActive(false);

    }
    public GameObject pauseButtonGroupLevel;
    public GameObject pauseButtonGroupFree;
    /// <summary>
    /// Hides the pause panel and opens the win panel after 1 second, under the tween id
    /// "ClosePause".
    /// </summary>
    public void OpenQuiteInPause()
    {
        UITween.HideTween("Pause");
        DOVirtual.DelayedCall(1f, () =>
        {
            pause.SetActive(false);
            OpenWin();
        }).SetId("ClosePause");
    }

    public GameObject completeGroupLevel;
    public GameObject completeGroupFree;

    public Text freeTotalReward;

    public Text freeRewardHas;

    /// <summary>
    /// Truncates to whole minutes and seconds, e.g. 125.7 gives 2 and 5 and prints "02:05".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int min = (int)(mtime / 60);
        int sec = (int)(mtime - min * 60);
        return min.ToString("00") + ":" + sec.ToString("00");
    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
    {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;

        timeInfo.text = timeinfoB;

    }

    public Toggle switchCar;
    public ChangeVehicleNode CarVehicalType;

    public ChangeVehicleNode CraneVehicalType;
    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            BlackBg();
        }
        if(GameConfiguration.GetGameMode() == GameMode.Treasure_hunt)
        {
            if(CarVehicalType == null)
            {
                switchCar.gameObject.SetActive(true);
                var vehicles = GameObject.FindObjectsOfType<ChangeVehicleNode>();
                for(int i = 0; i < vehicles.Length; i++)
                {
                    if(vehicles[i].name.Contains("卡车"))
                    {
                        CarVehicalType = vehicles[i];
                    }
                    else
                    {
                        CraneVehicalType = vehicles[i];
                    }
                }
            }
        }
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }
    /// <summary>
    /// Uses the same mm:ss formula as GetTimeString.
    /// </summary>
    void FreashTime()
    {
        int min = (int)(gameRule.time / 60);
        int sec = (int)(gameRule.time - min * 60);
        gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }

    /// <summary>
    /// Acts only once both nodes are found; the toggle on starts the car node and off starts the
    /// crane node, then the controls are applied again.
    /// </summary>
    public void OnChangeVehical()
    {
        if (CarVehicalType != null && CraneVehicalType != null)
        {
            if (switchCar.isOn)
            {
                CarVehicalType.MissionStart();
                FreashCtrl();
            }
            else
            {
                CraneVehicalType.MissionStart();
                FreashCtrl();
            }
        }
    }

    public SoundSetting pauseSetting;
    bool soundVol = false;
    bool musicVol = false;
}
