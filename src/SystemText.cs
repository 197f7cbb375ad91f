using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统提示: shows a line on the UI root for two seconds.
/// </summary>
public class SystemText : MonoBehaviour
{
    static SystemText instance;
    public Text label;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string text)
    {
        instance.label.text = text;
        instance.label.gameObject.SetActive(true);
        TimerManager.AddDelayTimer("SystemText", 2f, (_args) =>
        {
            instance.label.gameObject.SetActive(false);
        });
    }
}
