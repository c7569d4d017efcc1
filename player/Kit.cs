// The player's scene kit: builds a scene's objects in code, as a scene file would hold them,
// and fills the serialized fields that a scene leaves to plain placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Kit keeps three registries for the scene being built: objects by full path, objects by leaf
/// name, and every script component added. Obj, Get, Prefab and Child create objects, Set writes
/// fields by name, and Finish fills serialized fields that are still empty.
/// </summary>
static class Kit
{
    /// <summary>
    /// Keys are full slash paths compared case-sensitively. Calling Obj again with the same path
    /// returns the same object.
    /// </summary>
    static readonly Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();
    /// <summary>
    /// Maps a leaf name, compared case-insensitively, to the first object Obj built with that name.
    /// Fill uses it to match field names to objects. Prefab and Child never add entries.
    /// </summary>
    static readonly Dictionary<string, GameObject> names = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Holds components whose type comes from outside the engine's assembly, in the order they were
    /// added. Finish walks this list and Fill searches it.
    /// </summary>
    static readonly List<Component> scripts = new List<Component>();
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Must run before a scene's builder. Otherwise paths and names would still resolve to objects
    /// from the previous scene.
    /// </summary>
    public static void Begin() { paths.Clear(); names.Clear(); scripts.Clear(); }

    /// <summary>
    /// Graphics, Selectables, Canvas, RectTransform itself and any type in the TMPro namespace all
    /// count as UI, so their object is created with a RectTransform.
    /// </summary>
    static bool IsUi(Type t) => typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t) || t == typeof(Canvas) || t == typeof(RectTransform) || t.Namespace == "TMPro";

    /// <summary>道のり "A/B/C" のオブジェクトを (なければ作って) 返し、部品を足す</summary>
    public static GameObject Obj(string path, params Type[] comps)
    {
        // When the path is already known, only the components it lacks are added below.
        if (!paths.TryGetValue(path, out var go))
        {
            int cut = path.LastIndexOf('/');
            // Recursion builds each missing ancestor first, without components. For "A/B/C" it
            // builds "A", then "A/B", then puts "C" under it.
            GameObject parent = cut < 0 ? null : Obj(path.Substring(0, cut));
            string name = path.Substring(cut + 1);
            // This is decided only when the object is created. A later Obj call that asks for UI
            // components on a plain object does not change its transform. Any name containing
            // "Canvas" starts a UI subtree, because its children then see a RectTransform parent.
            bool rect = comps.Any(IsUi) || parent != null && parent.transform is RectTransform || name.Contains("Canvas");
            go = new GameObject(name, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            paths[path] = go;
            // The first object with a given leaf name wins. A later "X/Back_Btn" does not replace
            // an earlier "Back_Btn".
            if (!names.ContainsKey(name)) names[name] = go;
        }
        foreach (var t in comps)
        {
            // A Selectable on an object with no Graphic gets an Image first.
            if (typeof(Selectable).IsAssignableFrom(t) && go.GetComponent<Graphic>() == null) Add(go, typeof(Image));
            // Types that are already present are skipped, so repeated Obj or Get calls never
            // duplicate a component.
            if (go.GetComponent(t) == null) Add(go, t);
        }
        return go;
    }
    static Component Add(GameObject go, Type t)
    {
        var c = go.AddComponent(t);
        // Recording happens here, the single place components are attached, so Obj, Prefab and
        // Child all feed scripts.
        if (t.Assembly != typeof(GameObject).Assembly) scripts.Add(c);
        // AudioSources get a blank clip named after the object and do not play on awake.
        if (c is AudioSource a) { a.clip = Clip(go.name); a.playOnAwake = false; }
        if (c is ParticleSystem p) p.playOnAwake = false;
        // The Canvas is sized to the screen size at the moment it is added.
        if (c is Canvas && go.GetComponent<RectTransform>() is RectTransform r) r.sizeDelta = new Vector2(Screen.width, Screen.height);
        return c;
    }
    /// <summary>
    /// Get doubles as lookup and creation: it builds the path and adds T when either is missing.
    /// </summary>
    public static T Get<T>(string path) where T : Component => Obj(path, typeof(T)).GetComponent<T>();
    public static GameObject Tag(this GameObject go, string tag) { go.tag = tag; return go; }
    public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }

    /// <summary>プレハブ: シーンにない型紙</summary>
    public static GameObject Prefab(string name, params Type[] comps)
    {
        // Prefabs are not entered in paths or names, so Fill never picks one by field name.
        var go = new GameObject(name, comps.Any(IsUi) ? new[] { typeof(RectTransform) } : new Type[0]);
        // The RectTransform, if needed, already came with the constructor.
        foreach (var t in comps) if (t != typeof(RectTransform)) Add(go, t);
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>子を作る (プレハブの中でも)</summary>
    public static GameObject Child(this GameObject parent, string name, params Type[] comps)
    {
        // The child copies its parent's kind of transform. Unlike Obj, components are added
        // without a duplicate check and the child is not registered.
        var go = new GameObject(name, parent.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in comps) Add(go, t);
        if (Engine.IsPrefab(parent)) Engine.MakePrefab(go);
        return go;
    }

    /// <summary>非公開のものも含めてフィールドを置く</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        // GetField with DeclaredOnly cannot see a base class's private fields, so each base type
        // is tried in turn. The nearest declaring type wins when names repeat.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, All | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return target; }
        }
        // A mistyped field name throws while the scene is being built.
        throw new MissingFieldException(target.GetType().Name, field);
    }
    /// <summary>
    /// Building the Button through Get also gives it an Image if it has no Graphic.
    /// </summary>
    public static void Click(string path, UnityAction a) => Get<Button>(path).onClick.AddListener(a);

    /// <summary>
    /// 22050 samples at 44100 Hz in mono makes a clip half a second long.
    /// </summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 22050, 1, 44100, false);
    public static Texture2D Texture(string name) { var t = new Texture2D(64, 64); t.name = name; return t; }
    /// <summary>
    /// The sprite covers the whole 64x64 texture, with its pivot at the bottom-left corner.
    /// </summary>
    public static Sprite Sprite(string name) { var t = Texture(name); var s = UnityEngine.Sprite.Create(t, new Rect(0, 0, 64, 64), Vector2.zero); s.name = name; return s; }

    /// <summary>空いたままの直列化フィールドを、同じ名前のオブジェクトか置き物で埋める</summary>
    public static void Finish()
    {
        // ToList takes a snapshot because Fill can call Add, which appends to scripts. Scripts
        // added during this pass are not filled themselves.
        foreach (var s in scripts.ToList())
            for (var t = s.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    // Only instance fields that are public or marked SerializeField are
                    // considered, and readonly ones are skipped.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly) continue;
                    object v = f.GetValue(s);
                    // A field is skipped when it holds a live Unity object (destroyed ones convert
                    // to false), or any other non-null value. Empty arrays are the exception
                    // unless their element type is string. For example, a null Sprite field gets
                    // filled, while an empty string[] is kept.
                    if (v is UnityEngine.Object o ? o : v != null && !(v is Array a && a.Length == 0 && f.FieldType.GetElementType() != typeof(string))) continue;
                    object fill = Fill(f.FieldType, f.Name);
                    // A null result leaves the field as it was.
                    if (fill != null) f.SetValue(s, fill);
                }
    }
    static object Fill(Type type, string name)
    {
        if (type == typeof(AudioClip)) return Clip(name);
        if (type == typeof(Texture2D) || type == typeof(Texture)) return Texture(name);
        if (type == typeof(Sprite)) return Sprite(name);
        // Materials get no shader, only the field's name.
        if (type == typeof(Material)) return new Material((Shader)null) { name = name };
        if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType())) return Array.CreateInstance(type.GetElementType(), 0);
        // For example, a field named Back_Btn takes the first object built as Back_Btn. With no
        // match, a new Image object is made under "Canvas".
        if (type == typeof(GameObject)) return names.TryGetValue(name, out var g) ? g : Obj("Canvas/" + name, typeof(Image));
        // Every other non-component type yields null, so such fields stay empty.
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        if (type.Assembly != typeof(GameObject).Assembly)
        {
            // A script-typed field binds to the first registered script of that type or a
            // subclass, whatever its object's name.
            var found = scripts.FirstOrDefault(type.IsInstanceOfType);
            if (found != null) return found;
        }
        var go = names.TryGetValue(name, out var n) ? n : Obj(IsUi(type) ? "Canvas/" + name : name);
        // Transform types use the object's own transform. Other types reuse the existing component
        // or add one.
        var c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? Add(go, type);
        // For example, a RectTransform field whose same-named object has a plain Transform yields
        // null and stays empty.
        return type.IsInstanceOfType(c) ? c : null;
    }
}
