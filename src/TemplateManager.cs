/*
 * Init must run before GetTemplateData or LanguageManager.Get can find anything. It builds the
 * picture catalogue, then one table for each entry of LanguageManager.Languages, stored in
 * LanguageManager.tables at the same index. It then runs Init and InitTemplates on every table
 * before calling the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads every table under ResourceDefine.TablePath at start: the picture catalogue from XML and
/// the language tables from key=value text.
/// </summary>
public class TemplateManager
{
    static Dictionary<Type, TemplateData> templates = new Dictionary<Type, TemplateData>();

    public static void Init(Action callback)
    {
        // Clearing first lets Init run again without a duplicate-key error.
        templates.Clear();
        ImageInfoData imageInfo = ScriptableObject.CreateInstance<ImageInfoData>();
        imageInfo.Build(Resources.Load(ResourceDefine.TablePath + "ImageInfo") as TextAsset);
        templates.Add(typeof(ImageInfoData), imageInfo);

        // Language tables join only this list and not templates, so GetTemplateData finds the
        // catalogue alone.
        List<TemplateData> all = new List<TemplateData>(templates.Values);
        //多语言表
        for (int i = 0; i < LanguageManager.Languages.Length; i++)
        {
            TextAsset text = Resources.Load(ResourceDefine.TablePath + "Language_" + LanguageManager.Languages[i]) as TextAsset;
            TemplateDict<string, TxtTemplate> table = ScriptableObject.CreateInstance<TemplateDict<string, TxtTemplate>>();
            table.BuildIni(text.text);
            LanguageManager.tables[i] = table;
            all.Add(table);
        }

        foreach (TemplateData data in all)
        {
            data.Init();
            data.InitTemplates();
        }
        callback();
    }

    public static T GetTemplateData<T>() where T : TemplateData
    {
        TemplateData data = null;
        // The result is null for any type that was never loaded.
        templates.TryGetValue(typeof(T), out data);
        return data as T;
    }
}
