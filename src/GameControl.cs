/// <summary>
/// 游戏控制: makes the pool of palette buttons that GamePanel takes from.
/// </summary>
public class GameControl
{
    public static readonly GameControl Instance = new GameControl();

    public void InitPrefabpool()
    {
        ResourceManager.LoadGameObject(ResourceDefine.UIPath + "ColorBtn", (obj) =>
        {
            PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.ColorBtn, obj, false);
        });
    }
}
