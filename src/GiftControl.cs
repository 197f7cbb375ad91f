/*
 * Redeems gift codes typed into an InputField and shows or hides the gift icon and gift panel.
 * ExchangeGift reads the input, accepts only an eight- or ten-character code that starts with
 * ASZX, BSZX or CSZX and whose remainder parses to a number from 1 to 999999. It then adds that
 * bundle's image IDs to Player.main.unlockImage. Each bundle can be redeemed once, and that is
 * remembered in a PlayerPrefs-backed bool property, so a second code with the same prefix only
 * shows a toast. Awake publishes the component as the static Instance, which Launch uses to close
 * the panel on Escape.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class GiftControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until a GiftControl has awoken, and the last one to wake
    /// replaces any earlier one.
    /// </summary>
    public static GiftControl Instance;
    public GameObject GiftIcon;
    public GameObject GiftPannel;
    public InputField Input;

    private AndroidJavaObject jc;
    private string IMEI;

    private void Awake()
    {
        Instance = this;

    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void GiftIconShow()
    {
        GiftIcon.SetActive(true);
    }
    public void GiftIconHide()
    {
        GiftIcon.SetActive(false);
    }

    public void GiftPanelShow()
    {
        Debug.Log("展示礼包面板");
        GiftPannel.SetActive(true);
    }

    public void GiftPanelHide()
    {
        Debug.Log("隐藏礼包面板");
        GiftPannel.SetActive(false);
    }

    /// <summary>
    /// Trims before parsing, so " 42 " gives 42. Null, empty or non-numeric text such as "4a"
    /// returns defaultValue instead of throwing.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(value))
            return defaultValue;
        value = value.Trim();
        int result;
        if (Int32.TryParse(value, out result))
            return result;
        return defaultValue;
    }


    /// <summary>
    /// Each flag is stored as the string "True" or "False" and read back with bool.Parse. A missing
    /// key gives False, so the flag carries across sessions. This one guards the BSZX bundle.
    /// </summary>
    public static bool Rhinoceros_Turkey
    {
        get { return bool.Parse(PlayerPrefs.GetString("Rhinoceros_Turkey", bool.FalseString)); }
        set { PlayerPrefs.SetString("Rhinoceros_Turkey", value.ToString()); }
    }
    /// <summary>
    /// Guards the CSZX bundle.
    /// </summary>
    public static bool MapleLeaves_SeaWave
    {
        get { return bool.Parse(PlayerPrefs.GetString("MapleLeaves_SeaWave", bool.FalseString)); }
        set { PlayerPrefs.SetString("MapleLeaves_SeaWave", value.ToString()); }
    }
    /// <summary>
    /// Guards the ASZX bundle.
    /// </summary>
    public static bool Gird_Dog_Rose
    {
        get { return bool.Parse(PlayerPrefs.GetString("Gird_Dog_Rose", bool.FalseString)); }
        set { PlayerPrefs.SetString("Gird_Dog_Rose", value.ToString());Debug.Log(value.ToString()+"-------"); }
    }
    /// <summary>
    /// Guards the one-time compensation grant at the top of ExchangeGift.
    /// </summary>
    public static bool HasGiveCompensateGift
    {
        get { return bool.Parse(PlayerPrefs.GetString("HasGiveCompensateGift", bool.FalseString)); }
        set { PlayerPrefs.SetString("HasGiveCompensateGift", value.ToString());Debug.Log(value.ToString()+"-------"); }
    }

    public void yhxy()
    {
        TJ.APP.Api.UserAgreement();
    }

    public void yszc()
    {
        TJ.APP.Api.PrivacyPolicy();
    }

 
    public void ExchangeGift()
    {
        Debug.Log("输入的值是："+Input.text);
        string outNumber;
        int number = 0;
        string key= Input.text;

        // This grant needs the exact input, the IMEI field matching one of three listed values,
        // and the flag still unset. It sets markTargetTime to 16 days from now, saves, and sets
        // the flag so it runs only once.
        if (Input.text == "869940" && !HasGiveCompensateGift)
        {
            if (IMEI == "869940037200638" || IMEI == "869940037200620" || IMEI == "862860035945702")
            {
                Player.main.markTargetTime = DateTime.Now.AddDays(16);
                UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess(1);
                SystemText.Show("购买成功！！！");
                Player.main.SaveConfig();
                HasGiveCompensateGift = true;
                TJSDK.Instance.ShowToast("16天使用权获取成功");
                PushIconPanel.Instance.PushIconClose();
                TJAds.RemoveBanner(new TJAds.Param());
            }

        }


        // Only eight- or ten-character entries go on, which means a four-letter prefix followed by
        // four or six characters.
        if (key.Length == 8 || key.Length == 10)
        {
            
        }
        else
        {
            Debug.Log("输入兑换码错误");
            TJSDK.Instance.ShowToast("输入兑换码错误");
            return;
        }
        if (key.StartsWith("ASZX"))
        {
            // The prefix is removed before parsing. For example, "ASZX000123" leaves "000123",
            // which parses to 123.
            outNumber = key.Replace("ASZX", string.Empty);
            number= IntParse(outNumber);
            Debug.Log("ASZX" + number);
        }
        if (key.StartsWith("BSZX"))
        {
            outNumber = key.Replace("BSZX", string.Empty);
            number = IntParse(outNumber);
            Debug.Log("BSZX" + number);
        }
        if (key.StartsWith("CSZX"))
        {
            outNumber = key.Replace("CSZX", string.Empty);
            number = IntParse(outNumber);
            Debug.Log("CSZX" + number);
        }

        if (string.IsNullOrEmpty(Input.text))
        {
            Debug.Log("请输入兑换码");
            TJSDK.Instance.ShowToast("请输入兑换码");
            return;
        }
        else if (key.StartsWith("ASZX") && number>=1 && number<= 999999)
        {
            Debug.Log("---" + Gird_Dog_Rose);
            // An already redeemed bundle only gets a toast and leaves unlockImage unchanged.
            if(Gird_Dog_Rose)
            {
                Debug.Log("玫瑰花已经解锁过");
                TJSDK.Instance.ShowToast("此兑换码已经解锁过");
                return;
            }
            else
            {
                Debug.Log("玫瑰花解锁成功");

                // The Contains checks keep unlockImage free of duplicates when an ID is already
                // present.
                if (!Player.main.unlockImage.Contains("1000020001"))
                {
                     Player.main.unlockImage.Add("1000020001");
                }
                if (!Player.main.unlockImage.Contains("1006020001FlowerD"))
                {
                     Player.main.unlockImage.Add("1006020001FlowerD");
                }
                if (!Player.main.unlockImage.Contains("1001030002DogB"))
                {
                    Player.main.unlockImage.Add("1001030002DogB");
                }
                UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess(1);
                TJSDK.Instance.ShowToast("玫瑰花-鸟-狗解锁成功");
                Gird_Dog_Rose = true;
            }
        }
        else if(key.StartsWith("BSZX") && number>=1 && number<= 999999)
        {
            if(Rhinoceros_Turkey)
            {
                Debug.Log("火鸡已经解锁过");
                TJSDK.Instance.ShowToast("此兑换码已经解锁过");
                return;
            }
            else
            {
                Debug.Log("火鸡解锁成功");
                Rhinoceros_Turkey = true;
                if (!Player.main.unlockImage.Contains("1004000002"))
                {
                     Player.main.unlockImage.Add("1004000002");
                }
                if (!Player.main.unlockImage.Contains("1006030001CanadaL"))
                {
                     Player.main.unlockImage.Add("1006030001CanadaL");
                }
                UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess(1);
                TJSDK.Instance.ShowToast("火鸡-犀牛解锁成功"); 
            }

        }
        else if (key.StartsWith("CSZX") && number>=1 && number<= 999999)
        {
            if(MapleLeaves_SeaWave)
            {
                Debug.Log("海浪已经解锁过");
                TJSDK.Instance.ShowToast("此兑换码已经解锁过");
                return;
            }
            else
            {
                if (!Player.main.unlockImage.Contains("1009010001"))
                {
                     Player.main.unlockImage.Add("1009010001");
                }
                if (!Player.main.unlockImage.Contains("1005020004Castle"))
                {
                     Player.main.unlockImage.Add("1005020004Castle");
                }
                UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess(1);

                Debug.Log("海浪解锁成功");
                MapleLeaves_SeaWave = true;
                TJSDK.Instance.ShowToast("海浪-枫叶解锁成功");
            }
        }
        else
        {
            // Reached for an unknown prefix, or for a known prefix whose number is outside 1 to
            // 999999.
            Debug.Log("输入兑换码错误");
            TJSDK.Instance.ShowToast("输入兑换码错误");
            return;
        }

    }


}
