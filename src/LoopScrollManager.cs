/*
 * Static entry points that start, clear and refresh a LoopScrollRect. Each one does nothing when
 * the component is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// 无限循环滑动控制管理器
/// </summary>
public class LoopScrollManager
{

    public delegate void MoveDirCallback(MoveDirection dir);
    /// <summary>
    /// Receives a cell's GameObject together with its data index.
    /// </summary>
    public delegate void LoopScrollCallBack(GameObject item, int index);

    public delegate void DespawnCallBack(Transform item, int index);

    public delegate GameObject SpawnCallBack();


    /// <summary>
    /// Existing cells are cleared first, then totalCount and the four callbacks are stored on the
    /// component; moveCall may be null. With a GridSizeFitter attached, StartFit is called instead
    /// of enabling the component directly.
    /// </summary>
    public static void Start(LoopScrollRect component, int totalCount, LoopScrollCallBack callBack, DespawnCallBack despawnCall, SpawnCallBack spawnCall, MoveDirCallback moveCall = null)
    {
        if (component == null)
        {
            return;
        }
        component.ClearCells();
        component.totalCount = totalCount;
        component.m_callBack = callBack;
        component.m_despawnCallBack = despawnCall;
        component.m_spawnCallBack = spawnCall;
        component.m_moveCallback = moveCall;

        GridSizeFitter sizeFitter = component.GetComponent<GridSizeFitter>();
        if (sizeFitter != null)
        {
            sizeFitter.StartFit();
        }
        else
        {
            component.enabled = true;
        }
    }

    public static void Clear(LoopScrollRect component)
    {
        if (component != null)
        {
            component.ClearCells();
        }
    }
    public static void RefreshData(LoopScrollRect component)
    {
        if (component != null)
        {
            component.RefreshData();
        }
    }
}
