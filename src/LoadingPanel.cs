/// <summary>
/// 加载界面: covers the screen while the painting screen opens, and closes itself shortly after.
/// </summary>
public class LoadingPanel : PanelLogic
{
    public LoadingPanel() : base("LoadingPanel")
    {
    }

    protected override void OnOpen(params object[] showParams)
    {
        TimerManager.AddDelayTimer("LoadingPanel", 0.3f, (_args) =>
        {
            HideSelf();
        });
    }
}
