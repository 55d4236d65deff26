using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as Unity loads it from the scene file: the objects, tags and
/// components the scripts look up, the UI their fields point at (named "Owner.field" so that printed
/// lines read well), the prefabs they copy, and the settings. Each screen is built in its own file.
/// </summary>
public static partial class Scene
{
    public static Settings settings;

    /// <summary>Inactive root holding the prefabs: they are assets, not part of the screen.</summary>
    static Transform prefabs;

    public static void Build(Settings s)
    {
        settings = s;
        Engine.Reset();
        PlayerPrefs.filePath = s.prefsFile;
        Application.version = s.version;
        Engine.BeginScene();
        prefabs = Obj("[Prefabs]", null, false).transform;
        Transform canvas = Obj("Canvas", null).transform;
        BuildSounds(canvas);
        GameObject game = BuildGame(canvas);
        BuildMain(game);
        BuildOnHook(game);
        BuildAds(game);
        BuildNet(game);
        BuildScreens(game);
        BuildLoading(canvas, game);
        BuildStart(canvas);
        Engine.EndScene();
    }

    /// <summary>Every component of type T on screen or off, but not in the prefabs.</summary>
    public static List<T> All<T>()
    {
        List<T> list = new List<T>();
        foreach (T c in Engine.FindAll<T>())
        {
            if (!IsPrefab(((Component)(object)c).transform))
            {
                list.Add(c);
            }
        }
        return list;
    }

    public static List<GameObject> AllObjects()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (Transform t in All<Transform>())
        {
            list.Add(t.gameObject);
        }
        return list;
    }

    static bool IsPrefab(Transform t)
    {
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t == prefabs;
    }

    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, string sprite = null)
    {
        Image img = Add<Image>(name, parent);
        img.sprite = sprite == null ? null : Art(sprite);
        return img;
    }

    /// <summary>A button with a label, wired to a public method as the editor wires it.</summary>
    public static Button Btn(string name, Transform parent, string label, Object target, string method, params object[] args)
    {
        Button b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        if (label != null)
        {
            Label(name + ".label", b.transform, label);
        }
        if (target != null)
        {
            b.onClick.AddPersistentListener(target, method, args);
        }
        return b;
    }

    public static Slider Bar(string name, Transform parent, float max)
    {
        Slider s = Add<Slider>(name, parent);
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// Gives every UI field of a script that is still empty an object of its own under the
    /// script's object, named "Owner.field", as the scene file would: Texts, Images, Buttons,
    /// Sliders, InputFields, AudioSources, Animators, plain objects and placeholder sprites.
    /// </summary>
    public static void Fill(Component owner)
    {
        Fill(owner, owner.transform);
    }

    /// <summary>As Fill, with the new objects under another parent (for scripts whose own children are rows).</summary>
    public static void Fill(Component owner, Transform under)
    {
        string prefix = owner.GetType().Name + ".";
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(owner) != null && !(f.GetValue(owner) is Object && !(Object)f.GetValue(owner)))
            {
                continue;
            }
            System.Type t = f.FieldType;
            object value = null;
            if (t == typeof(Sprite))
            {
                value = Art(f.Name);
            }
            else if (t == typeof(GameObject))
            {
                value = Obj(prefix + f.Name, under);
            }
            else if (t == typeof(Transform) || t == typeof(RectTransform))
            {
                value = Obj(prefix + f.Name, under).transform;
            }
            else if (t == typeof(Button))
            {
                value = Btn(prefix + f.Name, under, null, null, null);
            }
            else if (t == typeof(Text) || t == typeof(Image) || t == typeof(Slider) || t == typeof(InputField) || t == typeof(AudioSource) || t == typeof(Animator))
            {
                value = Obj(prefix + f.Name, under).AddComponent(t);
            }
            if (value != null)
            {
                f.SetValue(owner, value);
            }
        }
    }

    /// <summary>Placeholder art: a blank sprite with the artwork's name.</summary>
    public static Sprite Art(string name)
    {
        Sprite sp = new Sprite();
        sp.name = name;
        return sp;
    }

    public static GameObject Prefab(string name)
    {
        return Obj(name, prefabs);
    }

    static Vector2 Size(float w, float h)
    {
        return new Vector2(w, h);
    }
}
