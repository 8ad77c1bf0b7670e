/*
 * Draws a resource with whichever widget fits it. Assigning resource puts a Texture into a
 * UITexture or an ArchSprite into a UISprite, and swaps the widget component when the type
 * changes. Any other object is stored but leaves the widget unchanged.
 */
using UnityEngine;

/// <summary>
/// 텍스처나 아틀라스 스프라이트를 받아 알맞은 위젯(UITexture/UISprite)으로 그린다.
/// </summary>
public class ArchImageRenderer : MonoBehaviour
{
    private Object _resource;
    private UIWidget _widget;

    public UIWidget widget { get { return _widget; } }

    public Object resource
    {
        get { return _resource; }
        set
        {
            _resource = value;
            Texture texture = value as Texture;
            ArchSprite sprite = value as ArchSprite;
            if (texture != null)
                GetWidget<UITexture>().mainTexture = texture;
            else if (sprite != null)
                GetWidget<UISprite>().mainSprite = sprite;
        }
    }

    private T GetWidget<T>() where T : UIWidget
    {
        // _widget starts null and is set only here; a widget of another type is destroyed and
        // replaced by a new T.
        if (!(_widget is T))
        {
            if (_widget != null)
                Destroy(_widget);
            _widget = gameObject.AddComponent<T>();
        }
        return (T)_widget;
    }
}
