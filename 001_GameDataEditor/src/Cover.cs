/*
 * Runs the main cover menu: Start sets the locked and unlocked icons of three modes from
 * GameConfiguration, hides the selection highlights, shows the "Cover" tween, and turns the audio
 * toggles off when a saved volume is zero. Each mode button either sets the game mode and the user
 * data's current scene and then loads the "Garage" scene (or "ingame" on the very first Scene 1
 * entry), or, while the mode is locked, opens and closes a highlight plus an unlock window. The
 * two Scene 2 windows are kept so only one is open at a time. The Unlock methods save the unlock
 * through GameConfiguration, swap the icons and close the matching window without a scene reload.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Cover : SDKComponent
{
    public GameObject nomalFreeModeButton;
    public Toggle music;
    public Toggle sound;
    /// <summary>
    /// Remembers whether the "Setting" panel is shown so OnSetting can alternate between show and
    /// hide; OnCloseSetting clears it so the next OnSetting shows the panel again.
    /// </summary>
    bool isSettingOpen;

    public GameObject UnlockScene1FreeWindow;
    public GameObject unlockScene1Freeimage;
    public GameObject lockScene1Freeimage;

    public GameObject UnlockScene2FreeWindow;
    public GameObject unlockScene2Freeimage;
    public GameObject lockScene2Freeimage;

    public GameObject UnlockScene2LevelWindow;
    public GameObject unlockScene2Levelimage;
    public GameObject lockScene2Levelimage;

    public Image scene1Selectimg;
    public Image scene2FreeImg;
    public Image scene2LevelImg;

    /// <summary>
    /// Filled by InitModeData: every nowStars label gets the currently unlocked star count, every
    /// needStars label the required count.
    /// </summary>
    public Text[] nowStars;
    public Text[] needStars;

    /// <summary>
    /// Product key handed to SDKManager's BillItem by OnRealMoneyBuy.
    /// </summary>
    public string BuyKey;

    void Start()
    {
        unlockScene1Freeimage.SetActive(GameConfiguration.GetScene1FreeUnlockState());
        unlockScene2Freeimage.SetActive(GameConfiguration.GetScene2FreeUnlockState());
        unlockScene2Levelimage.SetActive(GameConfiguration.GetScene2LevelUnlockState());

        lockScene1Freeimage.SetActive(!GameConfiguration.GetScene1FreeUnlockState());
        lockScene2Freeimage.SetActive(!GameConfiguration.GetScene2FreeUnlockState());
        lockScene2Levelimage.SetActive(!GameConfiguration.GetScene2LevelUnlockState());
        scene1Selectimg.gameObject.SetActive(false);
        scene2FreeImg.gameObject.SetActive(false);
        scene2LevelImg.gameObject.SetActive(false);
        UITween.ShowTween("Cover");

        // Only an exact zero turns a toggle off; any other volume leaves the toggle as set in the
        // scene.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
    }
    /// <summary>
    /// Maps the toggle to volume 1 or 0, the same values Start reads back to restore the toggle.
    /// </summary>
    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }

    public void OnSetting()
    {
        if(!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
        
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }

    public void OnPlayerScene1()
    {
        Main.Sington().GetUserData().nowScene = "scene1";
        GameConfiguration.ChangeGameMode(GameMode.Normal);

        // "firstEnter" defaults to 0, so the first press goes to "ingame" and sets the flag to 1;
        // every later press goes to "Garage".
        if (PlayerPrefs.GetInt("firstEnter", 0) == 0)
        {
            Loading.LoadScene("ingame", "Loading");
            PlayerPrefs.SetInt("firstEnter", 1);
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
    }

    public void OnScene1FreeTreasue()
    {
        // Unlocked: switch to Treasure_hunt on scene1Name and mark "HaveEnteredFreeMode". Locked:
        // the highlight's active state serves as the window's open flag, so repeated presses open
        // and close the unlock window.
        if (GameConfiguration.GetScene1FreeUnlockState())
        {
            GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
            Main.Sington().GetUserData().nowScene = Main.Sington().scene1Name;
            PlayerPrefs.SetInt("HaveEnteredFreeMode", 1);
            Loading.LoadScene("Garage", "Loading");
        }
        else
        {
            if (scene1Selectimg.gameObject.activeInHierarchy==false)
            {
                scene1Selectimg.gameObject.SetActive(true);
                OpenScene1FreeBuyindow();
            }
            else
            {
                UnlockScene1FreeWindow.SetActive(false);
                scene1Selectimg.gameObject.SetActive(false);
            }
           
        }
    }

    public void OnScene2FreeTreasue()
    {
       
        if (GameConfiguration.GetScene2FreeUnlockState())
        {
            GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
            Main.Sington().GetUserData().nowScene = Main.Sington().scene2Name;
            PlayerPrefs.SetInt("HaveEnteredFreeMode", 1);
            Loading.LoadScene("Garage", "Loading");
        }
        else
        {
            if (scene2FreeImg.gameObject.activeInHierarchy == false)
            {
                scene2FreeImg.gameObject.SetActive(true);
                OpenScene2FreeBuyindow();
                // Closes the Scene 2 level window when it is open, so the free and level windows
                // never show together.
                if (scene2LevelImg.gameObject.activeInHierarchy == true)
                {
                    scene2LevelImg.gameObject.SetActive(false);
                    CloseScene2levelWindow();
                }
            }
            else
            {
                UnlockScene2FreeWindow.SetActive(false);
                scene2FreeImg.gameObject.SetActive(false);
            }
        }
    }

    public void OnScene2LevelTreasue()
    {
       
        // Same pattern as the free modes, but enters Normal mode on scene2Name and sets no
        // "HaveEnteredFreeMode" flag.
        if (GameConfiguration.GetScene2LevelUnlockState())
        {
            GameConfiguration.ChangeGameMode(GameMode.Normal);
            Main.Sington().GetUserData().nowScene = Main.Sington().scene2Name;
            Loading.LoadScene("Garage", "Loading");
        }
        else
        {
            OpenScene2LevelBuyindow();
            if (scene2LevelImg.gameObject.activeInHierarchy== false)
            {
                scene2LevelImg.gameObject.SetActive(true);
                OpenScene2LevelBuyindow();
                if (scene2FreeImg.gameObject.activeInHierarchy == true)
                {
                    scene2FreeImg.gameObject.SetActive(false);
                    CloseScene2FreeWindow();
                }
            }
            else
            {
                UnlockScene2LevelWindow.SetActive(false);
                scene2LevelImg.gameObject.SetActive(false);
            }
        }
      
    }
    /// <summary>
    /// Enters Scene 2 Normal mode without checking the unlock state.
    /// </summary>
    public void OnScene2LevelTreasue2()
    {

            GameConfiguration.ChangeGameMode(GameMode.Normal);
            Main.Sington().GetUserData().nowScene = Main.Sington().scene2Name;
            Loading.LoadScene("Garage", "Loading");
      
    }

    void InitModeData()
    {
        for (int i = 0; i < nowStars.Length; i++)
        {
            // Appending "" turns the number into the label text.
            nowStars[i].text = GameConfiguration.GetNowUnLockStar() + "";
        }

        for (int i = 0; i < needStars.Length; i++)
        {
            needStars[i].text = GameConfiguration.NeedUnlockStar + "";
        }

    }
    private void OpenScene1FreeBuyindow()
    {
        // The window is activated first so that GetComponentInChildren, which skips inactive
        // objects by default, can find its UITween; SetShow is called before Show.
        UnlockScene1FreeWindow.SetActive(true);
        UnlockScene1FreeWindow.GetComponentInChildren<UITween>().SetShow();
        UnlockScene1FreeWindow.GetComponentInChildren<UITween>().Show();
    }
    private void OpenScene2FreeBuyindow()
    {
        UnlockScene2FreeWindow.SetActive(true);
        UnlockScene2FreeWindow.GetComponentInChildren<UITween>().SetShow();
        UnlockScene2FreeWindow.GetComponentInChildren<UITween>().Show();
    }
    private void OpenScene2LevelBuyindow()
    {
        UnlockScene2LevelWindow.SetActive(true);
        UnlockScene2LevelWindow.GetComponentInChildren<UITween>().SetShow();
        UnlockScene2LevelWindow.GetComponentInChildren<UITween>().Show();
    } 
    public void CloseScene1Window()
    {
        // Clearing the highlight too means the next press of the mode button opens the window
        // again.
        UnlockScene1FreeWindow.SetActive(false);
        scene1Selectimg.gameObject.SetActive(false);
    }
    public void CloseScene2FreeWindow()
    {
        UnlockScene2FreeWindow.SetActive(false);
        scene2FreeImg.gameObject.SetActive(false);
    }
    public void CloseScene2levelWindow()
    {
        UnlockScene2LevelWindow.SetActive(false);
        scene2LevelImg.gameObject.SetActive(false);
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, BuyKey);
    }


    public void UnlockScene1FreeMode()
    {
        // Saves the unlock, then swaps the icons in place so the menu matches the new state at
        // once.
        MasterAudio.PlaySound("Buy");
        GameConfiguration.SetScene1FreeUnlockMode();
        unlockScene1Freeimage.SetActive(true);
        lockScene1Freeimage.SetActive(false);
        CloseScene1Window();
    }
    public void UnlockScene2FreeMode()
    {
        MasterAudio.PlaySound("Buy");
        GameConfiguration.SetScene2FreeUnlockMode();
        unlockScene2Freeimage.SetActive(true);
        lockScene2Freeimage.SetActive(false);
        CloseScene2FreeWindow();
    }
    public void UnlockScene2LevelMode()
    {
        MasterAudio.PlaySound("Buy");
        GameConfiguration.SetScene2LevelUnlockMode();
        unlockScene2Levelimage.SetActive(true);
        lockScene2Levelimage.SetActive(false);
        CloseScene2levelWindow();
    }
}
