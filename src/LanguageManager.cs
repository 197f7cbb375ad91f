using System.Collections.Generic;

/// <summary>
/// Texts of the current language, from the key=value tables that TemplateManager loads; a key
/// with no text in the table shows as it is.
/// </summary>
public class LanguageManager
{
    public static string[] Languages = { "Chinese", "English" };
    public static int LanguageId = 0;
    public static List<LanguageItem> languageItems = new List<LanguageItem>();
    public static TemplateDict<string, TxtTemplate>[] tables = new TemplateDict<string, TxtTemplate>[Languages.Length];

    public static string Get(string key)
    {
        TemplateDict<string, TxtTemplate> table = tables[LanguageId];
        if (table != null && table.HasTemplate(key))
            return table.GetTemplate(key).Value;
        return key;
    }
}
