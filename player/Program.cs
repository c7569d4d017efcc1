// The player: does what the engine does when a built game starts — loads the first scene,
// runs frames — and reads typed commands, one a line, on standard input.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Program parses the start arguments and sets up the engine before loading the first scene. It
/// then answers each command line from standard input with "&gt; " and the command's result.
/// </summary>
static class Program
{
    /// <summary>
    /// The names are handed to the engine as the build list. The first entry is the default start
    /// scene.
    /// </summary>
    static readonly string[] BuildOrder = { "TitleScene", "MainScene", "ResultScene", "Panel_Mode_ResultScene", "2DModeScene", "Preserve_Tower" };

    static int Main(string[] args)
    {
        // The game keeps the machine's culture, as in the engine; the commands' numbers are read with a dot.
        string start = BuildOrder[0];
        int width = 1920, height = 1080;
        // "-screen-width N" and "-screen-height N" take the next argument. Any other argument
        // names the start scene, and the last one wins. A flag with no value after it throws.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "-screen-width") width = int.Parse(args[++i]);
            else if (args[i] == "-screen-height") height = int.Parse(args[++i]);
            else start = args[i];
        }
        // Everything here runs before LoadScene. Kit.Add sizes a Canvas from Screen.width and
        // Screen.height when the first scene is built.
        Screen.SetStartSize(width, height);
        System.IO.Directory.CreateDirectory(Application.dataPath);
        Engine.Install();
        Engine.BuildScenes = BuildOrder;
        // Each scene the engine loads is then built by Scenes.Build.
        Engine.SceneBuilder = Scenes.Build;
        // Registered before the first load because the coin and balloon prefabs call
        // NameToLayer("Target") while the scene is built.
        LayerMask.Register("Target", 8);
        LayerMask.Register("Bomb", 9);
        LayerMask.Register("Cartridge", 10);
        Engine.LoadScene(start);

        string line;
        // The loop ends at end of input or once the engine has stopped, for example after a quit.
        while (!Engine.Stopped && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" produce no reply.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // A failing command is reported as "> error: ...". Reading continues, and frames that
            // already ran are not undone.
            try { Console.WriteLine("> " + Run(line)); }
            catch (Exception ex) { Console.WriteLine("> error: " + ex.Message); }
        }
        // At end of input the game is quit, unless it has already stopped.
        if (!Engine.Stopped) Application.Quit();
        Console.Out.Flush();
        return 0;
    }

    /// <summary>
    /// Stops early if the engine stops partway through the count.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n && !Engine.Stopped; i++) Engine.Frame(); }

    static GameObject Find(string path) => Engine.FindAny(path) ?? throw new ArgumentException("no object " + path);

    static string Run(string line)
    {
        // Only the first space splits verb from rest, so paths in rest may contain spaces. The
        // array a splits rest again, for the two mouse coordinates.
        string[] w = line.Split(new[] { ' ' }, 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        string[] a = rest.Split(' ');
        switch (w[0])
        {
            case "frames": Frames(int.Parse(rest)); return "frames " + rest;
            case "wait":
                // Seconds are converted to frames at the target frame rate, or at 60 when none is
                // set. The 1e-4 keeps a product a hair above a whole number, such as 30.00001, at
                // 30 frames instead of 31.
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                Frames((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) * fps - 1e-4)); return "waited " + rest;
            case "key": Input.PressKey(Input.Parse(rest)); Frames(2); return "key " + rest;
            case "mouse": Input.SetMouse(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture)); return "mouse " + rest;
            case "hover":
                // Handlers are called directly with empty event data, without any raycast. Only
                // handlers on the named object itself run, not those on its parents.
                foreach (var h in Find(rest).GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
                return "hover " + rest;
            case "leave":
                foreach (var h in Find(rest).GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
                return "leave " + rest;
            case "click":
                var target = Find(rest);
                // Only click checks activity. Clicking an inactive object calls nothing and
                // replies "inactive".
                if (!target.activeInHierarchy) return "inactive " + rest;
                foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
                return "click " + rest;
            // The value is the last word, so the path before it may contain spaces. Setting
            // Slider.value also runs its onValueChanged listeners.
            case "slider": LastWord(rest, out var sp, out var sv); Find(sp).GetComponent<Slider>().value = float.Parse(sv, CultureInfo.InvariantCulture); return "slider " + rest;
            case "dropdown":
                LastWord(rest, out var dp, out var dv);
                var go = Find(dp);
                // A legacy Dropdown is preferred, and TMP_Dropdown is used otherwise.
                if (go.GetComponent<Dropdown>() is Dropdown d) d.value = int.Parse(dv); else go.GetComponent<TMP_Dropdown>().value = int.Parse(dv);
                return "dropdown " + rest;
            // Only the exact word "on" turns the toggle on. Any other word turns it off.
            case "toggle": LastWord(rest, out var tp, out var tv); Find(tp).GetComponent<Toggle>().isOn = tv == "on"; return "toggle " + rest;
            case "show": return Show(Find(rest));
            case "scene": return "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            case "cursor": return "cursor visible=" + Cursor.visible;
            case "quit": Application.Quit(); return "quit";
            default: return "unknown command " + w[0];
        }
    }

    static void LastWord(string s, out string path, out string value)
    {
        // With no space, cut is -1 and Substring throws. The command loop then reports it as an
        // error.
        int cut = s.LastIndexOf(' ');
        path = s.Substring(0, cut); value = s.Substring(cut + 1);
    }

    /// <summary>
    /// Builds a one-line summary. Each part is added only when the object has that component, and
    /// newlines in texts are escaped so the reply stays on one line.
    /// </summary>
    static string Show(GameObject g)
    {
        string s = g.name + " active=" + g.activeInHierarchy;
        if (g.GetComponent<Text>() is Text t) s += " text=\"" + t.text.Replace("\n", "\\n") + "\"";
        if (g.GetComponent<TMP_Text>() is TMP_Text tm) s += " text=\"" + tm.text.Replace("\n", "\\n") + "\"";
        if (g.GetComponent<Slider>() is Slider sl) s += " value=" + sl.value;
        if (g.GetComponent<Toggle>() is Toggle tg) s += " value=" + (tg.isOn ? "on" : "off");
        if (g.GetComponent<Dropdown>() is Dropdown dd) s += " value=" + dd.value + " options=" + string.Join("|", dd.options.Select(o => o.text));
        if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown td) s += " value=" + td.value + " options=" + string.Join("|", td.options.Select(o => o.text));
        if (g.GetComponent<Graphic>() is Graphic gr) s += " color=" + gr.color + " enabled=" + gr.enabled;
        if (g.GetComponent<AudioSource>() is AudioSource au) s += " playing=" + au.isPlaying + " volume=" + AudioListener.volume;
        // LineRenderers are left out here and reported in the line part below.
        if (g.GetComponent<Renderer>() is Renderer rd && !(rd is LineRenderer)) s += " material=" + rd.sharedMaterial.color;
        if (g.GetComponent<Canvas>() is Canvas cv) s += " canvas=" + cv.enabled;
        if (g.GetComponent<LineRenderer>() is LineRenderer lr) s += " line=" + lr.enabled + " points=" + lr.positionCount + " width=" + lr.startWidth + " lineColor=" + lr.startColor;
        // World position is shown only for non-UI objects. Local position, to two decimals, also
        // appears when the object is parented and offset from its parent.
        if (!(g.transform is RectTransform)) s += " position=" + g.transform.position;
        if (!(g.transform is RectTransform) && g.transform.parent != null && g.transform.localPosition != Vector3.zero) s += $" local=({g.transform.localPosition.x:F2}, {g.transform.localPosition.y:F2}, {g.transform.localPosition.z:F2})";
        // This reports the sprite's texture size, so placeholder sprites show 64x64.
        if (g.GetComponent<Image>()?.sprite is Sprite sp) s += " sprite=" + sp.texture.width + "x" + sp.texture.height;
        if (g.transform.localRotation != Quaternion.identity) s += " rotation=" + g.transform.localEulerAngles;
        if (g.GetComponent<RectTransform>() is RectTransform rt) s += " size=" + rt.sizeDelta;
        // Only immediate children are listed, comma-separated and in order.
        s += " children=" + string.Join(",", Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).name));
        return s;
    }
}
