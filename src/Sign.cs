using UnityEngine;

/// <summary>
/// 签到按钮. A tap shows the day's sign-in picture on the main panel; SignTimeControler gives the
/// day.
/// </summary>
public class Sign : MonoBehaviour
{
    public static Sign mInstance;
    //本次运行中是否已弹出过签到奖励
    public static int FirstEnterGame = 0;
    public GameObject SignBtn;

    void Awake()
    {
        mInstance = this;
    }

    public void SignBtnShow()
    {
        SignBtn.SetActive(true);
    }

    public void SignBtnHide()
    {
        SignBtn.SetActive(false);
    }

    public void SignRewardPanelShow()
    {
        UIManager.GetPanelScript<MainPanel>().SignGetPicShow(SignTimeControler.GetSignDay());
    }
}
