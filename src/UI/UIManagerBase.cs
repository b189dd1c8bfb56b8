/*
 * Holds a panel's serialized elements, which the indexer finds by key. Each Set pushes a value
 * into an element's target: a string goes to a label's text or else a sprite's name, a Vector3
 * goes to local position or scale as isPosition picks, and true relays out a grid. Close destroys
 * the panel's whole object.
 */
using UnityEngine;

/// <summary>
/// 界面基类: 面板上声明的元素按名字取用
/// </summary>
public class UIManagerBase : MonoBehaviour
{
    /// <summary>
    /// 面板元素: 文字或图片名, 缩放或位置, 或重新排列的网格
    /// </summary>
    [System.Serializable]
    public class UIElement
    {
        public string key;
        public Component target;
        public bool isPosition;

        public void Set(string value)
        {
            UILabel label = target.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = value;
            }
            else
            {
                target.GetComponent<UISprite>().spriteName = value;
            }
        }

        public void Set(Vector3 value)
        {
            if (isPosition)
            {
                target.transform.localPosition = value;
            }
            else
            {
                target.transform.localScale = value;
            }
        }

        public void Set(bool reposition)
        {
            if (reposition)
            {
                target.GetComponent<UIGrid>().Reposition();
            }
        }
    }

    public UIElement[] elements;

    public UIElement this[string key]
    {
        // Null when no key matches; with duplicate keys the first one wins.
        get { return System.Array.Find(elements, e => e.key == key); }
    }

    protected virtual void Init()
    {
    }

    public virtual void Close()
    {
        Destroy(gameObject);
    }
}
