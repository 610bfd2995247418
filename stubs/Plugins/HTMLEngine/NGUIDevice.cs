// Stand-in for HTMLEngine.NGUI.NGUIDevice and NGUILinkText, the library's NGUI back end: the
// device makes the NGUI widgets for laid-out text, links and images under an NGUIHTML object; a
// link is a label with an NGUILinkText and a collider, and a click on it is handed to its NGUIHTML.
using UnityEngine;

namespace HTMLEngine.NGUI
{
    public class NGUIDevice
    {
        /// <summary>
        /// Width of text in the font size: half the size for narrow (Latin) characters, the full
        /// size for wide (CJK) ones.
        /// </summary>
        internal float MeasureText(string text, int size)
        {
            float width = 0f;
            foreach (char c in text)
            {
                width += c < 0x1100 ? size * 0.5f : size;
            }
            return width;
        }

        internal UILabel AddText(Transform parent, string name, string text, HtColor color, int size, UIFont font, Vector2 pos)
        {
            GameObject go = AddChild(parent, name, pos, size);
            UILabel label = go.AddComponent<UILabel>();
            label.pivot = UIWidget.Pivot.TopLeft;
            label.font = font;
            label.color = new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
            label.text = text;
            return label;
        }

        internal NGUILinkText AddLink(Transform parent, string name, string text, string href, HtColor color, int size, UIFont font, Vector2 pos, float width)
        {
            UILabel label = AddText(parent, name, text, color, size, font, pos);
            NGUILinkText link = label.gameObject.AddComponent<NGUILinkText>();
            link.linkText = href;
            // The collider is in the label's scaled space, where the font size is 1.
            BoxCollider box = label.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(width / size, 1f, 0f);
            box.center = new Vector3(width / size / 2f, -0.5f, 0f);
            return link;
        }

        internal UISprite AddImage(Transform parent, string name, string source, int size, Vector2 pos)
        {
            GameObject go = AddChild(parent, name, pos, size);
            UISprite sprite = go.AddComponent<UISprite>();
            sprite.pivot = UIWidget.Pivot.TopLeft;
            int slash = source.LastIndexOf('/');
            string atlasName = slash >= 0 ? source.Substring(0, slash) : string.Empty;
            sprite.spriteName = source.Substring(slash + 1);
            if (HtEngine.GetExtAltas != null)
            {
                sprite.atlas = HtEngine.GetExtAltas(atlasName);
            }
            return sprite;
        }

        // NGUI widgets take their size from the transform's scale.
        private static GameObject AddChild(Transform parent, string name, Vector2 pos, int size)
        {
            GameObject go = new GameObject(name);
            go.layer = parent.gameObject.layer;
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = new Vector3(size, size, 1f);
            return go;
        }
    }

    public class NGUILinkText : MonoBehaviour
    {
        public string linkText;

        void OnClick()
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                NGUIHTML html = t.GetComponent<NGUIHTML>();
                if (html != null)
                {
                    html.OnLinkClicked(this);
                    return;
                }
            }
        }
    }
}
