using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes as Unity would from the scene files: the shared objects of one short
/// table, wired by the names the code's fields and lookups use; every other public GameObject or
/// component field gets a placeholder object of its own. Prefabs are built the same way and only
/// copied by Instantiate.
/// </summary>
public static class Scenes
{
    /// <summary>One shared object: name, tag, components, aliases (field names; "Owner.field" for one owner only), children, start inactive, inspector values.</summary>
    class Entry
    {
        /// <summary>
        /// parent must name an entry listed earlier in the same table. saved adds an ES3AutoSave
        /// component.
        /// </summary>
        public string name, tag = "Untagged", parent;
        public string[] types = new string[0], aliases = new string[0];
        public bool inactive, saved;
        public Dictionary<string, object> values = new Dictionary<string, object>();
    }

    /// <summary>
    /// types and aliases are space-separated. Each value key is "Type.field", and that Type must be
    /// among types.
    /// </summary>
    static Entry E(string name, string types = "", string aliases = "", string tag = "Untagged", string parent = null, bool inactive = false, bool saved = false, params (string, object)[] values) =>
        new Entry
        {
            name = name, tag = tag, parent = parent, inactive = inactive, saved = saved,
            types = types.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
            aliases = aliases.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
            values = values.ToDictionary(v => v.Item1, v => v.Item2),
        };

    /// <summary>
    /// SceneManager must stay first, because Build drops the first entry when one already exists.
    /// </summary>
    static readonly Entry[] Login =
    {
        E("SceneManager", "SceneController", "SceneController", tag: "SceneManager"),
        E("LoginManager", "LoginManager"),
    };

    /// <summary>Placeholders that the scene holds hidden until the code shows them ("Owner.field" for one owner only): every
    /// alert, and these popups, offers, icons and the tutorial's faces and talks.</summary>
    static readonly HashSet<string> Hidden = new HashSet<string>(
        ("Notstable loginbtn signbtn Adpop10.AD Adpop10.coinAD Selfad Nicknamepop LoadingScreen Level2 Level3 Level4 ChangeHeart Levelupflag " +
         "Stareffect Myvoice.Heart Myvoice.Money Myvoice.Bad Textback Ktextback Fire Point1 Point2 Tmusic").Split(' ')
        .Concat(Enumerable.Range(1, 8).SelectMany(i => new[] { "Topitem" + i, "Heart" + i, "Face" + i, "KFace" + i, "Talk" + i, "Ktalk" + i })));

    /// <summary>Parts that sit under another part of their owner, as the code hides them together: an offer's text under
    /// its panel; a slot's texts and buttons under the slot (title1, Slot1btn under Slot1), by the number in their name.</summary>
    static readonly Dictionary<string, string> Under = new Dictionary<string, string>
    {
        { "Adpop10.gem", "AD" }, { "Adpop10.coin", "coinAD" }, { "UIController.Waitingalertfloor", "Waitingalert" },
    };

    /// <summary>
    /// Returns the field holding the part this field sits under, or null. The Under table is
    /// checked first. Otherwise the number in the name picks a slot: "title1" gives "Slot1" if the
    /// owner has a Slot1 field. "Slot1" itself, names without a number, and numbers starting with 0
    /// give null.
    /// </summary>
    static string UnderField(Type owner, string field)
    {
        if (Under.TryGetValue(owner.Name + "." + field, out string part)) return part;
        Match m = Regex.Match(field, @"^\D+?([1-9]\d*)\D*$");
        string slot = "Slot" + m.Groups[1].Value;
        return m.Success && field != slot && owner.GetField(slot) != null ? slot : null;
    }

    static readonly Entry[] Theater =
    {
        E("PropertyManager", "Property", "Property", saved: true, values: new[] { ("Property.coin", (object)100.0), ("Property.gem", 10), ("Property.energy", 10) }),
        E("Timer", "Timer", "Time Timemanager", tag: "Timer", saved: true),
        E("UIManager", "UIController", "UIController"),
        E("FloorInfo", "FloorInfo FloorController", "Floor Floorinfo Propertyfloor", tag: "FloorInfo", saved: true,
          values: new[] { ("FloorInfo.firsttime", (object)true), ("FloorController.open", true), ("FloorInfo.waitingpointx", 3f), ("FloorInfo.inmoviespot", 6f) }),
        E("BuildingManager", "BuildingInfo BuildingController", "BuildingInfo Buildinginfo Buildingmanager BuildingController", tag: "BuildingInfo", saved: true,
          values: new[] { ("BuildingInfo.newgame", (object)true), ("BuildingController.floorspace", 1f) }),
        E("Boxoffice", "Info", "BoxInfo Boxinfo Propertybox", saved: true, values: new[] { ("Info.opencheck", (object)true), ("Info.boxcheck", true),
          ("Info.speed", 6f), ("Info.waitingpointx", 1.5f), ("Info.waitingpointy", 2.4f), ("Info.price", 1.0), ("Info.priceoption", 100f) }),
        E("Concession", "Info", "ConInfo Coninfo Propertycon", saved: true, values: new[] { ("Info.opencheck", (object)true),
          ("Info.speed", 6f), ("Info.waitingpointx", 9f), ("Info.waitingpointy", 2.4f), ("Info.price", 1.0), ("Info.priceoption", 100f) }),
        E("Set", "Boxsetting Consetting", "Qm"),
        E("LevelM", "LevelM", saved: true, values: new[] { ("LevelM.firstcheck", (object)true) }),
        E("ItemM", "ItemFun", "ItemFun", saved: true, values: new[] { ("ItemFun.firstcheck", (object)true) }
          .Concat(Enumerable.Range(1, 8).Select(i => ("ItemFun.itemtime" + i, (object)300))).ToArray()),
        E("HeartM", "HeartM", saved: true, values: new[] { ("HeartM.firstcheck", (object)true) }),
        E("NetworkM", "NetworkM", saved: true, values: new[] { ("NetworkM.firstcheck", (object)true) }),
        E("CusManager", "Totalcus ObjectPooler2", "CusM CustomerManager Totalcus", tag: "CusManager", saved: true, values: new[] { ("Totalcus.newgame", (object)true), ("Totalcus.walkingspeed", 1f) }),
        E("Purchaser", "Purchaser", saved: true),
        E("AdM", "ADmanager"),
        E("TutorialM", "Tutorial", saved: true),
        E("Inviting", "Inviting", saved: true, values: new[] { ("Inviting.open", (object)true) }),
        E("Shutter", "Shutter", tag: "Nextfloor"), E("FloorParent", aliases: "Shutter.Parent"),
        E("MusicManager", "MusicM", "MusicM", saved: true),
        E("PopPanel"),
        E("FloorLevelupPop", "Levelupfloor", "Levelupwindow", parent: "PopPanel", inactive: true),
        E("FloorPop", "Floorsetting", "Settingwindow", parent: "PopPanel", inactive: true),
        E("Choice", "ScreenPick", "ScreenPick", tag: "Choice"),
        E("ScreenChoice", "SCupdate", parent: "Choice", inactive: true),
        E("MovieChoice", "MovieChoiceUI", "MC", parent: "Choice", inactive: true),
        E("SpinResult", "MovieUnlock", "Mymoviepop.ScreenPick ReMovie.ScreenPick Usermoviepop.ScreenPick", inactive: true),
        E("SpinWheel", "SpinWheel", inactive: true),
        E("Boxobject", "Levelup", inactive: true),
        E("Conobject", "Levelupcon", inactive: true),
        E("Idlepop", "Idle", inactive: true),
        E("DailyresultPOP", "Dailyresult", inactive: true),
        E("Effect"), E("broom", parent: "Effect"),
        E("ParticleCanvas"), E("Menji", parent: "ParticleCanvas"),
        E("Headfloor", tag: "headfloor"),
        E("Strongbtnsound", tag: "Strongbtnsound"),
        E("Background", "Background"), E("ApplicationSet", "ApplicationSet"), E("SliderUI", "SliderUI"),
        E("Ticketslider", "Slider", parent: "SliderUI", values: new[] { ("Slider.minValue", (object)50f), ("Slider.maxValue", 200f) }),
        E("Conslider", "Slider", parent: "SliderUI", values: new[] { ("Slider.minValue", (object)50f), ("Slider.maxValue", 200f) }),
        E("Adpop10", "Adpop10"), E("Boxpop", "Boxpop", inactive: true), E("Conpop", "Conpop", inactive: true),
        E("Couponpop", "Couponpop", inactive: true), E("DailyPop", "DailyPop", inactive: true), E("MyItemPop", "MyItemPop", inactive: true),
        E("Mymoviepop", "Mymoviepop", inactive: true), E("PickMoviePop", "PickMoviePop", inactive: true), E("ReMovie", "ReMovie", inactive: true),
        E("SettingPop", "SettingPop", inactive: true), E("WorldMapM", "WorldMapM", inactive: true),
        E("HeartMoving", "HeartMoving"), E("Upup", "Upup"), E("Close1", "Close1"), E("Close3", "Close3"), E("Whirl", "Whirl"),
        E("Rotatearound", "Rotatearound"), E("Rotationeffect", "Rotationeffect"),
        E("CanvasPosition", "CanvasPosition"), E("CanvasSizeCheck", "CanvasSizeCheck"), E("CanvasSizeCheck2", "CanvasSizeCheck2"),
        E("Boundary", "DestroyByBoundary"),
        E("CFX_AutoRotate", "CFX_AutoRotate"), E("CFX_Demo_RandomDir", "CFX_Demo_RandomDir"), E("CFX_Demo_Translate", "CFX_Demo_Translate"),
        E("CFX_Demo_RandomDirectionTranslate", "CFX_Demo_RandomDirectionTranslate"), E("CFX_Demo_RotateCamera", "CFX_Demo_RotateCamera"),
        E("CFX_AutoDestructShuriken", "CFX_AutoDestructShuriken"), E("Usermoviepop", "Usermoviepop", inactive: true), E("WheelIntro", "WheelIntro", inactive: true),
    };

    /// <summary>
    /// The map scene shares only the world map manager.
    /// </summary>
    static readonly Entry[] Map = { E("WorldMapM", "WorldMapM") };

    /// <summary>The buttons that the code locks (interactable = false), by the press each makes: "Owner.Method [args]" to its Button field.</summary>
    public static readonly Dictionary<string, string> Buttons = new[] { "MyItemPop", "Mymoviepop", "Usermoviepop", "ReMovie", "MovieChoiceUI" }
        .SelectMany(o => new[] { (o + ".Lefttouch", "leftbtn"), (o + ".Righttouch", "rightbtn") })
        .Concat(Enumerable.Range(1, 8).Select(k => ($"DailyPop.Day{k}", $"b{k}")))
        .Concat(Enumerable.Range(1, 6).SelectMany(k => new[] { ($"MyItemPop.AllChoice {k}", $"Slot{k}btn"), ($"Mymoviepop.Movietext{k}", $"Slot{k}btn"), ($"Usermoviepop.Choice{k}", $"Slot{k}btn") }))
        .Concat(new[] { ("Floorsetting.Adbutton", "b1"), ("Floorsetting.Usinggemadplus", "b2"), ("SettingPop.SaveCafeData", "Saveobject"),
                        ("SettingPop.LoadCafeData", "Loadobject"), ("Shutter.Usingenergy", "button") })
        .ToDictionary(b => b.Item1, b => b.Item2);

    /// <summary>Prefabs: the root's components ("Child/Type": on an inactive child, "Child:Type": on an active one); their inner fields are wired inside the prefab first.</summary>
    static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
    {
        { "Floor", "FloorCheck Floorleftgraph ObjectPooler State:FloorState W/FloorState02 SeatMoving/SeatMoving " +
                   string.Join(" ", Enumerable.Range(1, 8).Select(i => $"Genre{i}/Genre0{i} Genre{i}max/Genre0{i}")) },
        { "Customer", "Newplayer" },
        { "popcorn", "Randomme" }, { "coke", "Randomme" }, { "broomprefab", "Broommoving" },
        { "voice", "Myvoice" },
    };

    /// <summary>Which prefab a field holds, by owner and field name.</summary>
    static readonly Dictionary<string, string> PrefabFields = new Dictionary<string, string>
    {
        { "BuildingController.Floor", "Floor" }, { "Shutter.Prefab", "Floor" }, { "Inviting.Prefab", "Customer" },
    };

    /// <summary>Prefab fields that hold the prefab's own part, though a scene object has that name.</summary>
    static readonly HashSet<string> OwnParts = new HashSet<string> { "Myvoice.Background", "FloorState.Shutter" };

    /// <summary>Prefab fields that name one part of the prefab under two names: the brooms' parent.</summary>
    static readonly Dictionary<string, string> PrefabAliases = new Dictionary<string, string> { { "BroomParent", "Broom" } };

    /// <summary>Inspector values of prefabs: a new floor takes its number when it starts.</summary>
    static readonly Dictionary<string, object> PrefabValues = new Dictionary<string, object> { { "FloorCheck.myfloor", 1 } };

    /// <summary>
    /// Any project type serves as an anchor; all game components are looked up in its assembly.
    /// </summary>
    static readonly Assembly GameAssembly = typeof(Property).Assembly;
    static Dictionary<string, GameObject> shared;
    static Dictionary<string, GameObject> prefabs;
    /// <summary>
    /// Kept across builds; Placeholder refuses to add game components to these objects.
    /// </summary>
    static readonly HashSet<GameObject> tableObjects = new HashSet<GameObject>();

    public static void Register()
    {
        // Each index builds its table fresh when that scene loads. Missing components are filled
        // in by Placeholder.
        SceneManager.Register(0, () => Build(Login));
        SceneManager.Register(1, () => Build(Theater));
        SceneManager.Register(2, () => Build(Map));
        Engine.MissingComponent = Placeholder;
    }

    static void Build(Entry[] table)
    {
        shared = new Dictionary<string, GameObject>();
        prefabs = new Dictionary<string, GameObject>();
        // Returning to the login scene keeps the existing SceneController instead of making a
        // second one.
        if (table == Login && GameObject.FindGameObjectWithTag("SceneManager") != null) table = table.Skip(1).ToArray();
        var made = new List<(Entry, GameObject)>();
        foreach (Entry e in table)
        {
            var g = new GameObject(e.name) { tag = e.tag };
            g.isPlaceholder = true;
            if (e.parent != null) g.transform.SetParent(shared[e.parent].transform);
            foreach (string t in e.types) g.AddComponent(TypeNamed(t));
            if (e.saved) g.AddComponent<ES3AutoSave>();
            foreach (var v in e.values)
            {
                string[] p = v.Key.Split('.');
                // The key's type must be on this object; otherwise c is null and SetValue throws.
                Component c = g.GetComponent(TypeNamed(p[0]));
                c.GetType().GetField(p[1]).SetValue(c, v.Value);
            }
            shared[e.name] = g;
            tableObjects.Add(g);
            // A later entry using the same alias replaces the earlier one in shared.
            foreach (string a in e.aliases) shared[a] = g;
            made.Add((e, g));
        }
        // Wiring starts only after every entry exists, so a field can reach any shared object
        // regardless of table order.
        foreach (var (e, g) in made)
            foreach (Component c in g.GetComponents<Component>()) Wire(c, null);
        // Entries are deactivated only after every object has been wired.
        foreach (var (e, g) in made) if (e.inactive) g.SetActive(false);
    }

    /// <summary>Fills the unset public fields of a project component: shared objects by name, else a placeholder child of its own.</summary>
    static void Wire(Component c, GameObject prefabRoot)
    {
        Type type = c.GetType();
        // Engine and library components keep their own defaults.
        if (type.Assembly != GameAssembly) return;
        // Fields that sit under another part are wired last, so the slot they hang from is already
        // filled.
        foreach (var (f, under) in type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => (f, UnderField(type, f.Name))).OrderBy(x => x.Item2 != null))
        {
            object value = f.GetValue(c);
            // Falls back to the component's own object when the slot field holds no GameObject.
            Transform parent = under == null ? c.transform : ((type.GetField(under).GetValue(c) as GameObject)?.transform ?? c.transform);
            Type ft = f.FieldType;
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                // Unity's overloaded truth test treats a destroyed object as unset, so it is
                // replaced.
                if (value is UnityEngine.Object o && o) continue;
                f.SetValue(c, Resolve(type, f.Name, ft, parent, prefabRoot));
            }
            else if (IsList(ft, out Type et) && (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)))
            {
                // List fields are always replaced, even when set, with 30 entries named field plus
                // index, e.g. "Seat0" to "Seat29".
                IList list = ft.IsArray ? Array.CreateInstance(et, 30) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < 30; i++)
                {
                    object item = Resolve(type, f.Name + i, et, parent, prefabRoot);
                    if (ft.IsArray) list[i] = item; else list.Add(item);
                }
                f.SetValue(c, list);
            }
            else if (ft == typeof(string) && value == null) f.SetValue(c, "");   // Unity's serializer gives ""
        }
        // Pools are set here, not by wiring: popcorn and coke hold 15 each, broom holds 10 built
        // from "broomprefab", and voice holds 30.
        if (c is ObjectPooler pooler)
            pooler.pools = new[] { "popcorn", "coke", "broom" }.Select(t => new ObjectPooler.Pool { tag = t, size = t == "broom" ? 10 : 15, Prefab = Prefab(t == "broom" ? "broomprefab" : t) }).ToList();
        if (c is ObjectPooler2 pooler2)
            pooler2.pools = new List<ObjectPooler2.Pool> { new ObjectPooler2.Pool { tag = "voice", size = 30, Prefab = Prefab("voice") } };
    }

    /// <summary>
    /// Game types are matched by full name, UI types by simple name. First throws if neither
    /// assembly has the type.
    /// </summary>
    static Type TypeNamed(string name) => GameAssembly.GetType(name) ?? typeof(Slider).Assembly.GetTypes().First(t => t.Name == name);

    static bool IsList(Type t, out Type element)
    {
        element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        return element != null;
    }

    /// <summary>
    /// Lookup order: a named prefab, then the prefab root, a prefab alias, a child of the prefab, a
    /// shared object by "Owner.field" then by field, any existing object carrying that game type,
    /// and finally a new placeholder child.
    /// </summary>
    static object Resolve(Type owner, string field, Type type, Transform parent, GameObject prefabRoot)
    {
        if (PrefabFields.TryGetValue(owner.Name + "." + field, out string prefab)) return As(Prefab(prefab), type);
        if (prefabRoot != null && (field == "FloorCheck" || field == "floor")) return As(prefabRoot, type);
        if (prefabRoot != null && PrefabAliases.TryGetValue(field, out string alias)) field = alias;
        if (prefabRoot != null && prefabRoot.transform.Find(field) != null) return As(prefabRoot.transform.Find(field).gameObject, type);
        GameObject g = null;
        // OwnParts fields inside a prefab skip the shared objects of the same name.
        if (!(prefabRoot != null && OwnParts.Contains(owner.Name + "." + field)) &&
            (shared.TryGetValue(owner.Name + "." + field, out g) || shared.TryGetValue(field, out g))) return As(g, type);
        if (type.Assembly == GameAssembly)
        {
            // Shared objects are searched before live ones; the first object carrying the type
            // wins.
            g = shared.Values.Concat(Engine.LiveObjects()).FirstOrDefault(s => s.GetComponents<Component>().Any(type.IsInstanceOfType));
            if (g != null) return As(g, type);
        }
        var placeholder = new GameObject(field) { isPlaceholder = true };
        placeholder.transform.SetParent(parent, false);
        // Hidden by the Hidden list, or by a name ending in "alert" in any case.
        if (Hidden.Contains(owner.Name + "." + field) || Hidden.Contains(field) || field.EndsWith("alert", StringComparison.OrdinalIgnoreCase))
            placeholder.SetActive(false);
        object part = As(placeholder, type);
        if (part is Animator animator) animator.runtimeAnimatorController = new RuntimeAnimatorController { name = field };   // its own blank art
        return part;
    }

    static object As(GameObject g, Type type) => type == typeof(GameObject) ? (object)g : g.GetComponent(type);

    /// <summary>
    /// Cached per build, since Build resets prefabs. The asset itself is only ever copied by
    /// Instantiate.
    /// </summary>
    static GameObject Prefab(string name)
    {
        if (prefabs.TryGetValue(name, out GameObject p)) return p;
        p = prefabs[name] = new GameObject(name) { isAsset = true, isPlaceholder = true };
        foreach (string t in Prefabs[name].Split(' '))
        {
            // "Child/Type" puts the type on a new inactive child, "Child:Type" on an active one,
            // and a bare name on the root. For example, "State:FloorState" adds an active State
            // child.
            string[] part = t.Split('/', ':');
            GameObject holder = p;
            if (part.Length == 2)
            {
                holder = new GameObject(part[0]) { isPlaceholder = true };
                holder.transform.SetParent(p.transform, false);
                holder.SetActive(t.Contains(":"));
            }
            Component c = holder.AddComponent(GameAssembly.GetType(part.Last()));
            // Inspector values are set before wiring, the same order used for scene entries.
            foreach (var v in PrefabValues.Where(v => v.Key.StartsWith(c.GetType().Name + ".")))
                c.GetType().GetField(v.Key.Split('.')[1]).SetValue(c, v.Value);
        }
        // Wired only after all parts exist, so transform.Find can reach sibling children.
        foreach (Component c in p.GetComponentsInChildren<Component>()) Wire(c, p);
        return p;
    }

    /// <summary>A placeholder answers a request for a part it lacks with a new one, wired like the rest.</summary>
    static Component Placeholder(GameObject g, Type type)
    {
        // Only concrete components can be added; anything else gets null.
        if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
        // Table objects carry only the game components their entry lists.
        if (type.Assembly == GameAssembly && tableObjects.Contains(g)) return null;
        // Added without waking, wired, and then woken only if active, so Awake already sees its
        // fields filled.
        Component c = Engine.AddUnwoken(g, type);
        Wire(c, null);
        if (g.activeInHierarchy) Engine.Awaken(c);
        return c;
    }
}
