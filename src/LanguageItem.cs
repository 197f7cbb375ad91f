/*
 * Base component that keeps itself in LanguageManager.languageItems from Awake until OnDestroy,
 * and calls the overridable Refresh once in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// “挂载类”基类
public class LanguageItem : MonoBehaviour
{
    // 移出列表
    protected void OnDestroy()
    {
        LanguageManager.languageItems.Remove(this);
    }

    // 加入列表
    protected void Awake()
    {
        LanguageManager.languageItems.Add(this);
    }

    // 初始化
    protected void Start()
    {
        Refresh();
    }

    // 刷新
    public virtual void Refresh()
    {

    }
}
