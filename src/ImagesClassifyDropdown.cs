using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片分类: the gallery filter on a Dropdown. A new value rebuilds the gallery with all, unlocked
/// or locked pictures.
/// </summary>
public class ImagesClassifyDropdown : MonoBehaviour
{
    public enum ClassifyDropdownTypeEnum
    {
        AllImage,
        UnLockImage,
        LockImage,
    }

    public static ImagesClassifyDropdown mInstance;
    public static ClassifyDropdownTypeEnum StaticCurrentImageClassify = ClassifyDropdownTypeEnum.AllImage;
    Dropdown dropdown;

    void Awake()
    {
        mInstance = this;
        dropdown = GetComponent<Dropdown>();
        dropdown.onValueChanged.AddListener(OnValueChanged);
    }

    public void ChangeDropDownValue(int value)
    {
        dropdown.value = value;
    }

    void OnValueChanged(int value)
    {
        ClassifyDropdownTypeEnum classify = (ClassifyDropdownTypeEnum)value;
        if (classify == ClassifyDropdownTypeEnum.LockImage)
            Player.main.RefreshLockImage();
        UIManager.GetPanelScript<MainPanel>().InitLeftScroll(classify);
    }
}
