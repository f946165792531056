// The host's part of what Unity does: it registers the scenes, starts the first one and turns
// typed commands into what a player does (keys, text, UI controls, clicks through the camera,
// walking through triggers, animation events, focus), printing what the player sees.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const string Help =
        "wait S | press KEY | hold KEY | release KEY | type TEXT | button NAME | toggle NAME [on|off] | slide NAME VALUE | "
        + "choose NAME INDEX | click NAME | walk NAME | anim NAME METHOD [ARG] | focus on|off | show NAME | quit";

    /// <summary>Starts a fresh run: no objects, the scenes registered, the logo scene loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        Steamworks.SteamAPI.Shutdown();
        Steamworks.SteamUserStats.Clear();
        SteamManager.Initialized = false;
        Scenes.RegisterAll();
        Engine.Start("logo");
    }

    /// <summary>Finds an object of the loaded scenes by name or by a path's last parts ("Parent/Child"), active ones first.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('/');
        return Engine.SceneObjects()
            .Where(g => Matches(g.transform, parts))
            .OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .FirstOrDefault();
    }

    static bool Matches(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != parts[i]) return false;
        }
        return true;
    }

    static T Control<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        T c = go != null ? go.GetComponent<T>() : null;
        if (c == null) Engine.Print("[host] no " + typeof(T).Name + " named " + name);
        return c;
    }

    /// <summary>Runs one command line; false when the game is over (quit or the game quit).</summary>
    public static bool Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        Engine.Print("> " + line);
        string[] w = line.Split(new[] { ' ' }, 2);
        string cmd = w[0].ToLowerInvariant(), arg = w.Length > 1 ? w[1].Trim() : "";
        try
        {
            switch (cmd)
            {
                case "wait": Engine.Run(Number(arg)); break;
                case "press": Input.Press(Key(arg)); Engine.Step(); break;
                case "hold": Input.Hold(Key(arg)); Engine.Step(); break;
                case "release": Input.Release(Key(arg)); Engine.Step(); break;
                case "type": Input.Type(arg); Engine.Step(); break;
                case "button": PressButton(arg); Engine.Step(); break;
                case "toggle": Toggle(arg); Engine.Step(); break;
                case "slide": Slide(arg); Engine.Step(); break;
                case "choose": Choose(arg); Engine.Step(); break;
                case "click": Click(arg); break;
                case "walk": Walk(arg); break;
                case "anim": AnimationEvent(arg); Engine.Step(); break;
                case "focus": Application.SetFocus(arg != "off"); Engine.Step(); break;
                case "show": Show(arg); break;
                case "quit": return false;
                default: Engine.Print("[host] unknown command; commands: " + Help); break;
            }
        }
        catch (ArgumentException e)
        {
            Engine.Print("[host] " + e.Message);
        }
        catch (Exception e)
        {
            // What the game throws from a UI control's listener is logged, as Unity's event system does.
            Engine.Fail(e);
        }
        return !Engine.QuitRequested;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static KeyCode Key(string s)
    {
        if (!Enum.TryParse(s, true, out KeyCode k)) throw new ArgumentException("no key " + s);
        return k;
    }

    static void PressButton(string name)
    {
        Button b = Control<Button>(name);
        if (b == null) return;
        if (!b.gameObject.activeInHierarchy || !b.interactable)
        {
            Engine.Print("[host] " + name + " can't be pressed now");
            return;
        }
        b.onClick.Invoke();
    }

    static void Toggle(string arg)
    {
        string[] a = arg.Split(' ');
        Toggle t = Control<Toggle>(a[0]);
        if (t != null && t.gameObject.activeInHierarchy && t.interactable) t.isOn = a.Length > 1 ? a[1] == "on" : !t.isOn;
    }

    static void Slide(string arg)
    {
        string[] a = arg.Split(' ');
        Slider s = Control<Slider>(a[0]);
        if (s != null && s.gameObject.activeInHierarchy && s.interactable) s.value = Number(a[1]);
    }

    static void Choose(string arg)
    {
        string[] a = arg.Split(' ');
        Dropdown d = Control<Dropdown>(a[0]);
        if (d != null && d.gameObject.activeInHierarchy && d.interactable) d.value = int.Parse(a[1]);
    }

    static Vector3 Centre(GameObject go)
    {
        Collider c = go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>();
        return c != null ? c.bounds.center : go.transform.position;
    }

    /// <summary>Aims the main camera at the object and clicks: the game's own ray decides what is hit.</summary>
    static void Click(string name)
    {
        GameObject target = Find(name);
        Camera cam = Camera.main;
        if (target == null || cam == null)
        {
            Engine.Print("[host] nothing to click: " + (target == null ? "no object " + name : "no main camera"));
            return;
        }
        cam.transform.LookAt(Centre(target));
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.Press(KeyCode.Mouse0);
        Engine.Step();
    }

    /// <summary>Moves the player to the object; its triggers fire over the next frames.</summary>
    static void Walk(string name)
    {
        GameObject target = Find(name);
        GameObject player = GameObject.FindWithTag("Player");
        if (target == null || player == null)
        {
            Engine.Print("[host] can't walk: " + (target == null ? "no object " + name : "no player"));
            return;
        }
        player.transform.position = Centre(target);
        Engine.Run(0.1f);
    }

    static void AnimationEvent(string arg)
    {
        string[] a = arg.Split(' ');
        GameObject go = Find(a[0]);
        if (go == null) { Engine.Print("[host] no object " + a[0]); return; }
        if (a.Length > 2) go.SendMessage(a[1], int.TryParse(a[2], out int n) ? n : (object)a[2]);
        else go.SendMessage(a[1]);
    }

    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) { Engine.Print("[show] no object " + name); return; }
        Transform t = go.transform;
        var s = new System.Text.StringBuilder();
        s.Append("[show] " + go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", layer " + go.layer + ", tag " + go.tag
            + ", position " + t.position + ", rotation " + t.eulerAngles + (t.parent != null ? ", parent " + t.parent.name : ""));
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text x: s.Append(", text \"" + x.text + "\" colour " + x.color); break;
                case Image x: s.Append(", image " + (x.sprite != null ? x.sprite.name : "none") + " colour " + x.color); break;
                case Button x: s.Append(", button " + (x.interactable ? "interactable" : "not interactable")); break;
                case Toggle x: s.Append(", toggle " + (x.isOn ? "on" : "off")); break;
                case Slider x: s.Append(", slider " + x.value); break;
                case Dropdown x: s.Append(", dropdown " + x.value + (x.options.Count > 0 ? " (" + x.options[x.value].text + ")" : "")); break;
                case Animator x: s.Append(", animator " + x.Describe()); break;
                case AudioSource x: s.Append(", audio " + (x.clip != null ? x.clip.name : "none") + (x.isPlaying ? " playing" : " stopped")); break;
                case Light x: s.Append(", light " + (x.enabled ? "on" : "off") + " " + x.color + " intensity " + x.intensity); break;
                case Renderer x: s.Append(", material " + x.material.Describe()); break;
                case Collider x: s.Append(", collider " + (x.enabled ? "enabled" : "disabled") + (x.isTrigger ? " trigger" : "")); break;
                case Behaviour x when !(c is Transform): s.Append(", " + c.GetType().Name + (x.enabled ? "" : " (disabled)")); break;
            }
        }
        Engine.Print(s.ToString());
    }
}
