/*
 * Checks gameplay rules through their public effects: parsing of key=value text tables, grouping
 * and sorting of picture info, and texture building from saved picture and paint data. It also
 * covers unlock lists, gift codes, daily sign-in and membership expiry. Table tests build their
 * data inline through Ini. The others run inside a Game scope and read its captured Output or
 * PlayerPrefs.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that gameplay rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Parses the text and then calls Init; every table test goes through this order before any
    /// lookup.
    /// </summary>
    static TemplateDict<string, TxtTemplate> Ini(string text)
    {
        TemplateDict<string, TxtTemplate> table = ScriptableObject.CreateInstance<TemplateDict<string, TxtTemplate>>();
        table.BuildIni(text);
        table.Init();
        return table;
    }

    [Fact]
    public void BuildIni_KeyValueLines()
    {
        // Traced: "a=b=c" splits at the first '=' giving "b=c", "[n]" becomes a newline, and a
        // bare \n does not end a row, so d keeps "1\nd2=2". "lone", "empty=" and "=x" are dropped.
        // GetAll counts four while GetTemplate("a") still returns the first value, so the repeated
        // a row is only kept in the full list.
        TemplateDict<string, TxtTemplate> table = Ini("a=b=c\r\nn=x[n]y\r\nlone\r\nempty=\r\n=x\r\nd=1\nd2=2\r\na=second");
        Assert.Equal("b=c", table.GetTemplate("a").Value);
        Assert.Equal("x\ny", table.GetTemplate("n").Value);
        Assert.Equal("1\nd2=2", table.GetTemplate("d").Value);
        Assert.False(table.HasTemplate("lone") || table.HasTemplate("empty") || table.HasTemplate(""));
        Assert.Equal(4, table.GetAll().Length);

        // When no row has an '=', each row is its own key and value, unlike "lone" above.
        TemplateDict<string, TxtTemplate> plain = Ini("one\r\ntwo");
        Assert.Equal("two", plain.GetTemplate("two").Value);
    }

    [Fact]
    public void Lookups_MissingKeyAndNoQuery()
    {
        TemplateDict<string, TxtTemplate> table = Ini("a=1");
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so the logged lookup and duplicate messages can be checked;
        // the finally block restores it even if an assertion throws.
        Console.SetOut(log);
        try
        {
            Assert.Null(table.GetTemplate("b"));
            // Built only for its log line, which counts rows from 1 and is matched as printed.
            Ini("a=1\r\na=2");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Can't find data with b", log.ToString());
        Assert.Contains("Dumplicated key a at TxtTemplate template, row 2", log.ToString());
        // A null query gives an empty result rather than throwing, and a query that matches
        // nothing gives null.
        Assert.Empty(table.QueryAll(null));
        Assert.Null(table.Query((t) => t.Value == "2"));
    }

    [Fact]
    public void ImageInfoData_GroupsByTypeAndSortPutsThePictureFirst()
    {
        ImageInfoData data = ScriptableObject.CreateInstance<ImageInfoData>();
        string rows = "";
        // Type 1 gets a, b and c, of which a and b are subtype x, and type 2 subtype z gets only
        // e.
        foreach (string row in new[] { "a 1 x", "b 1 x", "c 1 y", "d 2 x", "e 2 z", "f 3 x" })
        {
            string[] p = row.Split(' ');
            rows += string.Format("<Property Name=\"{0}\" Size=\"8\" Type=\"{1}\" SubType=\"{2}\"/>", p[0], p[1], p[2]);
        }
        data.BuildString("<Object>" + rows + "</Object>");
        data.Init();
        Assert.Equal(3, data.typeInfos["1"].Count);
        Assert.Equal(2, data.subTypeInfos["1"]["x"].Count);
        Assert.Single(data.subTypeInfos["2"]["z"]);
        // Sort moves the chosen picture to the front while keeping all six entries with no
        // duplicates.
        data.Sort(data.GetTemplate("e"));
        Assert.Equal("e", data.infos[0].Name);
        Assert.Equal(6, data.infos.Count);
        Assert.Equal(6, new System.Collections.Generic.HashSet<ImageInfo>(data.infos).Count);
    }

    [Fact]
    public void ImageLoader_GreyHintTransparentBackgroundPaintedColour()
    {
        string folder = Path.Combine(Path.GetTempPath(), "loader-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Images"));
        TextureData picture = new TextureData();
        picture.width = 3;
        picture.height = 2;
        // Colours are listed by index, and cells run row by row, so cell 3 is (0,1) and blue, and
        // cell 5 is (2,1) and red. A cell of -1 is background: white in progress, transparent when
        // finished.
        picture.usedColorsC2S = "[\"0:FF0000\",\"1:0000FF\"]";
        picture.correctDataChar = "-1;0;0;1;0;0";
        using (FileStream file = File.Create(Path.Combine(folder, "Images", "t_.bytes")))
            new BinaryFormatter().Serialize(file, picture);
        Engine.Reset(folder, folder);
        MainPanel.empty = new Color(1, 1, 1, 0);
        GameObject progress = new GameObject("TargetImage0");
        GameObject finished = new GameObject("FreegetImage");
        progress.AddComponent<Image>();
        finished.AddComponent<Image>();

        MainPanel.ImageLoader loader = new MainPanel.ImageLoader("t");
        loader.SetImage(progress);
        loader.SetImage(finished);
        // Load is polled until it reports done.
        while (!loader.Load())
        {
        }
        Texture2D shown = progress.GetComponent<Image>().sprite.texture;
        // Pixel (1,0) is red, so its grey hint is 0.299 luminance halved and lifted by 0.5, giving
        // 0.6495.
        Assert.Equal(0.299f / 2 + 0.5f, shown.GetPixel(1, 0).g, 4);
        Assert.Equal(Color.white, shown.GetPixel(0, 0));
        Assert.Equal(0, finished.GetComponent<Image>().sprite.texture.GetPixel(0, 0).a);
        Assert.Equal(new Color(0, 0, 1, 1), finished.GetComponent<Image>().sprite.texture.GetPixel(0, 1));
        Assert.Equal(new Color(1, 0, 0, 1), finished.GetComponent<Image>().sprite.texture.GetPixel(2, 1));

        PaintData paint = new PaintData();
        // Only cell 0 is painted, with colour 1, so after Refresh the progress image shows blue at
        // (0,0).
        paint.correctDataChar = "1;-2;-2;-2;-2;-2";
        SaveLoad.SaveData(paint, typeof(PaintData), "t");
        loader.Refresh();
        while (!loader.Load())
        {
        }
        Assert.Equal(new Color(0, 0, 1, 1), progress.GetComponent<Image>().sprite.texture.GetPixel(0, 0));
    }

    [Fact]
    public void Player_DefaultsLockListAndEmptyUnlockList()
    {
        using (Game game = new Game())
        {
            Assert.Equal(new[] { "1000010004", "1000010005", "1006040006", "1006040009" }, Player.main.unlockImage);
            Assert.Equal(27, Player.main.LockedImage.Count);
            // RefreshLockImage has to be called after the unlock list changes before LockedImage
            // reflects it.
            Assert.Equal(4, Player.main.NeedCommitunlockImage.Count);
            Player.main.unlockImage.Add("1001010001");
            Player.main.RefreshLockImage();
            Assert.DoesNotContain("1001010001", Player.main.LockedImage);

            // Saving an empty unlock list and reloading brings back the four defaults.
            Player.main.unlockImage.Clear();
            Player.main.SaveConfig();
            Player.Init();
            Assert.Equal(4, Player.main.unlockImage.Count);
        }
    }

    [Fact]
    public void ExchangeGift_EightCharacterCodeAndNumberRange()
    {
        using (Game game = new Game())
        {
            // Both codes have eight characters and the same letters, so the first is refused for
            // its number alone.
            GiftControl.Instance.Input.text = "ASZX0000";
            GiftControl.Instance.ExchangeGift();
            Assert.Contains("toast: 输入兑换码错误", game.Output);
            Assert.False(GiftControl.Gird_Dog_Rose);
            GiftControl.Instance.Input.text = "ASZX1234";
            GiftControl.Instance.ExchangeGift();
            Assert.True(GiftControl.Gird_Dog_Rose);
            Assert.Contains("1001030002DogB", Player.main.unlockImage);
        }
    }

    [Fact]
    public void SignTimeControler_SameDayRefusedNextDayCountsOn()
    {
        using (Game game = new Game())
        {
            // 0 means never signed, -1 means already signed today, and a last sign day of
            // yesterday counts on to 1.
            Assert.Equal(0, SignTimeControler.GetSignDay());
            SignTimeControler.Sign();
            Assert.Equal(-1, SignTimeControler.GetSignDay());
            PlayerPrefs.SetString("LastSignDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            Assert.Equal(1, SignTimeControler.GetSignDay());
        }
    }

    [Fact]
    public void Membership_EndsAtItsTime()
    {
        // Mark stays true only until markTargetTime has passed.
        Player player = new Player();
        player.markTargetTime = DateTime.Now.AddMinutes(1);
        Assert.True(player.Mark);
        player.markTargetTime = DateTime.Now.AddSeconds(-1);
        Assert.False(player.Mark);
    }
}
