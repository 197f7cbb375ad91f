/*
 * OnOpen takes the picture id as its first argument, builds an ImageLoader for it and takes one
 * pooled palette button for each colour. OnPointerClick maps a click to a grid cell. Paint then
 * records the colour, saves the whole grid, updates the player's lists and redraws. OnClose
 * returns the buttons to the pool and releases the loader, so each opening starts with a fresh
 * palette.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 涂色界面: the picture with the player's progress and its palette. A click on the picture paints
/// the cell under it with the chosen colour and saves the progress as PaintData under the
/// picture's id, which MainPanel.ImageLoader reads back.
/// </summary>
public class GamePanel : PanelLogic, IPointerClickHandler
{
    private string imageID;
    private MainPanel.ImageLoader loader;
    private GameObject picture;
    private Transform palette;
    private int currentColor;
    private List<GameObject> colorBtns = new List<GameObject>();

    public GamePanel() : base("GamePanel")
    {
    }

    protected override void OnInit()
    {
        picture = gameObject.FindChild("Picture");
        palette = gameObject.FindChild<Transform>("Palette");
        BindButton("QuitBtn", QuitBtnClick);
    }

    protected override void OnOpen(params object[] showParams)
    {
        // The first argument must be the id string; a missing or differently typed argument throws
        // here.
        imageID = (string)showParams[0];
        Debug.Log("开始涂色:" + imageID);
        loader = new MainPanel.ImageLoader(imageID);
        loader.SetImage(picture);
        Draw();
        foreach (KeyValuePair<int, Color> pair in loader.colorlist)
        {
            int colorIndex = pair.Key;
            GameObject btn = PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ColorBtn);
            btn.transform.SetParent(palette, false);
            btn.GetComponent<Image>().color = pair.Value;
            btn.FindChild<Text>("Num").text = colorIndex.ToString();
            // colorIndex is a new variable on each pass, so each button selects its own index
            // rather than the last one.
            BindButton(btn.GetComponent<Button>(), () =>
            {
                currentColor = colorIndex;
            });
            // colorBtns is still empty only on the first pass, so the first entry of colorlist
            // becomes the starting colour.
            if (colorBtns.Count == 0)
                currentColor = colorIndex;
            colorBtns.Add(btn);
        }
    }

    protected override void OnClose(bool pushSelf)
    {
        foreach (GameObject btn in colorBtns)
        {
            PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ColorBtn, btn);
        }
        // Emptying the list lets the next OnOpen pick its first colour again.
        colorBtns.Clear();
        loader.RemoveImage(picture);
        loader.Ondestory();
    }

    /// <summary>
    /// The click's screen position, against the picture's rect (centred on its position).
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        RectTransform rect = picture.GetComponent<RectTransform>();
        // Moves the origin from the rect's centre to its lower-left corner. For example, a 400x400
        // rect at (200,300) clicked at (250,300) gives local (250,200); on a 20x20 grid that is x
        // = floor(250/400*20) = 12 and y = floor(200/400*20) = 10.
        Vector2 local = eventData.position - (Vector2)rect.position + rect.sizeDelta / 2;
        int x = Mathf.FloorToInt(local.x / rect.sizeDelta.x * loader.paintedData.GetLength(0));
        int y = Mathf.FloorToInt(local.y / rect.sizeDelta.y * loader.paintedData.GetLength(1));
        // Clicks that fall outside the grid are ignored.
        if (x < 0 || y < 0 || x >= loader.paintedData.GetLength(0) || y >= loader.paintedData.GetLength(1))
            return;
        Paint(x, y);
    }

    /// <summary>
    /// The picture joins the works at its first paint, and is finished once every non-background
    /// cell holds its right colour.
    /// </summary>
    private void Paint(int x, int y)
    {
        // The new colour is written before the scan, so the finish check includes this cell.
        loader.paintedData[x, y] = currentColor;
        List<string> cells = new List<string>();
        bool finished = true;
        // Rows are the outer loop, so a 2x2 grid is saved as [0,0];[1,0];[0,1];[1,1].
        for (int j = 0; j < loader.paintedData.GetLength(1); j++)
        {
            for (int i = 0; i < loader.paintedData.GetLength(0); i++)
            {
                cells.Add(loader.paintedData[i, j].ToString());
                // Cells whose right colour is -1 are skipped, so painting background cells never
                // blocks finishing.
                if (loader.correctData[i, j] != -1 && loader.paintedData[i, j] != loader.correctData[i, j])
                    finished = false;
            }
        }
        PaintData data = new PaintData();
        data.correctDataChar = string.Join(";", cells);
        // Every click rewrites the whole grid into the file named by the picture id.
        SaveLoad.SaveData(data, typeof(PaintData), imageID);

        if (!Player.main.ownedImage.Contains(imageID))
            Player.main.ownedImage.Add(imageID);
        if (finished && !Player.main.correntImage.Contains(imageID))
        {
            Player.main.correntImage.Add(imageID);
            Debug.Log("涂色完成:" + imageID);
        }
        // Painting a finished picture wrongly removes it from the finished list again.
        if (!finished)
            Player.main.correntImage.Remove(imageID);
        loader.Refresh();
        Draw();
    }

    private void Draw()
    {
        // This spins inside the frame until Load returns true.
        while (!loader.Load())
        {
        }
    }

    public void QuitBtnClick()
    {
        // Progress in the player's lists is saved before the panel closes.
        Player.main.SaveConfig();
        HideSelf();
        UIManager.GetPanelScript<MainPanel>().Show(imageID, true);
    }
}
