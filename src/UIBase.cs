using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the UI scripts: binds buttons. Binding replaces the button's earlier listeners, so a
/// reused row can be bound again.
/// </summary>
public class UIBase : MonoBehaviour
{
    public enum ButtonAniType
    {
        none,
        //点击音效
        sound,
    }

    /// <summary>
    /// The default type also plays the click effect; none binds the tap alone.
    /// </summary>
    protected void BindButton(Button button, Action action, ButtonAniType aniType = ButtonAniType.sound)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            if (aniType != ButtonAniType.none)
                SoundControl.Instance.PlaySound("click");
            action();
        });
    }

    protected void BindButton(string childName, Action action)
    {
        BindButton(gameObject.FindChild<Button>(childName), action);
    }
}
