using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the UI root, whose widgets (gift, promotion, sign-in, review, system text) live for the
/// whole run, and opens panels under its Panels object.
/// </summary>
public class UIManager
{
    static Transform panelRoot;
    //打开的界面
    static List<PanelLogic> panels = new List<PanelLogic>();
    //关闭后留着再用的界面
    static List<PanelLogic> pushedPanels = new List<PanelLogic>();

    public static void Init()
    {
        panels.Clear();
        pushedPanels.Clear();
        ResourceManager.LoadGameObject(ResourceDefine.UIPath + "UIRoot", (obj) =>
        {
            panelRoot = Object.Instantiate(obj).FindChild("Panels").transform;
        });
    }

    public static T CreatePanel<T>() where T : PanelLogic, new()
    {
        return CreatePanel<T>(false);
    }

    /// <summary>
    /// pushSelf: on closing, the panel is hidden and kept, and the next CreatePanel of its type
    /// opens it again; otherwise it is destroyed. A panel of the type already open is opened again
    /// with the new arguments.
    /// </summary>
    public static T CreatePanel<T>(bool pushSelf, params object[] showParams) where T : PanelLogic, new()
    {
        T panel = GetPanelScript<T>();
        if (panel == null)
        {
            panel = pushedPanels.Find((p) => p is T) as T;
            if (panel != null)
            {
                pushedPanels.Remove(panel);
                panels.Add(panel);
                panel.gameObject.SetActive(true);
            }
        }
        if (panel == null)
        {
            // The name comes from the panel's constructor.
            ResourceManager.LoadGameObject(ResourceDefine.UIPath + new T().uiName, (obj) =>
            {
                // Copied inactive, so that OnInit runs before the view's scripts wake.
                obj.SetActive(false);
                GameObject go = Object.Instantiate(obj, panelRoot);
                obj.SetActive(true);
                panel = go.AddComponent<T>();
                panels.Add(panel);
                panel.CallInit();
                go.SetActive(true);
            });
        }
        panel.pushSelf = pushSelf;
        panel.CallOpen(showParams);
        return panel;
    }

    public static void ClosePanel(PanelLogic panel)
    {
        if (!panels.Remove(panel))
            return;
        panel.CallClose();
        if (panel.pushSelf)
        {
            panel.gameObject.SetActive(false);
            pushedPanels.Add(panel);
        }
        else
        {
            Object.Destroy(panel.gameObject);
        }
    }

    public static T GetPanelScript<T>() where T : PanelLogic
    {
        return panels.Find((p) => p is T) as T;
    }

    public static bool HasPanel<T>() where T : PanelLogic
    {
        return GetPanelScript<T>() != null;
    }
}
