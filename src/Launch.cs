/*
 * Boots the game. Awake sets quality, pools, timers, sound and UI, writes the Icon and ShareImage
 * textures to PNG files, and passes GameStart to TemplateManager.Init to be called back. GameStart
 * creates the player and main panel, shows the guide on first launch, and queries past purchases
 * to restore time-limited cards. Update maps Escape to closing the topmost open layer, or to
 * saving and quitting from the main screen. Pause and quit events save Player.main.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using TJPopupWindow;
using TJADS;
using TJ.SDK;
using TJ.AD;
using TJ.IAP;
using TJ.IAP.Extension;
using TJ.DevEvent;

using TJ.APP;
using TJ.APP.Extension;

using TJ.DevKit;

using TJ.Share;
using TJ.Share.Extension;


using TJ.Log;
using TJ.Log.Extension;



public class Launch : MonoBehaviour
{
    public Texture2D Icon;
    public Texture2D ShareImage;

    public static string IconPath = null;
    public static string ImagePath = null;

    public GameObject gameRoot;



    void Awake()
    {

        Application.targetFrameRate = 45;
        QualitySettings.SetQualityLevel(0);
        PoolManagerUtils.Init();
        // This second assignment overrides the 45 set above, so the game targets 60 fps.
        Application.targetFrameRate = 60; 
        gameObject.AddComponent<TimerManager>();
        gameObject.AddComponent<SoundControl>().Init();

        UIManager.Init();
        // Player and panel setup live in GameStart, so they run only when TemplateManager invokes
        // the callback.
        TemplateManager.Init(GameStart);



        if (Icon != null)
        {
            // IconPath and ImagePath stay null when the matching texture is unassigned, so readers
            // must handle null.
            IconPath = Application.persistentDataPath + "/Icon.png";
            File.WriteAllBytes(IconPath, Icon.EncodeToPNG());
        }

        if (ShareImage != null)
        {
            ImagePath = Application.persistentDataPath + "/ShareImage.png";
            File.WriteAllBytes(ImagePath, ShareImage.EncodeToPNG());
        }

    }

    private void GameStart()
    {
        Debug.Log("GameStart");

        Player.Init();
        GameControl.Instance.InitPrefabpool();
         
        UIManager.CreatePanel<MainPanel>();

        // FirstEnter is 0 only until the first run sets it, so the guide opens once. FirstGame
        // stores the time in whole seconds, because DateTime ticks are 100 ns and 10,000,000 ticks
        // make one second.
        if (PlayerPrefs.GetInt("FirstEnter",0) ==0)
        {
            UIManager.CreatePanel<GuidePanel>();
            PlayerPrefs.SetInt("FirstEnter", 1);
            PlayerPrefs.SetString("FirstGame", (DateTime.Now.Ticks / 10000000).ToString());
        }

        TJIap.Param tJIapParam = new TJIap.Param();
        // For each restored product named as a card, markTargetTime is set to now plus 7 days, one
        // month or one year. It replaces any remaining time rather than adding to it. The config
        // is then saved and the purchase consumed.
        tJIapParam.cbi.Add(TJ.DevKit.EventType.结束, (List<TJ.IAP.Param> list) =>
        {
            foreach (TJ.IAP.Param param in list)
            {
                Debug.Log("恢复购买：" + param.product.name);
                if (param.product.name.Equals("周卡"))
                {
                    Player.main.markTargetTime = DateTime.Now.AddDays(7);
                    Player.main.SaveConfig();
                    TJSDK.Instance.ShowToast("周卡购买成功");
                    TJ.IAP.Api.Consume(param);
                }
                if (param.product.name.Equals("月卡"))
                {
                    Player.main.markTargetTime = DateTime.Now.AddMonths(1);
                    Player.main.SaveConfig();
                    TJSDK.Instance.ShowToast("月卡购买成功");
                    TJ.IAP.Api.Consume(param);
                }
                if (param.product.name.Equals("年卡"))
                {
                    Player.main.markTargetTime = DateTime.Now.AddYears(1);
                    Player.main.SaveConfig();
                    TJSDK.Instance.ShowToast("年卡购买成功");
                    TJ.IAP.Api.Consume(param);
                }
            }
        });
        TJIap.QueryAll(tJIapParam);
    }

    void Update()
    {
        // Each branch returns or ends the handler, so one press closes only one layer. The order
        // is gift panel, game panel, mark panel, then MainPanel's confirm, video and sign-in
        // popups. Only when none is open does it save and quit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GiftControl.Instance.GiftPannel.activeSelf)
            {
                Debug.Log("礼包界面处在激活状态");
                GiftControl.Instance.GiftPanelHide();
                return;
            }
            Debug.Log("礼包界面处在隐藏状态");
            GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();
            if (gamePanel != null)
            {
                 gamePanel.QuitBtnClick();
                return;
            }
            MarkPanel mark = UIManager.GetPanelScript<MarkPanel>();
            if (mark != null)
            {
                mark.HideSelf();
                
                return;
            }
            MainPanel mainPanel = UIManager.GetPanelScript<MainPanel>();
            if (mainPanel != null)
            {

                if (mainPanel.makeSurePanel.activeSelf)
                {
                    mainPanel.makeSurePanel.SetActive(false);
                    
                }
                else if (mainPanel.freegetPanel.activeSelf)      //观看视屏界面
                {
                    mainPanel.freegetPanel.SetActive(false);
                    mainPanel.RemoveWatchMoviePic();

                }
                else if (mainPanel.SignPanel.activeSelf)         //签到界面
                {
                    mainPanel.SignPanel.SetActive(false);
                    mainPanel.RemoveSignGetPic();

                }
                else                                            //退出
                {
                    Player.main.SaveConfig();
                    Debug.Log("----------推出游戏----------");
                    TJApp.Quit();
                }
            }
        }
    }

    private void OnApplicationQuit()
    {
        Player.main.SaveConfig();
        TimerManager.ClearTimer();
        Debug.Log("----------应用退出----------");
    }

    /// <summary>
    /// Unity calls this on both pause and resume, and pauseStatus is ignored, so the config is
    /// saved in both cases.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        Player.main.SaveConfig();
        Debug.Log("----------应用暂停----------");
    }

}
