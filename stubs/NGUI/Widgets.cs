// Stand-in for NGUI's NGUITools.AddChild, its widgets UISprite and UILabel, and UIGrid. There is no
// atlas and no renderer: a widget holds its sprite name, text and colour for the player to print.
using System;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab, parent.transform);
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    // NGUI sizes the widget to its sprite's size in the atlas; without an atlas there is nothing to do.
    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

// Lays out its active children in columns of maxPerLine (one when 0), centred on the grid.
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        var shown = Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(t => t.gameObject.activeSelf).ToList();
        int perLine = Math.Max(maxPerLine, 1);
        float columns = (shown.Count + perLine - 1) / perLine;
        for (int i = 0; i < shown.Count; i++)
        {
            shown[i].localPosition = new Vector3((i / perLine - (columns - 1f) / 2f) * cellWidth, -(i % perLine) * cellHeight);
        }
    }
}
