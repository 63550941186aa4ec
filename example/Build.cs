using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Small helpers the scenes use to lay out objects, as the editor would.</summary>
public static class Build
{
    /// <summary>A world object at a local position under the parent.</summary>
    public static GameObject Obj(string _name, Transform _parent, Vector3 _local, params Type[] _components)
    {
        GameObject go = new GameObject(_name, _components);
        go.transform.SetParent(_parent, false);
        go.transform.localPosition = _local;
        return go;
    }

    /// <summary>A UI object: its anchored position relative to the parent, its size in pixels.</summary>
    public static GameObject Ui(string _name, Transform _parent, float _x, float _y, float _w = 100, float _h = 30, params Type[] _components)
    {
        GameObject go = new GameObject(_name, typeof(RectTransform));
        go.transform.SetParent(_parent, false);
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(_x, _y);
        rect.sizeDelta = new Vector2(_w, _h);
        foreach (Type t in _components) go.AddComponent(t);
        return go;
    }

    public static Text Label(string _name, Transform _parent, float _x, float _y, string _text = "", float _w = 160)
    {
        Text t = Ui(_name, _parent, _x, _y, _w, 30, typeof(Text)).GetComponent<Text>();
        t.text = _text;
        t.raycastTarget = false;
        return t;
    }

    /// <summary>A label that shows a localized term.</summary>
    public static Text Term(string _name, Transform _parent, float _x, float _y, string _term, float _w = 160)
    {
        Text t = Label(_name, _parent, _x, _y, "", _w);
        t.gameObject.AddComponent<I2.Loc.Localize>().Term = _term;
        return t;
    }

    /// <summary>The button's label shows a localized term.</summary>
    public static void Localized(Button _button, string _term)
    {
        _button.transform.Find("Text").gameObject.AddComponent<I2.Loc.Localize>().Term = _term;
    }

    /// <summary>A button with an image and a child Text, its click wired in the scene.</summary>
    public static Button Button(string _name, Transform _parent, float _x, float _y, UnityAction _onClick, string _text = null, float _w = 120, float _h = 40)
    {
        GameObject go = Ui(_name, _parent, _x, _y, _w, _h, typeof(Image), typeof(Button));
        Label("Text", go.transform, 0, 0, _text ?? _name, _w);
        Button b = go.GetComponent<Button>();
        if (_onClick != null) UnityEventTools.AddPersistentListener(b.onClick, _onClick);
        return b;
    }

    public static Slider Slider(string _name, Transform _parent, float _x, float _y, float _min = 0, float _max = 1, float _w = 200)
    {
        Slider s = Ui(_name, _parent, _x, _y, _w, 20, typeof(Image), typeof(Slider)).GetComponent<Slider>();
        s.minValue = _min;
        s.maxValue = _max;
        return s;
    }

    public static InputField Input(string _name, Transform _parent, float _x, float _y, float _w = 240)
    {
        return Ui(_name, _parent, _x, _y, _w, 40, typeof(Image), typeof(InputField)).GetComponent<InputField>();
    }

    public static Image Image(string _name, Transform _parent, float _x, float _y, float _w = 100, float _h = 100, bool _raycast = false)
    {
        Image i = Ui(_name, _parent, _x, _y, _w, _h, typeof(Image)).GetComponent<Image>();
        i.raycastTarget = _raycast;
        return i;
    }

    /// <summary>A screen-space canvas covering the screen; its children are laid out from its centre.</summary>
    public static Transform Canvas(string _name)
    {
        return Ui(_name, null, 640, 360, 1280, 720).transform;
    }

    public static T Add<T>(GameObject _go, params object[] _fields) where T : Component
    {
        return Wire(_go.AddComponent<T>(), _fields);
    }

    /// <summary>Sets serialized fields by name and value pairs, as the Inspector would.</summary>
    public static T Wire<T>(T _component, params object[] _fields)
    {
        for (int i = 0; i < _fields.Length; i += 2) Player.Game.Set(_component, (string)_fields[i], _fields[i + 1]);
        return _component;
    }
}
