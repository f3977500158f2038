// Stand-in for Easy Save 3: the serializer types that the project's ES3Types build on, ES3File,
// and ES3AutoSaveMgr, which saves the components of the scene objects marked with ES3AutoSave
// into one JSON file, SaveData.es3, under Application.persistentDataPath, and loads them back when
// a scene starts, before the other scripts' Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class ES3PropertiesAttribute : Attribute
{
    public readonly string[] members;
    public ES3PropertiesAttribute(params string[] members) { this.members = members; }
}

public abstract class ES3Type
{
    public readonly Type type;
    protected ES3Type(Type type) { this.type = type; }
    public abstract void Write(object obj, ES3Writer writer);
    public abstract object Read<T>(ES3Reader reader);
    /// <summary>Reads into an existing object; value types can only be replaced.</summary>
    public virtual void ReadInto<T>(ES3Reader reader, object obj) => throw new NotSupportedException(type.Name);
}

/// <summary>A type written as one plain JSON value.</summary>
public class ES3ValueType<V> : ES3JsonType
{
    public static ES3Type Instance = new ES3ValueType<V>();
    protected ES3ValueType() : base(typeof(V)) { }
}

/// <summary>A value written as its JSON form (through ES3Json), read back as its type.</summary>
public class ES3JsonType : ES3Type
{
    internal ES3JsonType(Type type) : base(type) { }
    public override void Write(object obj, ES3Writer writer) => writer.data = ES3Json.To(obj);
    public override object Read<T>(ES3Reader reader) => ES3Json.From(reader.data, type);
}
public class ES3Type_bool : ES3ValueType<bool> { }
public class ES3Type_int : ES3ValueType<int> { }
public class ES3Type_float : ES3ValueType<float> { }
public class ES3Type_double : ES3ValueType<double> { }
public class ES3Type_string : ES3ValueType<string> { }

public abstract class ES3ComponentType : ES3Type
{
    protected ES3ComponentType(Type type) : base(type) { }
    protected abstract void WriteComponent(object obj, ES3Writer writer);
    protected abstract void ReadComponent<T>(ES3Reader reader, object obj);
    public override void Write(object obj, ES3Writer writer) => WriteComponent(obj, writer);
    public override object Read<T>(ES3Reader reader) => throw new NotSupportedException("components are read into their object");
    public override void ReadInto<T>(ES3Reader reader, object obj) => ReadComponent<T>(reader, obj);
}

public abstract class ES3ObjectType : ES3Type
{
    protected ES3ObjectType(Type type) : base(type) { }
    protected abstract void WriteObject(object obj, ES3Writer writer);
    protected abstract void ReadObject<T>(ES3Reader reader, object obj);
    protected abstract object ReadObject<T>(ES3Reader reader);
    public override void Write(object obj, ES3Writer writer)
    {
        if (obj == null) { writer.data = null; return; }
        WriteObject(obj, writer);
    }
    public override object Read<T>(ES3Reader reader) => reader.data == null ? null : ReadObject<T>(reader);
    public override void ReadInto<T>(ES3Reader reader, object obj) => ReadObject<T>(reader, obj);
}

/// <summary>An array whose elements go through the element type.</summary>
public class ES3ArrayType : ES3Type
{
    readonly ES3Type elementType;
    public ES3ArrayType(Type type, ES3Type elementType) : base(type) { this.elementType = elementType; }
    public override void Write(object obj, ES3Writer writer)
    {
        writer.data = new JsonData();
        writer.data.SetJsonType(JsonType.Array);
        foreach (object e in (Array)obj)
        {
            var w = new ES3Writer();
            elementType.Write(e, w);
            writer.data.Add(w.data);
        }
    }
    public override object Read<T>(ES3Reader reader)
    {
        Array a = Array.CreateInstance(type.GetElementType(), reader.data.Count);
        for (int i = 0; i < a.Length; i++) a.SetValue(elementType.Read<object>(new ES3Reader(reader.data[i])), i);
        return a;
    }
}

/// <summary>A dictionary: keys as JSON property names, values through the value type.</summary>
public class ES3DictionaryType<K, V> : ES3Type
{
    readonly ES3Type valueType;
    public ES3DictionaryType(ES3Type valueType) : base(typeof(Dictionary<K, V>)) { this.valueType = valueType; }
    public override void Write(object obj, ES3Writer writer)
    {
        writer.data = new JsonData();
        writer.data.SetJsonType(JsonType.Object);
        foreach (KeyValuePair<K, V> pair in (Dictionary<K, V>)obj)
        {
            var w = new ES3Writer();
            valueType.Write(pair.Value, w);
            writer.data[pair.Key.ToString()] = w.data;
        }
    }
    public override object Read<T>(ES3Reader reader)
    {
        var d = new Dictionary<K, V>();
        foreach (string key in reader.data.Keys)
            d[(K)Convert.ChangeType(key, typeof(K))] = (V)valueType.Read<V>(new ES3Reader(reader.data[key]));
        return d;
    }
}

public class ES3Writer
{
    internal JsonData data;
    public void WriteProperty(string name, object value, ES3Type type)
    {
        if (data == null) { data = new JsonData(); data.SetJsonType(JsonType.Object); }
        var w = new ES3Writer();
        if (value != null) type.Write(value, w);
        data[name] = w.data;
    }
}

public class ES3Reader
{
    internal readonly JsonData data;
    string current;
    internal ES3Reader(JsonData data) { this.data = data; }
    public IEnumerable<string> Properties
    {
        get
        {
            foreach (string key in data.Keys.ToList()) { current = key; yield return key; }
        }
    }
    public T Read<T>(ES3Type type)
    {
        JsonData v = data[current];
        return v == null ? default(T) : (T)type.Read<T>(new ES3Reader(v));
    }
    /// <summary>
    /// Skip does nothing in this stub, whereas Easy Save's reader moves past the current property's
    /// value. Here each property is looked up by its key, so a property that is left unread needs
    /// no skipping.
    /// </summary>
    public void Skip() { }
}

/// <summary>Marks a scene object whose project components Easy Save keeps.</summary>
public class ES3AutoSave : MonoBehaviour { }

/// <summary>A save file of keyed values under persistentDataPath.</summary>
public class ES3File
{
    readonly string path;
    JsonData data;
    public ES3File(string fileName)
    {
        path = Path.Combine(Application.persistentDataPath, fileName);
        data = ES3AutoSaveMgr.ReadFile(path);
    }
    public void Clear() => data = ES3AutoSaveMgr.NewObject();
    /// <summary>
    /// A Unity object is stored here only as its name, whereas Easy Save serializes the object's
    /// own data. Loading such a key cannot rebuild the object from this file.
    /// </summary>
    public void Save<T>(string key, T value) =>
        data[key] = value is UnityEngine.Object o ? new JsonData(o.name) : ES3Json.To(value);
    public void Sync() => ES3AutoSaveMgr.WriteFile(path, data);
}

public class ES3AutoSaveMgr
{
    public static ES3AutoSaveMgr Instance = new ES3AutoSaveMgr();
    static Dictionary<Type, ES3Type> types;
    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveData.es3");

    /// <summary>The project's ES3Types (ES3ComponentType and ES3ObjectType subclasses), by the type each serializes.</summary>
    internal static Dictionary<Type, ES3Type> Types()
    {
        if (types != null) return types;
        types = new Dictionary<Type, ES3Type>();
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] all;
            try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type t in all.Where(t => !t.IsAbstract && t.Namespace == "ES3Types" &&
                     (typeof(ES3ComponentType).IsAssignableFrom(t) || typeof(ES3ObjectType).IsAssignableFrom(t))))
            {
                var es3 = (ES3Type)Activator.CreateInstance(t);
                types[es3.type] = es3;
            }
        }
        return types;
    }

    static IEnumerable<(string key, Component c)> Marked(IEnumerable<GameObject> objects) =>
        objects.Where(g => g && g.GetComponents<ES3AutoSave>().Length > 0)
               .SelectMany(g => g.GetComponents<MonoBehaviour>().Where(c => !(c is ES3AutoSave) && c.GetType().Assembly != typeof(ES3AutoSave).Assembly)
               .Select(c => (g.name + "/" + c.GetType().Name, (Component)c)));

    static IEnumerable<FieldInfo> Saved(Type t) =>
        t.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => ES3Json.Saves(f.FieldType));

    /// <summary>Writes every marked component of the live scene objects to SaveData.es3.</summary>
    public void Save()
    {
        JsonData file = ReadFile(FilePath);
        foreach (var (key, c) in Marked(Engine.LiveObjects()))
        {
            var w = new ES3Writer();
            if (Types().TryGetValue(c.GetType(), out ES3Type es3)) es3.Write(c, w);
            else
                foreach (FieldInfo f in Saved(c.GetType()))
                    w.WriteProperty(f.Name, f.GetValue(c), new ES3JsonType(f.FieldType));
            file[key] = w.data ?? NewObject();
        }
        WriteFile(FilePath, file);
    }

    /// <summary>Loads the saved values into the marked components of a scene that was just built.</summary>
    internal static void SceneLoaded(IEnumerable<GameObject> made)
    {
        JsonData file = ReadFile(FilePath);
        foreach (var (key, c) in Marked(made))
        {
            if (!((IDictionary)file).Contains(key)) continue;
            var reader = new ES3Reader(file[key]);
            if (Types().TryGetValue(c.GetType(), out ES3Type es3)) es3.ReadInto<object>(reader, c);
            else
                foreach (string p in reader.Properties)
                {
                    FieldInfo f = Saved(c.GetType()).FirstOrDefault(x => x.Name == p);
                    if (f != null) f.SetValue(c, reader.Read<object>(new ES3JsonType(f.FieldType)));
                }
        }
    }

    internal static JsonData NewObject()
    {
        var d = new JsonData();
        d.SetJsonType(JsonType.Object);
        return d;
    }
    internal static JsonData ReadFile(string path)
    {
        if (!File.Exists(path)) return NewObject();
        try { JsonData d = JsonMapper.ToObject(File.ReadAllText(path)); return d.IsObject ? d : NewObject(); }
        catch (JsonException) { return NewObject(); }
    }
    internal static void WriteFile(string path, JsonData data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        var w = new JsonWriter();
        data.ToJson(w);
        File.WriteAllText(path, w.ToString());
    }
}

/// <summary>Values to JSON and back: numbers, strings, enums, Unity's value types, arrays, lists, dictionaries and plain
/// classes by their public fields; a Unity object inside a plain class by reference (its path in the scene or prefab).</summary>
static class ES3Json
{
    internal static bool Saves(Type t) =>
        t.IsPrimitive || t == typeof(string) || t.IsEnum || t == typeof(decimal) || (t.IsValueType && t.Namespace == "UnityEngine") ||
        (t.IsArray && Saves(t.GetElementType())) ||
        (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) &&
         t.GetGenericArguments().All(Saves)) ||
        (t.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) &&
         t.Namespace == null && !typeof(IEnumerator).IsAssignableFrom(t));

    internal static JsonData To(object v)
    {
        switch (v)
        {
            case null: return null;
            case string s: return new JsonData(s);
            case bool b: return new JsonData(b);
            case int i: return new JsonData(i);
            case long l: return new JsonData(l);
            case float f: return new JsonData((double)f);
            case double d: return new JsonData(d);
            case Enum e: return new JsonData(Convert.ToInt32(e));
            case UnityEngine.Object u: return new JsonData(Reference(u));
            case IDictionary dict:
                var o = ES3AutoSaveMgr.NewObject();
                foreach (DictionaryEntry e in dict) o[Convert.ToString(e.Key, System.Globalization.CultureInfo.InvariantCulture)] = To(e.Value);
                return o;
            case IEnumerable list:
                var a = new JsonData();
                a.SetJsonType(JsonType.Array);
                foreach (object x in list) a.Add(To(x));
                return a;
            default:
                if (v.GetType().IsPrimitive) return new JsonData(Convert.ToDouble(v));
                var obj = ES3AutoSaveMgr.NewObject();
                foreach (FieldInfo f in Members(v.GetType())) obj[f.Name] = To(f.GetValue(v));
                return obj;
        }
    }

    internal static object From(JsonData d, Type t)
    {
        if (d == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string)) return d.IsString ? (string)d : d.ToString();
        if (t == typeof(bool)) return (bool)d;
        if (t.IsEnum) return Enum.ToObject(t, (long)Number(d));
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            return Engine.Objects.Where(g => Reference(g) == (string)d).Select(g => t == typeof(GameObject) ? g : (object)g.GetComponent(t)).FirstOrDefault();
        if (t.IsPrimitive) return Convert.ChangeType(Number(d), t);
        if (t.IsArray)
        {
            Array a = Array.CreateInstance(t.GetElementType(), d.Count);
            for (int i = 0; i < d.Count; i++) a.SetValue(From(d[i], t.GetElementType()), i);
            return a;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(t);
            for (int i = 0; i < d.Count; i++) l.Add(From(d[i], t.GetGenericArguments()[0]));
            return l;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var dict = (IDictionary)Activator.CreateInstance(t);
            Type k = t.GetGenericArguments()[0], v = t.GetGenericArguments()[1];
            foreach (string key in d.Keys) dict[Convert.ChangeType(key, k, System.Globalization.CultureInfo.InvariantCulture)] = From(d[key], v);
            return dict;
        }
        object o = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
        foreach (FieldInfo f in Members(t))
            if (((IDictionary)d).Contains(f.Name)) f.SetValue(o, From(d[f.Name], f.FieldType));
        return o;
    }

    /// <summary>The fields a plain class or value type keeps: saved values and references to Unity objects.</summary>
    static IEnumerable<FieldInfo> Members(Type t) =>
        t.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => Saves(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));

    /// <summary>A Unity object's reference: its path from its root, marked when the root is a prefab.</summary>
    static string Reference(UnityEngine.Object o)
    {
        Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
        string path = t.gameObject.name;
        for (; t.parent != null; t = t.parent) path = t.parent.gameObject.name + "/" + path;
        return (t.gameObject.isAsset ? "prefab:" : "") + path;
    }

    static double Number(JsonData d) => d.IsInt ? (int)d : d.IsLong ? (long)d : d.IsDouble ? (double)d : double.Parse(d.ToString(), System.Globalization.CultureInfo.InvariantCulture);
}
