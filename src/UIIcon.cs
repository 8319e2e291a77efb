using System.Reflection;
using UnityEngine;

/// <summary>
/// A texture icon loaded from Resources/Icon/: by path, or from any info object with an icon
/// (or spriteName) whose folder follows from its type.
/// </summary>
public class UIIcon : MonoBehaviour
{
    public UITexture icon;
    public bool isChangeSize = true;
    public string iconPath = string.Empty;

    /// <summary>
    /// width/height resize the texture when isChangeSize; posX/posY move the icon and depth
    /// reorders it; -1 leaves each as it is.
    /// </summary>
    public void SetIcon(object obj, int width, int height, int posX, int posY, int depth)
    {
        string path = obj as string;
        if (path == null)
        {
            path = IconPath(obj, false);
        }
        Load(path);
        if (isChangeSize && width > 0 && height > 0)
        {
            icon.width = width;
            icon.height = height;
        }
        if (posX != -1 || posY != -1)
        {
            Vector3 pos = transform.localPosition;
            transform.localPosition = new Vector3(posX != -1 ? posX : pos.x, posY != -1 ? posY : pos.y, pos.z);
        }
        if (depth != -1)
        {
            icon.depth = depth;
        }
    }

    public void SetIcon<T>(T obj, int width = -1, int height = -1)
    {
        SetIcon((object)obj, width, height, -1, -1, -1);
    }

    public void SetBigIcon(object obj)
    {
        Load(IconPath(obj, true));
    }

    private void Load(string path)
    {
        iconPath = path ?? string.Empty;
        if (icon == null)
        {
            icon = GetComponent<UITexture>();
        }
        if (icon != null)
        {
            icon.mainTexture = string.IsNullOrEmpty(iconPath) ? null : Resources.Load("Icon/" + iconPath) as Texture;
        }
    }

    public static string IconPath(object obj, bool big)
    {
        if (obj == null)
        {
            return string.Empty;
        }
        // Data that wraps its table row (a backpack item, a reward, a ship) shows the row's icon.
        obj = TipManager.Info(obj);
        obj = TipManager.Member(obj, "warshipInfo") ?? obj;
        if (obj == null)
        {
            return string.Empty;
        }
        string name = ReadString(obj, "icon") ?? ReadString(obj, "spriteName") ?? string.Empty;
        switch (obj.GetType().Name)
        {
            case "OfficerInfo": return (big ? Config.CaptainIconBigPath : Config.CaptainIconPath) + name;
            case "SailorInfo": return (big ? "SailorBig/" : "Sailor/") + name;
            case "WarshipInfo": return Config.ShipIconPath + name;
            case "SpellInfo": return Config.SkillIconPath + name;
            case "MedalInfo": return Config.MedalIconPath + name;
            default: return Config.PropIconPath + name;
        }
    }

    private static string ReadString(object obj, string member)
    {
        FieldInfo field = obj.GetType().GetField(member, BindingFlags.Public | BindingFlags.Instance);
        if (field != null)
        {
            return field.GetValue(obj) as string;
        }
        PropertyInfo prop = obj.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
        return prop != null ? prop.GetValue(obj, null) as string : null;
    }
}
