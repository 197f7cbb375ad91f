/*
 * Groups image rows by main theme and by theme plus sub theme, and keeps one ordered list that
 * Sort rearranges around a chosen image. Init must run after a Build call has filled data. It
 * copies the rows into infos in file order and appends each row to its Type list and its
 * Type/SubType list. Sort picks random images from those lists and moves them to the front of
 * infos, then places the chosen image first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageInfoData : TemplateDict<string, ImageInfo>
{
    //<string,<string,list>  string:大主题类型 string:子主题类型 list:此子主题下的所有图片类型集合
    public DictionaryEx<string, DictionaryEx<string, List<ImageInfo>>> subTypeInfos = new DictionaryEx<string, DictionaryEx<string, List<ImageInfo>>>();
    //<string,list>  string:大主题类型  list:此主题下的所有图片类型
    public DictionaryEx<string, List<ImageInfo>> typeInfos = new DictionaryEx<string, List<ImageInfo>>();
    //生成详情页数据
    public List<ImageInfo> infos = new List<ImageInfo>();

    /// <summary>
    /// base.Init builds the key map first; the loop then walks data in file order, so every list
    /// keeps file order.
    /// </summary>
    public override void Init()
    {
        base.Init();
        infos.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            infos.Add(data[i]);
            DictionaryEx<string, List<ImageInfo>> subTypeInfo = null;
            // Creates the inner dictionary the first time a Type appears, so the SubType lookup
            // below always has a target.
            if (!subTypeInfos.TryGetValue(data[i].Type, out subTypeInfo))
            {
                subTypeInfos.Add(data[i].Type, new DictionaryEx<string, List<ImageInfo>>());
                subTypeInfo = subTypeInfos[data[i].Type];
            }
            List<ImageInfo> list = null;
            // A new SubType list is created and receives this row at once; otherwise the row is
            // appended to the existing list.
            if (!subTypeInfo.TryGetValue(data[i].SubType, out list))
            {
                subTypeInfo.Add(data[i].SubType, new List<ImageInfo>());
                subTypeInfo[data[i].SubType].Add(data[i]);
            }
            else
            {
                list.Add(data[i]);
            }
            List<ImageInfo> typeInfo = null;
            if (!typeInfos.TryGetValue(data[i].Type, out typeInfo))
            {
                typeInfos.Add(data[i].Type, new List<ImageInfo>());
                typeInfos[data[i].Type].Add(data[i]);
            }
            else
            {
                typeInfo.Add(data[i]);
            }
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="info">Info.</param>
    public void Sort(ImageInfo info)
    {
        // Counts how many same-subtheme images are now at the front; the theme pass inserts after
        // them.
        int num = 0;

        // The info's Type and SubType must already be present from Init.
        List<ImageInfo> subTypeInfoList = subTypeInfos[info.Type][info.SubType];
        //选取一定的低权重的同主题图片
        List<int> subTypeIndexes = new List<int>();
        for (int i = 0; i < subTypeInfoList.Count; i++)
        {
            subTypeIndexes.Add(i);
        }
        //选取一定数量的大类图片
        List<int> typeIndexes = new List<int>();

        List<ImageInfo> typeInfoList = typeInfos[info.Type];
        for (int i = 0; i < typeInfoList.Count; i++)
        {
            typeIndexes.Add(i);
        }
        // Takes up to five distinct random picks, because each chosen index is removed before the
        // next draw; Random.Range excludes its upper bound.
        for (int i = 0; i < Mathf.Min(5, subTypeInfoList.Count); i++)
        {
            int index = subTypeIndexes[Random.Range(0, subTypeIndexes.Count)];
            subTypeIndexes.Remove(index);
            ImageInfo temp = subTypeInfoList[index];
            // Removes the same image's position in the theme list, so the theme pass cannot pick
            // it again.
            typeIndexes.Remove(typeInfoList.IndexOf(temp));
            infos.Remove(temp);
            // Each pick goes to index 0, so later picks end up ahead of earlier ones.
            infos.Insert(0, temp);
            num++;
        }

        // The bound is re-read on every pass while typeIndexes shrinks. For example, with 3
        // subtheme and 20 theme images, num is 3 and 17 indexes remain, so 5 theme images are
        // placed from position 3 onward.
        for (int i = 0; i < Mathf.Min(8 - num, typeIndexes.Count - num); i++)
        {
            int index = typeIndexes[Random.Range(0, typeIndexes.Count)];
            typeIndexes.Remove(index);
            ImageInfo temp = typeInfoList[index];
            infos.Remove(temp);
            // Inserting at num keeps these theme images behind the subtheme block.
            infos.Insert(num, temp);
        }
        // The chosen image always ends up first, even if it was already picked above.
        infos.Remove(info);
        infos.Insert(0, info);
    }
}
