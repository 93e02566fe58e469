// Small helpers the scene builders share: named objects under a parent, boxes, widgets and
// blank placeholders for the art (named materials and textures).
using UnityEngine;

namespace Scenes
{
    /// <summary>
    /// Shared helpers for the scene builders. Obj makes a named object, copies the parent's layer
    /// once, attaches it keeping its local transform, then sets local position and active state;
    /// the other helpers build on it or on a given object to add one component with a few fields
    /// set. Mat and Tex return new, empty assets that carry only a name.
    /// </summary>
    static class Make
    {
        /// <summary>A named object under parent (on its layer), at a local position.</summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
        {
            var go = new GameObject(name);
            // The layer is copied only at creation; a later change to the parent's layer does not
            // reach this child.
            if (parent != null)
            {
                go.layer = parent.layer;
                // false keeps the local transform, so the position set next is relative to the
                // parent.
                go.transform.SetParent(parent.transform, false);
            }
            go.transform.localPosition = new Vector3(x, y, z);
            // An object made active under an inactive parent stays inactive in the hierarchy until
            // the parent is activated.
            go.SetActive(active);
            return go;
        }

        public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(sx, sy, sz);
            box.isTrigger = trigger;
            return box;
        }

        public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
        {
            UILabel label = Obj(name, parent, active: active).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, GameObject parent, bool active = true) =>
            Obj(name, parent, active: active).AddComponent<UISprite>();

        public static Material Mat(string name) => new Material(Shader.Find("Diffuse")) { name = name };
        public static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };

        public static ParticleSystem Particles(GameObject go, float duration, bool loop)
        {
            ParticleSystem ps = go.AddComponent<ParticleSystem>();
            ps.duration = duration;
            // startLifetime equals duration, so a particle born at the start of a cycle lasts the
            // whole cycle.
            ps.startLifetime = duration;
            ps.loop = loop;
            return ps;
        }
    }
}
