/*
 * Drives a gallery screen of paintable pictures with two recycled vertical lists: one holds the
 * catalogue (all, unlocked or locked pictures) and one holds the pictures the player owns. The
 * player switches between the lists with tab buttons or a horizontal swipe. Each thumbnail is
 * drawn by a nested ImageLoader, which decodes a picture definition plus saved progress and writes
 * pixels in budgeted batches from FixedUpdate. One loader is shared by every Image showing the
 * same picture. Cell buttons open the painting panel, the mark panel, a reward-ad unlock or a
 * delete confirmation, and these actions rebuild the lists. OnInit must run before the lists are
 * built, because it creates the loader collections and looks up the child objects that later code
 * uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LitJson;

public class MainPanel : PanelLogic
{

    /// <summary>
    /// Turns one picture ID into two textures: a working view that shows painted cells in their
    /// colour and unpainted cells in gray, and a completed view with the correct colours. The
    /// textures are filled a pixel per Load call and then given as sprites to every registered
    /// Image. The flow is LoadInfo to read the data, then repeated Load calls until one returns
    /// true.
    /// </summary>
    public class ImageLoader
    {
        /// <summary>
        /// Index of the next pixel Load will write, in row-major order. Zero means drawing has not
        /// started, and a value equal to correctData.Length means drawing is finished.
        /// </summary>
        private int loadIndex = 0;
        /// <summary>
        /// Working view in RGB24 without alpha, so cells outside the picture show white here
        /// instead of transparent.
        /// </summary>
        private Texture2D texRender;
        /// <summary>
        /// Completed view in RGBA32, so cells outside the picture can take the transparent
        /// MainPanel.empty colour.
        /// </summary>
        private Texture2D texRenderCompleted;
        /// <summary>
        /// Images waiting for, or showing, this loader's working texture. When this list becomes
        /// empty, MainPanel's RemoveLoader destroys the loader.
        /// </summary>
        public List<GameObject> imgObjs = new List<GameObject>();
        public string imageID;
        /// <summary>
        /// Colour index chosen by the player for each [x, y] cell, with -2 marking a cell not yet
        /// painted.
        /// </summary>
        public int[,] paintedData;
        /// <summary>
        /// Target colour index for each [x, y] cell, with -1 marking a cell that lies outside the
        /// picture.
        /// </summary>
        public int[,] correctData;
        /// <summary>
        /// Picture width, used as the row length for indexing. It stays 0 until LoadInfo has run,
        /// and Load uses that 0 to decide whether it must call LoadInfo first.
        /// </summary>
        public int size = 0;
        /// <summary>
        /// Maps each colour index found in the data to its Color, rebuilt from scratch on every
        /// LoadInfo.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, Color> colorlist;
        bool isdestory = false;
        /// <summary>
        /// Only stores the ID. Nothing is read from resources until LoadInfo or the first Load
        /// call.
        /// </summary>
        public ImageLoader(string _Name)
        {
            isdestory = false;
            loadIndex = 0;
            imageID = _Name;
        }
        /// <summary>
        /// Rewinds drawing to the first pixel and rereads the data, so the next Load calls redraw
        /// over the existing textures. Images already in imgObjs stay registered and get a fresh
        /// sprite when the redraw finishes.
        /// </summary>
        public void Refresh()
        {
            loadIndex = 0;
            LoadInfo();
        }
        /// <summary>
        /// Reads the picture definition and any saved progress, and allocates both textures at full
        /// size the first time; a refresh draws over the same textures. The pixels are only written
        /// later, by Load.
        /// </summary>
        public void LoadInfo()
        {
            // GetTextureData returns null when the resource is missing, and the lines below read
            // info without checking for that.
            TextureData info = GetTextureData(imageID);

            // 恢复颜色对应
            colorlist = new Dictionary<int, Color>();
            // usedColorsC2S is a JSON array of strings of the form "index:colour". A repeated
            // index makes Dictionary.Add throw.
            List<string> listc2s = JsonMapper.ToObject<List<string>>(info.usedColorsC2S);
            foreach (var section in listc2s)
            {
                string[] colorIndex = section.Split(':');
                colorlist.Add(UtilTools.IntParse(colorIndex[0]), UtilTools.ParseColor(colorIndex[1]));
            }
            // Target indices are stored as one ';'-separated string in row-major order. Cell (x,
            // y) is element y * width + x, so for width 4, cell (1, 2) is element 9.
            string[] _correctData = info.correctDataChar.Split(';');

            // Both grids are allocated again on every call because the width and height come fresh
            // from the definition. The textures are only allocated while null.
            correctData = new int[info.width, info.height];

            if (texRender == null)
                texRender = new Texture2D(info.width, info.height, TextureFormat.RGB24, false);
            if (texRenderCompleted == null)
                texRenderCompleted = new Texture2D(info.width, info.height, TextureFormat.RGBA32, false);

            paintedData = new int[info.width, info.height];

            // 初始化数据 
            size = info.width;
            // Saved progress is looked up by the same picture ID. When none exists, every cell
            // starts as unpainted (-2).
            object obj = SaveLoad.LoadData(typeof(PaintData), imageID);
            if (obj == null)
            {
                for (int y = 0; y < info.height; y++)
                {
                    for (int x = 0; x < info.width; x++)
                    {
                        paintedData[x, y] = -2;
                        correctData[x, y] = UtilTools.IntParse(_correctData[y * info.width + x]);
                    }
                }
            }
            else
            {
                PaintData data = (PaintData)obj;
                // Saved progress uses the same ';'-separated, row-major layout as the definition,
                // but it holds painted indices instead of target indices.
                string[] _paintedData = data.correctDataChar.Split(';');
                for (int y = 0; y < info.height; y++)
                {
                    for (int x = 0; x < info.width; x++)
                    {
                        paintedData[x, y] = UtilTools.IntParse(_paintedData[y * info.width + x]);
                        correctData[x, y] = UtilTools.IntParse(_correctData[y * info.width + x]);
                    }
                }
            }

            // Point filtering keeps each cell a hard-edged block when the small texture is scaled
            // up in the UI.
            texRender.filterMode = FilterMode.Point;
            texRenderCompleted.filterMode = FilterMode.Point;
        }

        /// <summary>
        /// Writes exactly one pixel to both textures per call and returns true once the last pixel
        /// is done, and also when the loader is flagged destroyed. The first call on a fresh loader
        /// only runs LoadInfo and returns false, so drawing W x H pixels takes W*H + 1 calls.
        /// MainPanel.FixedUpdate calls it in a loop under a per-frame budget.
        /// </summary>
        public bool Load()
        {
            if (isdestory)
            {
                return true;
            }
            if (size == 0)
            {
                LoadInfo();
                return false;
            }
            // Example: with size 4, loadIndex 9 gives x = 1 and y = 2.
            int x = loadIndex % size;
            int y = loadIndex / size;
            float brightness;
            Color OnePixelColor = Color.white;
            // A cell outside the picture is transparent in the completed view. In the working view
            // it shows the player's colour if one was applied, or white otherwise.
            if (correctData[x, y] == -1)
            {
                texRenderCompleted.SetPixel(x, y, MainPanel.empty);
                if (paintedData[x, y] == -2)
                {
                    texRender.SetPixel(x, y, Color.white);
                }
                else
                {
                    texRender.SetPixel(x, y, colorlist[paintedData[x, y]]);
                }
            }
            else
            {
                // A cell inside the picture always shows its correct colour in the completed view.
                texRenderCompleted.SetPixel(x, y, colorlist[correctData[x, y]]);

                if (paintedData[x, y] == -2)
                {
                    // Unpainted cells get a gray derived from the target colour's luma, using the
                    // 0.299, 0.587 and 0.114 weights.
                    brightness = colorlist[correctData[x, y]].r * 0.299f + colorlist[correctData[x, y]].g * 0.587f + colorlist[correctData[x, y]].b * 0.114f;

                    // Maps luma from 0..1 into 0.5..1, so hints stay light. Pure red gives 0.299,
                    // which becomes 0.6495, and black gives 0.5.
                    brightness = brightness / 2f + 0.5f;
                    OnePixelColor.r = brightness;
                    OnePixelColor.g = brightness;
                    OnePixelColor.b = brightness;
                }
                else
                {
                    OnePixelColor = colorlist[paintedData[x, y]];
                }
                texRender.SetPixel(x, y, OnePixelColor);
            }
            loadIndex++;
            // Reached just after the final pixel. Textures must be applied before a sprite is
            // built from them, or the pixels set above are not uploaded.
            if (loadIndex == correctData.Length)
            {
                foreach (GameObject item in imgObjs)
                {
                    // Images named FreegetImage or SignGetImage get the completed view, and every
                    // other Image gets the working view.
                    if (item.name.Equals("FreegetImage") || item.name.Equals("SignGetImage"))
                    {
                        OnePixelColor = Color.white;
                        OnePixelColor.a = 0;
                        Image image = item.GetComponent<Image>();
                        texRenderCompleted.Apply();
                        // Display size grows with the picture width: width 100 gives factor 1.0
                        // (320 x 313), and width 50 gives 0.75 (240 x 234.75).
                        image.rectTransform.sizeDelta = new Vector2(320, 313) * (0.5f + 0.5f * size / 100);
                        image.sprite = Sprite.Create(texRenderCompleted, new Rect(0f, 0f, texRenderCompleted.width, texRenderCompleted.height), Vector2.zero);
                        // The sprite starts fully transparent and DOTween fades it to white over
                        // 0.1 s, so the thumbnail fades in.
                        image.color = OnePixelColor;
                        image.DOColor(Color.white, 0.1f);
                        item.SetActive(true);
                    }
                    else
                    {
                        OnePixelColor = Color.white;
                        OnePixelColor.a = 0;
                        Image image = item.GetComponent<Image>();
                        texRender.Apply();
                        image.rectTransform.sizeDelta = new Vector2(320, 313) * (0.5f + 0.5f * size / 100);
                        image.sprite = Sprite.Create(texRender, new Rect(0f, 0f, texRender.width, texRender.height), Vector2.zero);
                        image.color = OnePixelColor;
                        image.DOColor(Color.white, 0.1f);
                        item.SetActive(true);
                    }

                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Registers an Image with this loader. If drawing has not finished, the Image is queued in
        /// imgObjs and gets its sprite from Load. If drawing has finished, the sprite is built and
        /// shown right away.
        /// </summary>
        public void SetImage(GameObject _img)
        {
            if (loadIndex == 0 || (loadIndex != 0 && loadIndex != correctData.Length))
            {
                imgObjs.Add(_img);
            }
            else if (loadIndex != 0)
            {
                if (_img.name.Equals("FreegetImage") || _img.name.Equals("SignGetImage"))
                {
                    Color OnePixelColor = Color.white;
                    OnePixelColor.a = 0;
                    Image image = _img.GetComponent<Image>();
                    image.rectTransform.sizeDelta = new Vector2(320, 313) * (0.5f + 0.5f * size / 100);
                    texRenderCompleted.Apply();
                    image.sprite = Sprite.Create(texRenderCompleted, new Rect(0f, 0f, texRenderCompleted.width, texRender.height), Vector2.zero);
                    image.color = OnePixelColor;
                    image.DOColor(Color.white, 0.1f);
                    _img.SetActive(true);
                }
                else
                {
                    Color OnePixelColor = Color.white;
                    OnePixelColor.a = 0;
                    Image image = _img.GetComponent<Image>();
                    image.rectTransform.sizeDelta = new Vector2(320, 313) * (0.5f + 0.5f * size / 100);
                    texRender.Apply();
                    image.sprite = Sprite.Create(texRender, new Rect(0f, 0f, texRender.width, texRender.height), Vector2.zero);
                    image.color = OnePixelColor;
                    image.DOColor(Color.white, 0.1f);
                    _img.SetActive(true);
                    imgObjs.Add(_img);
                }
            }
        }

        /// <summary>
        /// Only unregisters the Image. The caller decides whether the loader should be destroyed.
        /// </summary>
        public void RemoveImage(GameObject _img)
        {
            imgObjs.Remove(_img);
        }

        /// <summary>
        /// Reads the picture definition from a Resources TextAsset at Images/&lt;id&gt;_ and
        /// deserializes it with BinaryFormatter into TextureData.
        /// </summary>
        TextureData GetTextureData(string imageID)
        {
            // When the asset is missing, the ID is logged as an error and null is returned.
            TextAsset asset = Resources.Load("Images/" + imageID + "_") as TextAsset;
            if (asset == null)
            {
                UnityEngine.Debug.LogError(imageID);
                return null;
            }

            Stream stream = new MemoryStream(asset.bytes);
            BinaryFormatter formatter = new BinaryFormatter();
            return (TextureData)formatter.Deserialize(stream);
        }
        /// <summary>
        /// Destroys both textures and drops the references to the drawing data and the target Images
        /// once no Image shows this picture.
        /// </summary>
        public void Ondestory()
        {
            UnityEngine.Object.Destroy(texRender);
            UnityEngine.Object.Destroy(texRenderCompleted);
            texRender = null;
            paintedData = null;
            correctData = null;
            colorlist = null;
            imgObjs = null;
        }
    }

    /// <summary>
    /// Which list is centred: totle for the catalogue list (loopScroll) or owned for the owned list
    /// (loopScroll2). Update reads this value to decide which way a released swipe settles.
    /// </summary>
    public PanelState panelState = PanelState.totle;
    /// <summary>
    /// Transparent white, assigned in OnInit. It is static so the nested ImageLoader can use it for
    /// cells outside the picture.
    /// </summary>
    public static Color empty;
    private GameObject Root;
    /// <summary>
    /// Owned-pictures list, two pictures per row, built by InitRightScroll.
    /// </summary>
    public LoopVerticalScrollRect loopScroll2;
    /// <summary>
    /// Catalogue list, two pictures per row. InitLeftScroll builds it for the current filter.
    /// </summary>
    private LoopVerticalScrollRect loopScroll;
    private Button totleImageBtn;
    private Button ownedImageBtn;
    private Transform left;
    private Transform mid;
    private Transform right;
    private GameObject adMask;
    public GameObject makeSurePanel;
    /// <summary>
    /// Draw queue used only when needPreload is true. GetImage and Show move a loader to the front
    /// so visible pictures draw first.
    /// </summary>
    private List<ImageLoader> imageLoaders;

    /// <summary>
    /// Preload-mode lookup with one loader per catalogue picture, filled once by PreloadAll.
    /// </summary>
    private Dictionary<string, ImageLoader> imageLoadersDic;
    /// <summary>
    /// Dynamic-mode lookup holding one live loader per picture ID currently shown by at least one
    /// Image.
    /// </summary>
    private Dictionary<string, ImageLoader> dynamicImgLoader = new Dictionary<string, ImageLoader>();
    /// <summary>
    /// Dynamic-mode draw queue. FixedUpdate works only on element 0 and removes it once its Load
    /// returns true.
    /// </summary>
    private List<ImageLoader> dynamicImgLoaderList = new List<ImageLoader>();


    public GameObject freegetPanel;
    private Button freeGetBtn;
    private Button SignGetBtn;
    private GameObject showImg;
    private Button showImgRefresh;
    private Button showImgMovie;
    private GameObject showRoot;
    private RectTransform showrootFalse;
    private RectTransform showrootOpen;
    private GameObject vedioTipText;
    private GameObject markTipText;

    /// <summary>
    /// Picks which loader strategy every method uses. OnInit sets it to false, so the dynamic path
    /// is taken unless that is changed.
    /// </summary>
    private bool needPreload = false;
    /// <summary>
    /// Maximum number of Load calls per FixedUpdate. OnInit raises it to 1000.
    /// </summary>
    private int limit = 100;
    /// <summary>
    /// Horizontal distance from loopScroll's start position to the Left anchor, measured in
    /// WaitOneFrame. Swipe offsets are clamped against it.
    /// </summary>
    private float dis;
    /// <summary>
    /// Current horizontal swipe displacement applied to both lists' start positions. lastOffset
    /// holds the value at which the last tab animation settled.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Start positions recorded after the first frame. While dragging, each list is placed at its
    /// start position plus offset.
    /// </summary>
    private Vector3 l1OriPos;
    private Vector3 l2OriPos;
    private Image freegetImage;
    private bool tweening = false;
    private GameObject makeSureQuitPanel;
    /// <summary>
    /// Value of Player.main.Mark recorded by the OnInit timer. Show compares it with the current
    /// value to decide whether the catalogue must be rebuilt.
    /// </summary>
    private bool lastMarkState = false;
    Button SoundBtn;
    GameObject MusicONImg;
    GameObject MusicOffImg;
    Text Time;
    Text SignTipText;
    public List<ImageInfo> infos;
    public TextureData data;
    public Dictionary<int, Color> colorlist;
    private Vector2 mapsize;
    /// <summary>
    /// Number of Load calls made during the current FixedUpdate, compared with limit.
    /// </summary>
    private int setCount;
    private Vector3 lastPoint;
    private bool moving;
    private Vector3 lastOffset;
    private float tempSpeed;
    private string watchMoviePic;
    /// <summary>
    /// Picture ID held between Delete opening the confirmation panel and SureDelete acting on it.
    /// </summary>
    private string needTodeleteID;
    /// <summary>
    /// Picture currently offered in the recommendation slot. RefreshShowImg uses its Type to pick a
    /// different kind next time.
    /// </summary>
    private ImageInfo showImgID;
    /// <summary>
    /// Loader feeding the recommendation Image. It is kept so the Image can be detached before a
    /// new picture is assigned.
    /// </summary>
    private ImageLoader showImgLoader;

    public MainPanel() : base("MainPanel")
    {
    }

    /// <summary>
    /// Child lookups for the sound toggle happen in Awake so they are set before Start reads them.
    /// </summary>
    void Awake()
    {
        SoundBtn = gameObject.FindChild<Button>("SoundBtn");
        MusicONImg = gameObject.FindChild("MusicONImg");
        MusicOffImg = gameObject.FindChild("MusicOffImg");
    }
    /// <summary>
    /// Syncs the on/off icons and the playing sound to AudioManager.SoundSwitch, then binds the
    /// toggle, which flips the switch and repeats the same sync.
    /// </summary>
    void Start()
    {
        MusicONImg.SetActive(AudioManager.SoundSwitch);
        MusicOffImg.SetActive(!AudioManager.SoundSwitch);
        SoundInit();
        BindButton(SoundBtn, () =>
        {
            AudioManager.SoundSwitch = !AudioManager.SoundSwitch;
            if (AudioManager.SoundSwitch)
            {
                AudioManager.PlaySound(0);
            }
            else
            {
                AudioManager.Stop(0);
            }
            MusicONImg.SetActive(AudioManager.SoundSwitch);
            MusicOffImg.SetActive(!AudioManager.SoundSwitch);
        });
    }
    private void SoundInit()
    {

        if (AudioManager.SoundSwitch)
        {
            AudioManager.PlaySound(0);
        }
        else
        {
            AudioManager.Stop(0);
        }

    }

    /// <summary>
    /// Dynamic-mode entry point: reuses the loader already drawing imgID, or creates one and
    /// appends it to the draw queue. In both cases imgObj is registered, and the loader is returned
    /// so callers can keep it.
    /// </summary>
    private ImageLoader AddLoader(string imgID, GameObject imgObj)
    {
        ImageLoader loader = null;
        if (dynamicImgLoader.TryGetValue(imgID, out loader))
        {
            loader.SetImage(imgObj);
        }
        else
        {
            loader = new ImageLoader(imgID);
            loader.SetImage(imgObj);
            dynamicImgLoader.Add(imgID, loader);
            dynamicImgLoaderList.Add(loader);
        }
        return loader;
    }

    /// <summary>
    /// Redraws a picture whose saved progress may have changed. The loader is moved to the back of
    /// the draw queue so it gets drawn again after the pictures already waiting. An ID with no live
    /// loader is ignored.
    /// </summary>
    private void RefreshLoader(string imgID)
    {
        ImageLoader loader = null;
        if (dynamicImgLoader.TryGetValue(imgID, out loader))
        {
            loader.Refresh();
            dynamicImgLoaderList.Remove(loader);
            dynamicImgLoaderList.Add(loader);
        }
    }

    /// <summary>
    /// Detaches imgObj from its picture and clears its sprite. When no Image is left on that
    /// loader, the loader is removed from both collections and its textures are destroyed. A null
    /// ID is ignored because watchMoviePic or CurrentSignGetPictureID may still be unset.
    /// </summary>
    private void RemoveLoader(string imgID, GameObject imgObj)
    {
        if (imgID == null)
        {
            return;
        }
        ImageLoader loader = null;
        if (dynamicImgLoader.TryGetValue(imgID, out loader))
        {
            loader.RemoveImage(imgObj);
            imgObj.GetComponent<Image>().sprite = null;
            if (loader.imgObjs.Count == 0)
            {
                dynamicImgLoader.Remove(imgID);
                loader.Ondestory();
                dynamicImgLoaderList.Remove(loader);
            }
        }
    }

    protected override void OnClose(bool pushSelf)
    {
    }

    /// <summary>
    /// Looks up every child object and binds the static buttons. Two timers then defer the mark
    /// countdown (0.1 s) and the list build (0.2 s).
    /// </summary>
    protected override void OnInit()
    {
        panelState = PanelState.totle;
        empty = new Color(1, 1, 1, 0);
        tweening = false;
        vedioTipText = gameObject.FindChild("VedioTipText");
        markTipText = gameObject.FindChild("MarkTipText");
        needPreload = false;
        adMask = gameObject.FindChild("ADMask");
        // Allows up to 1000 Load calls, and so about 1000 pixels, per FixedUpdate. Example: a 64 x
        // 64 picture needs 4097 calls, which is five fixed steps.
        limit = 1000;
        Root = gameObject.FindChild("Root");
        imageLoaders = new List<ImageLoader>();
        Time = gameObject.FindChild<Text>("Time");
        imageLoadersDic = new Dictionary<string, ImageLoader>();
        showrootFalse = gameObject.FindChild<RectTransform>("ShowrootFalse");
        showrootOpen = gameObject.FindChild<RectTransform>("ShowrootOpen");
        freegetImage = gameObject.FindChild<Image>("FreegetImage");
        showRoot = gameObject.FindChild("ShowRoot");
        makeSureQuitPanel = gameObject.FindChild("MakeSureQuitPanel");

        showImgRefresh = gameObject.FindChild<Button>("ShowImgRefresh");
        showImg = gameObject.FindChild("ShowImg");
        showImgMovie = gameObject.FindChild<Button>("ShowImgMovie");
        makeSurePanel = gameObject.FindChild("MakeSurePanel");
        freeGetBtn = gameObject.FindChild<Button>("FreeGetBtn");
        freegetPanel = gameObject.FindChild("FreegetPanel");
        GameObject imageObj = gameObject.FindChild("Images");
        totleImageBtn = gameObject.FindChild<Button>("TotleImageBtn");
        ownedImageBtn = gameObject.FindChild<Button>("OwnedImageBtn");
        left = gameObject.FindChild<Transform>("Left");
        mid = gameObject.FindChild<Transform>("Mid");
        right = gameObject.FindChild<Transform>("Right");
        SignGetImage = gameObject.FindChild<Image>("SignGetImage");
        SignPanel = gameObject.FindChild("SignPanel");
        SignGetBtn = gameObject.FindChild<Button>("SignGetBtn");
        SignTipText = gameObject.FindChild<Text>("SignTipText");

        // Claiming the sign-in gift records the picture as unlocked, rebuilds the gallery, opens
        // the picture for painting and marks today as signed.
        BindButton(SignGetBtn, () =>
        {
            Debug.Log("免费获得签到图片");
            Player.main.unlockImage.Add(CurrentSignGetPictureID);
            ResotreBuySuccess();
            UIManager.CreatePanel<LoadingPanel>();
            UIManager.CreatePanel<GamePanel>(true, CurrentSignGetPictureID);
            Hide();
            SignPanel.SetActive(false);
            Sign.mInstance.SignBtnHide();
            SignTimeControler.Sign();
        });

        // Closing the sign panel without claiming also detaches its preview Image, so the preview
        // loader can be freed.
        BindButton("CloseSignPanel", () =>
        {
            SignPanel.SetActive(false);
            RemoveSignGetPic();
        });

        BindButton("CancelQuitBtn", () =>
        {
            makeSureQuitPanel.gameObject.SetActive(false);
        });

        BindButton("OKQuitBtn", () =>
        {
            UnityEngine.Application.Quit();
        });

        // Closing the free-get panel drops the preview loader created by WatchMovie.
        BindButton("CloseFreeget", () =>
        {
            TJGA.T06("CloseFreeget");
            freegetPanel.SetActive(false);
            RemoveWatchMoviePic();
            TJGA.Event("getfree_close");
        });

        loopScroll = gameObject.FindChild<LoopVerticalScrollRect>("LoopScroll");
        loopScroll2 = gameObject.FindChild<LoopVerticalScrollRect>("LoopScroll2");
        // Tab to the catalogue: any running list tweens are killed, then the catalogue moves to
        // Mid and the owned list to Left. The swipe offset is reset to 0 once the move ends, so
        // the next drag starts from the settled position.
        BindButton(totleImageBtn, () =>
        {
            TJGA.T06("TotleImageBtn");
            TJSDK.Instance.AnalyzeEvent("pattern");
            tweening = true;
            panelState = PanelState.totle;
            totleImageBtn.gameObject.SetActive(false);
            ownedImageBtn.gameObject.SetActive(true);
            loopScroll.transform.DOKill();
            loopScroll2.transform.DOKill();
            loopScroll.transform.DOMove(mid.position, 0.1f).OnComplete(() =>
            {
                tweening = false;
                offset.x = 0;
                lastOffset = offset;
            });
            loopScroll2.transform.DOMove(left.position, 0.1f);
        });
        // Tab to the owned list: the mirror of the catalogue tab, ending with the offset set to
        // dis.
        BindButton(ownedImageBtn, () =>
        {
            TJGA.Event("collection_home");
            TJSDK.Instance.AnalyzeEvent("gallery");
            TJGA.T06("OwnedImageBtn");
            tweening = true;
            panelState = PanelState.owned;
            totleImageBtn.gameObject.SetActive(true);
            ownedImageBtn.gameObject.SetActive(false);
            loopScroll.transform.DOKill();
            loopScroll2.transform.DOKill();
            loopScroll.transform.DOMove(right.position, 0.1f).OnComplete(() =>
            {
                tweening = false;
                offset.x = dis;
                lastOffset = offset;
            });
            loopScroll2.transform.DOMove(mid.position, 0.1f);
        });





        // Row prefabs come from this pool and are pushed back when a list recycles a row.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.ImageRoot, imageObj, false);
        BindButton("OKBtn", SureDelete);
        BindButton("CancelBtn", () =>
        {
            TJSDK.Instance.AnalyzeEvent("no");
            TJGA.T06("CancelDelete");
            makeSurePanel.SetActive(false);
            TJGA.Event("no_delete");
        });
        BindButton(showImgRefresh, () =>
        {
            TJGA.T06("RefreshRecommand");
            TJGA.Event("random_recommend");
            TJSDK.Instance.AnalyzeEvent("random");
            RefreshShowImg();
            TJAds.ShowNormal(new TJAds.Param());
        });

        BindButton(showImgMovie, ShowObjMovieClick);

        // When Mark is set, the remaining time is shown in the largest unit above one. Example: 30
        // hours left gives TotalDays 1.25, so "1 天剩余" (days remaining) is shown, and under one
        // minute nothing is shown.
        TimerManager.AddDelayTimer("waitPayInit1", 0.1f, (_args) =>
        {
            if (Player.main.Mark)
            {
                TimeSpan timeleft = Player.main.markTargetTime - System.DateTime.Now;
                if (timeleft.TotalDays > 1)
                    ShowLeftTime((int)timeleft.TotalDays + " 天剩余");
                else if (timeleft.TotalHours > 1)
                    ShowLeftTime((int)timeleft.TotalHours + " 小时剩余");
                else if (timeleft.TotalMinutes > 1)
                    ShowLeftTime((int)timeleft.TotalMinutes + " 分钟剩余");
                lastMarkState = true;
            }
            else
            {
                lastMarkState = false;
            }
        });
        // The lists are built only after this delay, following the mark check above.
        TimerManager.AddDelayTimer("waitPayInit", 0.2f, (_args) =>
        {
            InitLoopScroll();
            RefreshShowImg();
        });
    }

    /// <summary>
    /// The sign button and, once per value of Sign.FirstEnterGame, the sign reward panel are shown
    /// only after the guide has been closed, as recorded in PlayerPrefs.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("GuidePanelClose", 0) == 1)
        {
            Sign.mInstance.SignBtnShow();
            if (Sign.FirstEnterGame == 0)
            {
                Sign.FirstEnterGame++;
                Sign.mInstance.SignRewardPanelShow();
            }
        }

    }

    /// <summary>
    /// Fades the countdown text in over 0.5 s, holds it for 2 s, then fades it out over 0.5 s.
    /// </summary>
    void ShowLeftTime(string _text)
    {
        Time.text = _text;
        Time.DOFade(1, 0.5f).OnComplete(() =>
        {
            Time.DOFade(0, 0.5f).SetDelay(2);
        });
    }

    /// <summary>
    /// In preload mode, creates one loader per catalogue entry and queues all of them in catalogue
    /// order. Duplicate names in infos would make the Dictionary.Add throw.
    /// </summary>
    private void PreloadAll()
    {
        if (needPreload)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                imageLoadersDic.Add(infos[i].Name, new ImageLoader(infos[i].Name));
                imageLoaders.Add(imageLoadersDic[infos[i].Name]);
            }
        }

    }

    private void CheckMarkState()
    {
    }



    /// <summary>
    /// Reads the catalogue, preloads if enabled, builds the catalogue list with its current filter,
    /// then clears and builds the owned list.
    /// </summary>
    private void InitLoopScroll()
    {
        infos = TemplateManager.GetTemplateData<ImageInfoData>().infos;

        PreloadAll();

        TimerManager.AddDelayTimer("CheckMarkState2", 1.5f, (_args) =>
        {
        });
        TimerManager.AddDelayTimer("CheckMarkState", 3f, (_args) =>
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CheckMarkState();
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
            }

        });
        InitLeftScroll();
        loopScroll2.ClearCells();

        InitRightScroll();
    }

    /// <summary>
    /// Rebuilds the catalogue and recommendation after a picture is unlocked, closes the free-get
    /// panel, and resets the filter dropdown to show all pictures.
    /// </summary>
    public void ResotreBuySuccess(int day = 0)
    {
        loopScroll.ClearCells();
        InitLeftScroll();
        RefreshShowImg();

        freegetPanel.SetActive(false);
        RemoveWatchMoviePic();
        if (ImagesClassifyDropdown.mInstance != null)
            ImagesClassifyDropdown.mInstance.ChangeDropDownValue(0); //这儿会强制改变为0 显示所有的图片

    }


    public void ShowQuit()
    {
        makeSureQuitPanel.SetActive(true);
    }
    /// <summary>
    /// Builds the owned list with rows of two. Five owned pictures give 5 / 2 + 1 = 3 rows, and the
    /// sixth cell is hidden by SetInfo2.
    /// </summary>
    private void InitRightScroll()
    {
        int count = Player.main.ownedImage.Count / 2 + 1;
        // The recycle callback detaches both cells' Images from their loaders before the row goes
        // back to the pool, so a reused row never keeps receiving sprites for a picture it no
        // longer shows.
        LoopScrollManager.Start(loopScroll2, count, InitItem2, (item, index) =>
        {
            ImageLoader loader = null;
            // Row index i holds pictures 2i and 2i+1. Either may be past the end of the list on
            // the last row.
            if (2 * index < Player.main.ownedImage.Count)
            {
                if (needPreload)
                {
                    if (imageLoadersDic.TryGetValue(Player.main.ownedImage[2 * index], out loader))
                    {
                        loader.RemoveImage(item.gameObject.FindChild("TargetImage0"));
                    }
                }
                else
                {
                    if (dynamicImgLoader.TryGetValue(Player.main.ownedImage[2 * index], out loader))
                    {
                        RemoveLoader(Player.main.ownedImage[2 * index], item.gameObject.FindChild("TargetImage0"));
                    }
                }
            }
            if (2 * index + 1 < Player.main.ownedImage.Count)
            {
                if (needPreload)
                {
                    if (imageLoadersDic.TryGetValue(Player.main.ownedImage[2 * index + 1], out loader))
                    {
                        loader.RemoveImage(item.gameObject.FindChild("TargetImage1"));
                    }
                }
                else
                {
                    if (dynamicImgLoader.TryGetValue(Player.main.ownedImage[2 * index + 1], out loader))
                    {
                        RemoveLoader(Player.main.ownedImage[2 * index + 1], item.gameObject.FindChild("TargetImage1"));
                    }
                }
            }
            // Both image targets are hidden so a pooled row does not show a stale picture before
            // its new sprite arrives.
            item.gameObject.FindChild("TargetImage0").SetActive(false);
            item.gameObject.FindChild("TargetImage1").SetActive(false);


            PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);
        }, () =>
        {
            return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
        });

    }
    /// <summary>
    /// Rebuilds the catalogue list for one filter. The filter is stored in
    /// StaticCurrentImageClassify first, because InitItem reads that value to choose which source
    /// list fills the cells.
    /// </summary>
    public void InitLeftScroll(ImagesClassifyDropdown.ClassifyDropdownTypeEnum ImagesClassify = ImagesClassifyDropdown.ClassifyDropdownTypeEnum.AllImage)
    {
        switch (ImagesClassify)
        {
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.AllImage:
                Debug.Log("显示所有的图片");
                ImagesClassifyDropdown.StaticCurrentImageClassify = ImagesClassifyDropdown.ClassifyDropdownTypeEnum.AllImage;
                loopScroll.ClearCells();
                // Row count is n / 2 + 1, so an even count such as 4 gives one extra row whose two
                // cells are hidden.
                int count = infos.Count / 2 + 1;
                LoopScrollManager.Start(loopScroll, count, InitItem, (item, index) =>
                {
                    ImageLoader loader = null;
                    if (2 * index < infos.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(infos[2 * index].Name, out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(infos[2 * index].Name, out loader))
                            {
                                RemoveLoader(infos[2 * index].Name, item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                    }
                    if (2 * index + 1 < infos.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(infos[2 * index + 1].Name, out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(infos[2 * index + 1].Name, out loader))
                            {
                                RemoveLoader(infos[2 * index + 1].Name, item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                    }
                    item.gameObject.FindChild("TargetImage0").SetActive(false);
                    item.gameObject.FindChild("TargetImage1").SetActive(false);

                    PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);

                }, () =>
                {
                    return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
                });
                break;
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.UnLockImage:
                Debug.Log("显示没有锁住的图片");
                ImagesClassifyDropdown.StaticCurrentImageClassify = ImagesClassifyDropdown.ClassifyDropdownTypeEnum.UnLockImage;
                loopScroll.ClearCells();
                // Same row layout and recycle rules as the all-pictures case, over
                // Player.main.unlockImage.
                int unlockImageCount = Player.main.unlockImage.Count / 2 + 1;
                LoopScrollManager.Start(loopScroll, unlockImageCount, InitItem, (item, index) =>
                {
                    ImageLoader loader = null;
                    if (2 * index < Player.main.unlockImage.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(Player.main.unlockImage[2 * index], out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(Player.main.unlockImage[2 * index], out loader))
                            {
                                RemoveLoader(Player.main.unlockImage[2 * index], item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                    }
                    if (2 * index + 1 < Player.main.unlockImage.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(Player.main.unlockImage[2 * index + 1], out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(Player.main.unlockImage[2 * index + 1], out loader))
                            {
                                RemoveLoader(Player.main.unlockImage[2 * index + 1], item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                    }
                    item.gameObject.FindChild("TargetImage0").SetActive(false);
                    item.gameObject.FindChild("TargetImage1").SetActive(false);

                    PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);

                }, () =>
                {
                    return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
                });
                break;
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.LockImage:
                Debug.Log("显示加锁的图片");
                ImagesClassifyDropdown.StaticCurrentImageClassify = ImagesClassifyDropdown.ClassifyDropdownTypeEnum.LockImage;
                loopScroll.ClearCells();
                // Same row layout and recycle rules, over Player.main.LockedImage.
                int lockedImageCount = Player.main.LockedImage.Count / 2 + 1;
                LoopScrollManager.Start(loopScroll, lockedImageCount, InitItem, (item, index) =>
                {
                    ImageLoader loader = null;
                    if (2 * index < Player.main.LockedImage.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(Player.main.LockedImage[2 * index], out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(Player.main.LockedImage[2 * index], out loader))
                            {
                                RemoveLoader(Player.main.LockedImage[2 * index], item.gameObject.FindChild("TargetImage0"));
                            }
                        }
                    }
                    if (2 * index + 1 < Player.main.LockedImage.Count)
                    {
                        if (needPreload)
                        {
                            if (imageLoadersDic.TryGetValue(Player.main.LockedImage[2 * index + 1], out loader))
                            {
                                loader.RemoveImage(item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                        else
                        {
                            if (dynamicImgLoader.TryGetValue(Player.main.LockedImage[2 * index + 1], out loader))
                            {
                                RemoveLoader(Player.main.LockedImage[2 * index + 1], item.gameObject.FindChild("TargetImage1"));
                            }
                        }
                    }
                    item.gameObject.FindChild("TargetImage0").SetActive(false);
                    item.gameObject.FindChild("TargetImage1").SetActive(false);

                    PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);

                }, () =>
                {
                    return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
                });
                break;
            default:
                Debug.Log("出现了选择外的图片");
                break;
        }
    }

    /// <summary>
    /// Fills one catalogue row by sending its two cells to the setter that matches the current
    /// filter.
    /// </summary>
    private void InitItem(GameObject item, int index)
    {
        switch (ImagesClassifyDropdown.StaticCurrentImageClassify)
        {
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.AllImage:
                SetInfo(item.gameObject.FindChild("ImageRoot0"), index * 2);
                SetInfo(item.gameObject.FindChild("ImageRoot1"), index * 2 + 1);
                break;
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.UnLockImage:
                SetInfoUnLockImage(item.gameObject.FindChild("ImageRoot0"), index * 2);
                SetInfoUnLockImage(item.gameObject.FindChild("ImageRoot1"), index * 2 + 1);
                break;
            case ImagesClassifyDropdown.ClassifyDropdownTypeEnum.LockImage:
                SetInfoLockImage(item.gameObject.FindChild("ImageRoot0"), index * 2);
                SetInfoLockImage(item.gameObject.FindChild("ImageRoot1"), index * 2 + 1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills one owned-list row with items 2 * index and 2 * index + 1.
    /// </summary>
    void InitItem2(GameObject item, int index)
    {
        SetInfo2(item.gameObject.FindChild("ImageRoot0"), index * 2);
        SetInfo2(item.gameObject.FindChild("ImageRoot1"), index * 2 + 1);
    }
    /// <summary>
    /// Sets up one catalogue cell: it starts drawing the thumbnail and shows buttons according to
    /// lock state. Clicks resolve infos[index] when they happen, not when the cell is bound.
    /// </summary>
    void SetInfo(GameObject root, int index)
    {
        Debug.Log("SetInfoindex:" + index);
        // Index past the end happens on the last row. The whole cell is hidden.
        if (index >= infos.Count)
        {
            root.SetActive(false);
        }
        else
        {
            root.SetActive(true);
            root.gameObject.FindChild("Delete").SetActive(false);
            // The first child of the cell root holds the Image that the loader draws into.
            Image img = root.transform.GetChild(0).GetComponent<Image>();
            GetImage(infos[index].Name, img.gameObject, false);
            root.gameObject.FindChild("Finish").SetActive(false);
            Button freeGetBtn = root.gameObject.FindChild<Button>("Free");
            Button mark = root.gameObject.FindChild<Button>("Mark");
            Button commit = root.gameObject.FindChild<Button>("Commit");
            Button info = root.GetComponent<Button>();
            Button recommand = root.gameObject.FindChild<Button>("Recommend");
            recommand.gameObject.SetActive(true);

            if (TJCfg.adOpen)
            {
                commit.gameObject.SetActive(true);
            }
            else
            {
                commit.gameObject.SetActive(false);
            }

            BindButton(recommand, () =>
            {

                Recommend(infos[index]);

            }, UIBase.ButtonAniType.none);


            // A picture counts as locked when it is not in unlockImage and Mark is off. While Mark
            // is on, every picture opens directly.
            if (!Player.main.unlockImage.Contains(infos[index].Name) && !Player.main.Mark)
            {
                freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());

                Debug.Log("!Player.main.unlockImage.Contains(infos[index].Name) && !Player.main.Mark");
                mark.gameObject.SetActive(true);
                // The free button needs the picture to be ad-unlockable and
                // TJCfgHelp.TJCfgCanShowAD to allow it. This overrides the value set just above.
                if (Player.main.NeedWatchAdunlockImage.Contains(infos[index].Name) && !Player.main.Mark)
                {
                    Debug.Log("-需要看观看可以获得的图片的数量：-" + Player.main.NeedWatchAdunlockImage.Count);
                    freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
                }
                else
                {
                    freeGetBtn.gameObject.SetActive(false);
                }
                // The commit button shows only for commit-unlockable pictures not yet committed,
                // and only when TJCfg.adOpen is set.
                if (Player.main.NeedCommitunlockImage.Contains(infos[index].Name) && !Player.main.Mark && !Commit.HasCommit)
                {
                    if (TJCfg.adOpen)
                    {
                        commit.gameObject.SetActive(true);
                    }
                }
                else
                {
                    commit.gameObject.SetActive(false);
                }
                BindButton(info, () =>
                {
                    TJGA.T07(infos[index].Name);

                    vedioTipText.SetActive(false);
                    markTipText.SetActive(true);
                    OpenMarkPanel(infos[index].Name);
                });
            }
            else
            {
                freeGetBtn.gameObject.SetActive(false);
                mark.gameObject.SetActive(false);
                commit.gameObject.SetActive(false);
                // An unlocked picture opens straight into GamePanel, with a LoadingPanel created
                // first, and the gallery is hidden.
                BindButton(info, () =>
                {
                    TJSDK.Instance.AnalyzeEvent(infos[index].Name);
                    UIManager.CreatePanel<LoadingPanel>();
                    UIManager.CreatePanel<GamePanel>(true, infos[index].Name);
                    TJGA.T07(infos[index].Name);
                    Hide();
                });
            }


            // The free button opens the ad-unlock preview for this picture and passes the cell's
            // buttons so WatchMovie can rebind them after the reward.
            BindButton(freeGetBtn, () =>
            {
                TJSDK.Instance.AnalyzeEvent("lock_AD");
                vedioTipText.SetActive(true);
                markTipText.SetActive(false);
                WatchMovie(infos[index].Name, freeGetBtn, mark, info);

            });
            BindButton(mark, () =>
            {
                vedioTipText.SetActive(false);
                markTipText.SetActive(true);
                OpenMarkPanel(infos[index].Name);
                TJGA.T06("OpenMarkPanel");
            });

            BindButton(commit, () =>
            {
                Debug.Log("进入评论");
                Commit.instance.CommitShow();
            });

        }
    }
    /// <summary>
    /// Sets up one owned-list cell: the Finish badge shows if the picture is in correntImage, the
    /// Delete button asks for confirmation, and a tap opens the picture for painting.
    /// </summary>
    void SetInfo2(GameObject root, int index)
    {
        if (index >= Player.main.ownedImage.Count)
        {
            root.SetActive(false);
        }
        else
        {
            string imageID = Player.main.ownedImage[index];
            root.SetActive(true);
            root.gameObject.FindChild("Finish").SetActive(Player.main.correntImage.Contains(imageID));
            Button free = root.gameObject.FindChild<Button>("Free");
            Button mark = root.gameObject.FindChild<Button>("Mark");
            Button commit = root.gameObject.FindChild<Button>("Commit");
            commit.gameObject.SetActive(false);
            free.gameObject.SetActive(false);
            mark.gameObject.SetActive(false);
            Image img = root.transform.GetChild(0).GetComponent<Image>();
            GetImage(Player.main.ownedImage[index], img.gameObject, true);
            Button delete = root.gameObject.FindChild<Button>("Delete");
            delete.gameObject.SetActive(true);
            BindButton(root.gameObject.FindChild<Button>("Delete"), () =>
            {
                Delete(Player.main.ownedImage[index]);
            });

            root.gameObject.FindChild("Recommend").gameObject.SetActive(false);

            BindButton(root.GetComponent<Button>(), () =>
            {

                TJGA.Event("picture_collection");
                UIManager.CreatePanel<LoadingPanel>();
                UIManager.CreatePanel<GamePanel>(true, Player.main.ownedImage[index]);
                TJGA.T07(Player.main.ownedImage[index]);
                Hide();
                Debug.Log("从获得图片获得");

                // Opening from the owned list also calls TJAds.ShowNormal, unless Mark is set.
                if (!Player.main.Mark)
                    TJAds.ShowNormal(new TJAds.Param());


            });
        }
    }

    /// <summary>
    /// Catalogue cell for the unlocked filter, built like SetInfo but taking the picture ID from
    /// Player.main.unlockImage and hiding the Recommend button.
    /// </summary>
    void SetInfoUnLockImage(GameObject root, int index)
    {
        if (index >= Player.main.unlockImage.Count)
        {
            root.SetActive(false);
        }
        else
        {
            root.SetActive(true);
            root.gameObject.FindChild("Delete").SetActive(false);
            Image img = root.transform.GetChild(0).GetComponent<Image>();
            GetImage(Player.main.unlockImage[index], img.gameObject, false);
            root.gameObject.FindChild("Finish").SetActive(false);
            Button freeGetBtn = root.gameObject.FindChild<Button>("Free");
            Button mark = root.gameObject.FindChild<Button>("Mark");
            Button commit = root.gameObject.FindChild<Button>("Commit");
            Button info = root.GetComponent<Button>();
            Button recommand = root.gameObject.FindChild<Button>("Recommend");
            if (TJCfg.adOpen)
            {
                commit.gameObject.SetActive(true);
            }
            else
            {
                commit.gameObject.SetActive(false);
            }
            recommand.gameObject.SetActive(false);


            if (!Player.main.unlockImage.Contains(Player.main.unlockImage[index]) && !Player.main.Mark)
            {
                freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
                Debug.Log("!Player.main.unlockImage.Contains(Player.main.unlockImage[index]) && !Player.main.Mark");
                mark.gameObject.SetActive(true);
                if (Player.main.NeedWatchAdunlockImage.Contains(Player.main.unlockImage[index]) && !Player.main.Mark)
                {
                    Debug.Log("-需要看观看可以获得的图片的数量：-" + Player.main.NeedWatchAdunlockImage.Count);
                    freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
                }
                else
                {
                    freeGetBtn.gameObject.SetActive(false);
                }
                if (Player.main.NeedCommitunlockImage.Contains(Player.main.unlockImage[index]) && !Player.main.Mark && !Commit.HasCommit)
                {
                    if (TJCfg.adOpen)
                    {
                        commit.gameObject.SetActive(true);
                    }
                }
                else
                {
                    commit.gameObject.SetActive(false);
                }
                BindButton(info, () =>
                {
                    TJGA.T07(Player.main.unlockImage[index]);
                    vedioTipText.SetActive(false);
                    markTipText.SetActive(true);
                    OpenMarkPanel(Player.main.unlockImage[index]);
                });
            }
            else
            {
                freeGetBtn.gameObject.SetActive(false);
                mark.gameObject.SetActive(false);
                commit.gameObject.SetActive(false);
                BindButton(info, () =>
                {
                    TJSDK.Instance.AnalyzeEvent(Player.main.unlockImage[index]);
                    UIManager.CreatePanel<LoadingPanel>();
                    UIManager.CreatePanel<GamePanel>(true, Player.main.unlockImage[index]);
                    TJGA.T07(Player.main.unlockImage[index]);
                    Hide();
                });
            }


            BindButton(freeGetBtn, () =>
            {
                TJSDK.Instance.AnalyzeEvent("lock_AD");
                vedioTipText.SetActive(true);
                markTipText.SetActive(false);
                WatchMovie(Player.main.unlockImage[index], freeGetBtn, mark, info);

            });
            BindButton(mark, () =>
            {
                vedioTipText.SetActive(false);
                markTipText.SetActive(true);
                OpenMarkPanel(Player.main.unlockImage[index]);
                TJGA.T06("OpenMarkPanel");
            });

            BindButton(commit, () =>
            {
                Debug.Log("进入评论");
                Commit.instance.CommitShow();
            });

        }
    }

    /// <summary>
    /// Catalogue cell for the locked filter, built like SetInfo but taking the picture ID from
    /// Player.main.LockedImage and hiding the Recommend button.
    /// </summary>
    void SetInfoLockImage(GameObject root, int index)
    {
        if (index >= Player.main.LockedImage.Count)
        {
            root.SetActive(false);
        }
        else
        {
            root.SetActive(true);
            root.gameObject.FindChild("Delete").SetActive(false);
            Image img = root.transform.GetChild(0).GetComponent<Image>();
            GetImage(Player.main.LockedImage[index], img.gameObject, false);
            root.gameObject.FindChild("Finish").SetActive(false);
            Button freeGetBtn = root.gameObject.FindChild<Button>("Free");
            Button mark = root.gameObject.FindChild<Button>("Mark");
            Button commit = root.gameObject.FindChild<Button>("Commit");
            Button info = root.GetComponent<Button>();
            Button recommand = root.gameObject.FindChild<Button>("Recommend");
            if (TJCfg.adOpen)
            {
                commit.gameObject.SetActive(true);
            }
            else
            {
                commit.gameObject.SetActive(false);
            }
            recommand.gameObject.SetActive(false);


            if (!Player.main.unlockImage.Contains(Player.main.LockedImage[index]) && !Player.main.Mark)
            {
                freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
                Debug.Log("!Player.main.LockedImage.Contains(Player.main.LockedImage[index]) && !Player.main.Mark");
                mark.gameObject.SetActive(true);
                if (Player.main.NeedWatchAdunlockImage.Contains(Player.main.LockedImage[index]) && !Player.main.Mark)
                {
                    Debug.Log("-需要看观看可以获得的图片的数量：-" + Player.main.NeedWatchAdunlockImage.Count);
                    freeGetBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
                }
                else
                {
                    freeGetBtn.gameObject.SetActive(false);
                }
                if (Player.main.NeedCommitunlockImage.Contains(Player.main.LockedImage[index]) && !Player.main.Mark && !Commit.HasCommit)
                {
                    if (TJCfg.adOpen)
                    {
                        commit.gameObject.SetActive(true);
                    }
                }
                else
                {
                    commit.gameObject.SetActive(false);
                }
                BindButton(info, () =>
                {
                    TJGA.T07(Player.main.LockedImage[index]);
                    vedioTipText.SetActive(false);
                    markTipText.SetActive(true);
                    OpenMarkPanel(Player.main.LockedImage[index]);
                });
            }
            else
            {
                freeGetBtn.gameObject.SetActive(false);
                mark.gameObject.SetActive(false);
                commit.gameObject.SetActive(false);
                BindButton(info, () =>
                {
                    TJSDK.Instance.AnalyzeEvent(Player.main.LockedImage[index]);
                    UIManager.CreatePanel<LoadingPanel>();
                    UIManager.CreatePanel<GamePanel>(true, Player.main.LockedImage[index]);
                    TJGA.T07(Player.main.LockedImage[index]);
                    Hide();
                });
            }


            BindButton(freeGetBtn, () =>
            {
                TJSDK.Instance.AnalyzeEvent("lock_AD");
                vedioTipText.SetActive(true);
                markTipText.SetActive(false);
                WatchMovie(Player.main.LockedImage[index], freeGetBtn, mark, info);

            });
            BindButton(mark, () =>
            {
                vedioTipText.SetActive(false);
                markTipText.SetActive(true);
                OpenMarkPanel(Player.main.LockedImage[index]);
                TJGA.T06("OpenMarkPanel");
            });

            BindButton(commit, () =>
            {
                Debug.Log("进入评论");
                Commit.instance.CommitShow();
            });

        }
    }

    /// <summary>
    /// Starts or joins the drawing of picture name into image. In preload mode the picture's loader
    /// jumps to the front of the draw queue if it is still waiting. The isOwned argument is not
    /// read.
    /// </summary>
    private void GetImage(string name, GameObject image, bool isOwned = false)
    {
        if (needPreload)
        {
            // The dictionary indexer throws if name was not in infos when PreloadAll ran.
            ImageLoader imageLoader = imageLoadersDic[name];
            if (imageLoaders.Contains(imageLoader))
            {
                imageLoaders.Remove(imageLoader);
                imageLoaders.Insert(0, imageLoader);
            }
            imageLoader.SetImage(image);
        }
        else
        {
            AddLoader(name, image);
        }

    }

    /// <summary>
    /// Measuring the list positions is deferred to the end of the frame.
    /// </summary>
    protected override void OnOpen(params object[] showParams)
    {
        StartCoroutine(WaitOneFrame());
        Debug.Log("------主页面打开--------");

        if (PlayerPrefs.GetInt("FirstEnter", 0) != 0)
        {
            Debug.Log("-----ShowBanner----------");
        }

    }

    private IEnumerator WaitOneFrame()
    {
        // Waiting for the end of the frame lets layout settle before the start positions and dis
        // are recorded, which swipe clamping depends on.
        yield return new WaitForEndOfFrame();
        l1OriPos = loopScroll.transform.position;
        l2OriPos = loopScroll2.transform.position;
        dis = loopScroll.transform.position.x - left.position.x;
    }




    /// <summary>
    /// Handles a horizontal one-finger drag that slides both lists together, then settles on a tab
    /// when the finger lifts. It reads mouse-button input, which Unity also raises for single
    /// touches by default.
    /// </summary>
    void Update()
    {
        // No swiping while the painting or guide panel is open, with other than exactly one touch,
        // or while either list is still scrolling upward faster than 0.2.
        if (UIManager.HasPanel<GamePanel>() || UIManager.HasPanel<GuidePanel>())
            return;
        if (Input.touchCount != 1)
            return;
        if (loopScroll.velocity.y > 0.2f)
            return;
        if (loopScroll2.velocity.y > 0.2f)
            return;
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            lastPoint = Input.mousePosition;
            moving = false;
        }
        if (Input.GetKey(KeyCode.Mouse0))
        {
            // Per-frame horizontal movement in pixels, positive when the finger moves left and
            // capped at ±200. At most one unit of offset is added or removed per frame.
            tempSpeed = lastPoint.x - Input.mousePosition.x;
            if (tempSpeed > 200)
            {
                tempSpeed = 200;
            }
            if (tempSpeed < -200)
            {
                tempSpeed = -200;
            }
            offset.x -= tempSpeed / 200;
            // offset.x is first clamped to at most 0 and then to at least dis.
            if (offset.x > 0)
            {
                offset.x = 0;
            }
            if (offset.x < dis)
            {
                offset.x = dis;
            }
            if (moving)
            {
                loopScroll.transform.position = Vector3.Lerp(loopScroll.transform.position, l1OriPos + offset, 0.9f);
                loopScroll2.transform.position = Vector3.Lerp(loopScroll2.transform.position, l2OriPos + offset, 0.9f);
            }
            else
            {
                // A drag only becomes a swipe after offset.x moves more than 1 away from the
                // settled value. Until then, vertical scrolling works normally.
                if (Mathf.Abs(offset.x - lastOffset.x) > 1f)
                {
                    moving = true;
                    // The offset is restarted from the settled value, and both ScrollRects are
                    // disabled, so the vertical scroll does not fight the horizontal slide.
                    offset = lastOffset;
                    loopScroll.enabled = false;
                    loopScroll2.enabled = false;
                }
            }
            lastPoint = Input.mousePosition;
        }
        // On release, the ScrollRects are re-enabled and the lists snap to a tab based on distance
        // dragged or last-frame speed.
        if (Input.GetKeyUp(KeyCode.Mouse0) && moving)
        {
            loopScroll.enabled = true;
            loopScroll2.enabled = true;
            Debug.Log("tempSpeed:" + tempSpeed);
            if (panelState == PanelState.owned)
            {
                // From the owned list, the code goes back to the catalogue when offset.x is above
                // two thirds of dis, or when the finger's last frame moved it right by more than
                // 60 px.
                if (offset.x > dis * 2 / 3 || tempSpeed < -60)
                {
                    ToTotle();
                }
                else
                {
                    ToOwned();
                }

            }
            else
            {
                // From the catalogue, the code goes to the owned list when offset.x is below a
                // third of dis, or when the finger's last frame moved it left by more than 60 px.
                // Example: tempSpeed 80 switches to the owned list.
                if (offset.x < dis / 3 || tempSpeed > 60)
                {
                    ToOwned();
                }
                else
                {
                    ToTotle();
                }

            }
            moving = false;
        }
    }

    /// <summary>
    /// Swipe-driven switch to the owned list: 0.2 s tweens, tab buttons swapped, and the offset set
    /// to dis once the catalogue arrives.
    /// </summary>
    private void ToOwned()
    {
        float time = 0.2f;
        totleImageBtn.gameObject.SetActive(true);
        ownedImageBtn.gameObject.SetActive(false);
        loopScroll.transform.DOKill();
        loopScroll2.transform.DOKill();
        loopScroll.transform.DOMove(right.position, time).OnComplete(() =>
        {
            offset.x = dis;
            lastOffset = offset;
        });
        loopScroll2.transform.DOMove(mid.position, time);
        panelState = PanelState.owned;
    }

    /// <summary>
    /// Swipe-driven switch to the catalogue, mirroring ToOwned and ending with the offset at 0.
    /// </summary>
    private void ToTotle()
    {
        float time = 0.2f;
        totleImageBtn.gameObject.SetActive(false);
        ownedImageBtn.gameObject.SetActive(true);
        loopScroll.transform.DOKill();
        loopScroll2.transform.DOKill();
        loopScroll.transform.DOMove(mid.position, time).OnComplete(() =>
        {
            offset.x = 0;
            lastOffset = offset;
        });
        loopScroll2.transform.DOMove(left.position, time);
        panelState = PanelState.totle;
    }

    /// <summary>
    /// Drives drawing for only the first loader in the active queue. It makes at most limit + 1
    /// Load calls per step, and a picture that is not finished keeps its place and its loadIndex
    /// for the next step.
    /// </summary>
    void FixedUpdate()
    {
        if (needPreload)
        {
            if (imageLoaders.Count > 0)
            {
                setCount = 0;
                ImageLoader imageLoader = imageLoaders[0];
                bool load = false;
                while (!load)
                {
                    load = imageLoader.Load();
                    setCount++;
                    if (setCount > limit)
                    {
                        return;
                    }
                }

                // Load returned true, so the picture is complete and leaves the queue. The next
                // loader starts on the next FixedUpdate.
                imageLoaders.Remove(imageLoader);

            }
        }
        else
        {
            if (dynamicImgLoaderList.Count > 0)
            {
                setCount = 0;
                ImageLoader imageLoader = dynamicImgLoaderList[0];
                bool load = false;
                while (!load)
                {
                    load = imageLoader.Load();
                    setCount++;
                    if (setCount > limit)
                    {
                        return;
                    }
                }
                dynamicImgLoaderList.Remove(imageLoader);
            }
        }
    }

    /// <summary>
    /// Hides only the Root child, so this component keeps receiving Update and FixedUpdate calls.
    /// </summary>
    public void Hide()
    {
        Root.SetActive(false);
    }

    /// <summary>
    /// Called when returning from painting refreshImageID: the gallery is shown and that picture's
    /// thumbnail is redrawn from its saved progress. The catalogue is rebuilt if Mark differs from
    /// lastMarkState, and the owned list is rebuilt when refreshOwned is set.
    /// </summary>
    public void Show(string refreshImageID, bool refreshOwned)
    {
        Debug.Log("------Show--------");
        Root.SetActive(true);
        // In preload mode, the loader is put at the front of the queue even if it is already
        // queued, so it can appear twice.
        if (needPreload)
        {
            ImageLoader imageLoader = imageLoadersDic[refreshImageID];
            imageLoader.Refresh();
            imageLoaders.Insert(0, imageLoader);
        }
        else
        {
            RefreshLoader(refreshImageID);
        }

        if (lastMarkState != Player.main.Mark)
        {
            loopScroll.ClearCells();
            InitLeftScroll();
            RefreshShowImg();
        }
        if (refreshOwned)
        {
            InitRightScroll();
        }

        Debug.Log("------主页面show--------");
        // PushIconPanel.Instance.PushClick runs only while Mark is off.
        if (!Player.main.Mark)
            PushIconPanel.Instance.PushClick();
        if (PlayerPrefs.GetInt("FirstEnter", 0) != 0)
        {
            Debug.Log("-----ShowBanner---down-------");
            TJAds.RemoveBanner(new TJAds.Param());
        }

        GiftControl.Instance.GiftIconShow();

        Sign.mInstance.SignBtnShow();


    }

    public void RemoveWatchMoviePic()
    {
        RemoveLoader(watchMoviePic, freegetImage.gameObject);
    }

    /// <summary>
    /// Opens the free-get panel with a preview of imageID and rebinds its button to a reward ad.
    /// Nothing happens if TJCfgHelp.TJCfgCanShowAD is false.
    /// </summary>
    public void WatchMovie(string imageID, Button free, Button mark, Button main)
    {
        if (TJCfgHelp.TJCfgCanShowAD())
        {

        }
        else
        {
            return;
        }

        Debug.Log("开始看广告");
        // Remembered so RemoveWatchMoviePic can detach the preview Image when the panel closes.
        watchMoviePic = imageID;
        freegetPanel.SetActive(true);
        AddLoader(imageID, freegetImage.gameObject);
        // The button is rebound on every call, so the handler acts on the latest imageID and cell
        // buttons.
        BindButton(freeGetBtn, () =>
        {
            Debug.Log("-----freeGetBtn--------");
            TJAds.Param p = new TJAds.Param();
            // On reward: the picture opens for painting, the preview loader is dropped, the cell's
            // free and mark buttons are hidden, and the cell's main button is rebound to open the
            // picture directly. The picture is added to unlockImage without rebuilding the list.
            p.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
            {

                TJGA.T0R();
                UIManager.CreatePanel<LoadingPanel>();
                UIManager.CreatePanel<GamePanel>(true, imageID);
                freegetPanel.SetActive(false);
                RemoveWatchMoviePic();
                Hide();
                free.gameObject.SetActive(false);
                mark.gameObject.SetActive(false);
                BindButton(main, () =>
                {
                    UIManager.CreatePanel<LoadingPanel>();
                    UIManager.CreatePanel<GamePanel>(true, imageID);
                    Hide();
                });
                Player.main.unlockImage.Add(imageID);
                TJSDK.Instance.ShowToast("观看广告成功");
                TJSDK.Instance.AnalyzeEvent("ad_open_click");
            });
            // When no ad is available, only a toast is shown and nothing is unlocked.
            p.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () =>
            {

                TJSDK.Instance.ShowToast("暂无广告，过会儿再试吧");
            });
            p.extraAd = false;
            TJAds.ShowReward(p);

        });
    }


    /// <summary>
    /// Only opens the confirmation panel and remembers the ID. The deletion itself happens in
    /// SureDelete.
    /// </summary>
    private void Delete(string imageID)
    {
        TJGA.Event("delete_picture");
        TJGA.T06("Delete");
        TJSDK.Instance.AnalyzeEvent("del");
        makeSurePanel.SetActive(true);
        needTodeleteID = imageID;
    }

    /// <summary>
    /// Confirmed deletion: the ID is removed from ownedImage, the file at the document path plus ID
    /// is deleted, the picture's thumbnail is redrawn, and the owned list is rebuilt.
    /// </summary>
    private void SureDelete()
    {
        TJGA.Event("yes_delete");
        TJGA.T06("SureDelete");
        TJSDK.Instance.AnalyzeEvent("yes");
        makeSurePanel.SetActive(false);
        // Cells are cleared before ownedImage shrinks, so the recycle callbacks still index the
        // old list.
        loopScroll2.ClearCells();

        Player.main.ownedImage.Remove(needTodeleteID);
        string filepath = SaveLoad.GetDocumentPath() + needTodeleteID;
        //删除文件的文件
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }

        if (needPreload)
        {
            ImageLoader imageLoader = imageLoadersDic[needTodeleteID];
            imageLoader.Refresh();
            imageLoaders.Insert(0, imageLoader);
        }
        else
        {
            RefreshLoader(needTodeleteID);
        }

        // Rebuilding after Remove shifts the later pictures up by one cell.
        InitRightScroll();
    }

    /// <summary>
    /// Asks the catalogue data to Sort relative to the chosen picture, then rebuilds the catalogue
    /// list.
    /// </summary>
    private void Recommend(ImageInfo info)
    {
        TJGA.T06("RecommendSameType");
        TJGA.Event("type_picture");
        TJSDK.Instance.AnalyzeEvent("choose");
        loopScroll.ClearCells();
        TemplateManager.GetTemplateData<ImageInfoData>().Sort(info);

        InitLeftScroll();

    }

    /// <summary>
    /// Chooses a random locked, ad-unlockable picture for the recommendation slot. The slot is then
    /// shown or hidden based on Mark, the candidates, network reachability and
    /// TJCfgHelp.TJCfgCanShowAD.
    /// </summary>
    private void RefreshShowImg()
    {
        // With Mark on, every picture is already open, so the slot is hidden.
        if (Player.main.Mark)
        {
            SetShowImgState(false);
            return;
        }

        List<ImageInfo> infolist = new List<ImageInfo>();
        ImageInfo[] data = TemplateManager.GetTemplateData<ImageInfoData>().data;
        for (int i = 0; i < data.Length; i++)
        {
            if (!Player.main.unlockImage.Contains(data[i].Name) && Player.main.NeedWatchAdunlockImage.Contains(data[i].Name))
            {
                if (showImgID == null)
                    infolist.Add(data[i]);
                else
                {
                    // After the first pick, only pictures of a different Type than the current one
                    // qualify, so the slot varies.
                    if (!data[i].Type.Equals(showImgID.Type))
                        infolist.Add(data[i]);
                }
            }
        }
        if (infolist.Count > 0)
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, so the index falls in
            // 0..Count-1.
            showImgID = infolist[UnityEngine.Random.Range(0, infolist.Count)];

            // The old picture's Image is detached first so its loader can be freed before the new
            // one is attached.
            if (showImgLoader != null)
            {
                if (needPreload)
                {
                    showImgLoader.RemoveImage(showImg);
                }
                else
                {
                    RemoveLoader(showImgLoader.imageID, showImg);
                }
            }
            if (needPreload)
            {
                showImgLoader = imageLoadersDic[showImgID.Name];
                showImgLoader.SetImage(showImg);
                if (imageLoaders.Contains(showImgLoader))
                {
                    imageLoaders.Remove(showImgLoader);
                    imageLoaders.Insert(0, showImgLoader);
                }
            }
            else
            {
                showImgLoader = AddLoader(showImgID.Name, showImg);
            }
        }


        else
        {
            // With no new candidate, an existing recommendation stays in place unchanged. Without
            // one, the slot is hidden.
            if (showImgID != null)
            {
                return;
            }
            else
            {
                SetShowImgState(false);
                return;
            }
        }

        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            SetShowImgState(false);
            Debug.Log("----------NO--Net-------------");
        }
        else
        {
            try
            {

                // The final visibility waits for TJCfg.WaitForData. If setting up that wait
                // throws, the current value is used immediately instead.
                TJCfg.WaitForData(() =>
                {
                    SetShowImgState(TJCfgHelp.TJCfgCanShowAD());

                });
            }
            catch (Exception)
            {
                UnityEngine.Debug.Log("回调出现异常");
                SetShowImgState(TJCfgHelp.TJCfgCanShowAD());
            }

        }
    }

    /// <summary>
    /// Shows or hides the recommendation slot and moves and resizes the catalogue viewport to match
    /// one of two template rects, so the list fills the space the slot leaves.
    /// </summary>
    private void SetShowImgState(bool active)
    {
        showRoot.gameObject.SetActive(active);
        if (active)
        {
            loopScroll.viewport.anchoredPosition = showrootOpen.anchoredPosition;
            loopScroll.viewport.sizeDelta = showrootOpen.sizeDelta;
        }
        else
        {
            loopScroll.viewport.anchoredPosition = showrootFalse.anchoredPosition;
            loopScroll.viewport.sizeDelta = showrootFalse.sizeDelta;
        }
    }

    /// <summary>
    /// Plays a reward ad for the recommended picture. adMask covers the screen for 4 s.
    /// </summary>
    void ShowObjMovieClick()
    {
        TJGA.T06("RecommandMovieClick");
        TJGA.Event("free_picture");
        Debug.Log("---------ShowObjMovieClick---------------");
        TJAds.Param p = new TJAds.Param();
        // On reward: the picture opens for painting, is added to unlockImage, the catalogue and
        // recommendation are rebuilt, and the dropdown resets to all pictures.
        p.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
        {
            UIManager.CreatePanel<LoadingPanel>();
            UIManager.CreatePanel<GamePanel>(true, showImgID.Name);
            Hide();
            Player.main.unlockImage.Add(showImgID.Name);
            loopScroll.ClearCells();
            InitLeftScroll();
            RefreshShowImg();
            TJSDK.Instance.ShowToast("观看广告成功");
            ImagesClassifyDropdown.mInstance.ChangeDropDownValue(0);//显示所有的图片
            TJSDK.Instance.AnalyzeEvent("ad_open_click");
        });
        p.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () =>
        {
            TJSDK.Instance.ShowToast("暂无广告，过会儿再试吧");
        });
        p.extraAd = true;
        TJAds.ShowReward(p);
        TJSDK.Instance.AnalyzeEvent("Achieve_picture");


        adMask.SetActive(true);
        TimerManager.AddDelayTimer("AddDelay", 4f, (_args) =>
        {
            if (adMask.activeSelf)
            {
                adMask.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Opens the mark panel and passes the picture ID to TJGA.T0C.
    /// </summary>
    private void OpenMarkPanel(string imgID)
    {
        UIManager.CreatePanel<MarkPanel>();
        TJGA.T0C(0, imgID, "main_panel");
    }
    void OnApplicationPause(bool pauseStatus)
    {

    }
    #region 签到部分

    /// <summary>
    /// 签到图片的显示模块
    /// </summary>
    public GameObject SignPanel;
    /// <summary>
    /// Preview Image on the sign panel, fed through AddLoader like any thumbnail.
    /// </summary>
    Image SignGetImage;
    /// <summary>
    /// Picture chosen by the last valid SignGetPicShow call. The claim button unlocks it, and
    /// RemoveSignGetPic detaches its preview.
    /// </summary>
    string CurrentSignGetPictureID;

    /// <summary>
    /// 移除显示的签到图片
    /// </summary>
    public void RemoveSignGetPic()
    {
        RemoveLoader(CurrentSignGetPictureID, SignGetImage.gameObject);
    }
    /// <summary>
    /// 签到获得图片的方法
    /// </summary>
    /// <param name="day">当前签到的第几天</param>
    public void SignGetPicShow(int day)
    {
        // Days 0 to 6 each map to one fixed picture ID. -1 and any other value close the panel and
        // log an error without changing CurrentSignGetPictureID.
        switch (day)
        {
            case -1:
                SignPanel.SetActive(false);
                Debug.LogError("非法签到");
                return;
            case 0:
                CurrentSignGetPictureID = "1002060003Deer";
                break;
            case 1:
                CurrentSignGetPictureID = "1006020006FlowerB";
                break;
            case 2:
                CurrentSignGetPictureID = "1002070005Axe";
                break;
            case 3:
                CurrentSignGetPictureID = "1001030008DogH";
                break;
            case 4:
                CurrentSignGetPictureID = "1002030013ChestA";
                break;
            case 5:
                CurrentSignGetPictureID = "1003030005DragonE";
                break;
            case 6:
                CurrentSignGetPictureID = "1001050001Goldfish";
                break;
            default:
                Debug.LogError("非法签到");
                SignPanel.SetActive(false);
                return;
        }
        // The label shows a one-based day, so day 0 reads as day 1.
        SignTipText.text = string.Format("第{0}天签到", (day+1).ToString());
        SignPanel.SetActive(true);
        AddLoader(CurrentSignGetPictureID, SignGetImage.gameObject);
        //显示出此处的图片即可
    }
    #endregion
    /// <summary>
    /// totle centres the catalogue list and owned centres the owned list.
    /// </summary>
    public enum PanelState
    {
        totle, owned
    }
}
