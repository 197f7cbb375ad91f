using UnityEngine;

/// <summary>
/// 引导界面, opened on the very first start. Closing it shows the sign-in button; from then on
/// MainPanel shows it at every start.
/// </summary>
public class GuidePanel : PanelLogic
{
    public GuidePanel() : base("GuidePanel")
    {
    }

    protected override void OnInit()
    {
        BindButton("CloseGuideBtn", () =>
        {
            PlayerPrefs.SetInt("GuidePanelClose", 1);
            Sign.mInstance.SignBtnShow();
            HideSelf();
        });
    }
}
