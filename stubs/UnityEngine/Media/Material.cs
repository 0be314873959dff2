// Stand-in for UnityEngine.Material (named colour values only).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        struct Prop { public string name; public Color color; }

        // A list of structs, so Instantiate(material) copies the values.
        List<Prop> _props = new List<Prop>();

        public void SetColor(string name, Color value)
        {
            int i = _props.FindIndex(p => p.name == name);
            if (i < 0) _props.Add(new Prop { name = name, color = value }); else _props[i] = new Prop { name = name, color = value };
        }

        public Color GetColor(string name)
        {
            int i = _props.FindIndex(p => p.name == name);
            return i < 0 ? Color.white : _props[i].color;
        }
    }
}
