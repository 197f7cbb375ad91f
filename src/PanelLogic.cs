/// <summary>
/// A panel: the view ResourceDefine.UIPath + uiName with this script on it, which UIManager opens.
/// OnInit runs once, OnOpen at every opening, OnClose at closing.
/// </summary>
public class PanelLogic : UIBase
{
    public string uiName;
    internal bool pushSelf;

    public PanelLogic(string name)
    {
        uiName = name;
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(params object[] showParams)
    {
    }

    protected virtual void OnClose(bool pushSelf)
    {
    }

    public void HideSelf()
    {
        UIManager.ClosePanel(this);
    }

    internal void CallInit()
    {
        OnInit();
    }

    internal void CallOpen(object[] showParams)
    {
        OnOpen(showParams);
    }

    internal void CallClose()
    {
        OnClose(pushSelf);
    }
}
