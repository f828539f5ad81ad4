// The engine's part of the start, as Unity would do it from the first scene: the root objects kept
// across scene loads, each scene's roots built from its view, the frame loop, and the input that
// a player would give (one command a line). "dump" prints the active objects and their texts: the
// plain stand-in of the renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class GameHost
    {
        public const string LoginScene = "login";

        private readonly int? myServerPort;
        private float myWaitUntil;
        private string myWaitFor;
        // frames left of a tap: the press, then the release
        private int myTapFrames;

        /// <summary>serverPort: where the login screen's server entry points, on this machine; null keeps the view's.</summary>
        public GameHost(int? serverPort = null)
        {
            myServerPort = serverPort;
        }

        public bool Quit { get; private set; }

        /// <summary>Creates the root objects that the start needs, kept across scene loads, and loads the login scene.</summary>
        public void Start()
        {
            EngineLoop.SceneBuilder = BuildScene;
            // ConsoleInitProc first, then the managers, as the first scene holds them (Resources/Scenes/root).
            var root = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/root"));
            UnityEngine.Object.DontDestroyOnLoad(root);
            UnityEngine.SceneManagement.SceneManager.LoadScene(LoginScene);
        }

        /// <summary>A scene's roots come from Resources/Scenes/&lt;name&gt;, or &lt;prefix&gt;_ for map_3, game_...</summary>
        private void BuildScene(string scene)
        {
            var view = Resources.Load<GameObject>("Scenes/" + scene);
            if (view == null && scene.Contains("_"))
            {
                view = Resources.Load<GameObject>("Scenes/" + scene.Substring(0, scene.IndexOf('_') + 1));
            }
            if (view == null)
            {
                Debug.LogError("No view for scene " + scene);
                return;
            }
            var go = UnityEngine.Object.Instantiate(view);
            go.name = view.name;
            if (myServerPort.HasValue)
            {
                foreach (var server in go.GetComponentsInChildren<ServerConfigObj>(true))
                {
                    server.myServerConfig.port = myServerPort.Value;
                }
            }
        }

        /// <summary>One frame; commands wait while a "wait" runs.</summary>
        public void Step(float deltaTime = 1f / 60f)
        {
            EngineLoop.Step(deltaTime);
            if (myTapFrames > 0 && --myTapFrames == 1)
            {
                Input.SetMouseButton(0, false);
            }
        }

        public bool Waiting
        {
            get
            {
                if (myWaitFor != null && Find(myWaitFor) != null)
                {
                    myWaitFor = null; // a met wait is over
                }
                return myTapFrames > 0 || Time.unscaledTime < myWaitUntil || myWaitFor != null;
            }
        }

        /// <summary>Runs one input line; returns what it prints.</summary>
        public string Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return string.Empty;
            }
            switch (parts[0])
            {
                case "click":
                    return Click(Find(parts, 1));
                case "type":
                    var input = Find(parts, 1)?.GetComponent<InputField>();
                    if (input == null)
                    {
                        return "no input field " + Arg(parts, 1);
                    }
                    input.text = Arg(parts, 2);
                    input.onEndEdit.Invoke(input.text);
                    return string.Empty;
                case "toggle":
                    var toggle = Find(parts, 1)?.GetComponent<Toggle>();
                    if (toggle == null)
                    {
                        return "no toggle " + Arg(parts, 1);
                    }
                    toggle.isOn = Arg(parts, 2) != "off";
                    return string.Empty;
                case "wait":
                    // wait SECONDS, or wait PATH: until an active object is there
                    var isTime = float.TryParse(Arg(parts, 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds);
                    myWaitUntil = isTime ? Time.unscaledTime + seconds : 0f;
                    myWaitFor = isTime ? null : Arg(parts, 1);
                    return string.Empty;
                case "tap":
                    // a press and a release of the mouse at a screen point (pixels from the bottom left), over two frames
                    var xy = Arg(parts, 1) + " " + Arg(parts, 2);
                    var point = xy.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (point.Length != 2 || !float.TryParse(point[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var x)
                        || !float.TryParse(point[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var y))
                    {
                        return "tap X Y: a screen point in pixels";
                    }
                    Input.mousePosition = new Vector3(x, y, 0f);
                    Input.SetMouseButton(0, true);
                    myTapFrames = 2;
                    return string.Empty;
                case "dump":
                    return Dump();
                case "quit":
                    Quit = true;
                    Application.Quit();
                    return string.Empty;
                default:
                    return "commands: click PATH | type PATH TEXT | toggle PATH [on|off] | tap X Y | wait SECONDS|PATH | dump | quit";
            }
        }

        private static string Arg(string[] parts, int index) => parts.Length > index ? parts[index] : string.Empty;

        /// <summary>An active object whose path of names ends with the given path.</summary>
        public static GameObject Find(string path)
        {
            var names = path.Trim('/').Split('/');
            foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                var t = go.transform;
                var i = names.Length - 1;
                while (i >= 0 && t != null && t.name == names[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        private static GameObject Find(string[] parts, int index) => Find(Arg(parts, index));

        private static string Click(GameObject go)
        {
            // as Unity sends a click: to the first object, from there up its parents, that has an active
            // and enabled handler (a click on a toggle's icon reaches the toggle), to those handlers only
            var target = go == null ? null : go.transform;
            while (target != null && !target.GetComponents<Component>().Any(c => c is IPointerClickHandler && (!(c is Behaviour b) || b.isActiveAndEnabled)))
            {
                target = target.parent;
            }
            if (target == null)
            {
                return "nothing to click there";
            }
            var selectable = target.GetComponent<Selectable>();
            if (selectable != null && !selectable.interactable)
            {
                return "not interactable";
            }
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            return string.Empty;
        }

        /// <summary>The active objects, indented by depth, with what a player would read on them.</summary>
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (var root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            {
                Dump(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        private static void Dump(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(t.name);
            var text = t.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                sb.Append(" \"").Append(text.text).Append('"');
            }
            var input = t.GetComponent<InputField>();
            if (input != null)
            {
                sb.Append(" [input: ").Append(input.text).Append(']');
            }
            var toggle = t.GetComponent<Toggle>();
            if (toggle != null)
            {
                sb.Append(toggle.isOn ? " [on]" : " [off]");
            }
            var slider = t.GetComponent<Slider>();
            if (slider != null)
            {
                sb.Append(" [").Append(slider.value).Append('/').Append(slider.maxValue).Append(']');
            }
            if (t.GetComponent<Button>() != null)
            {
                sb.Append(" [button]");
            }
            // where a tap meets an object of the scene (one with a collider)
            if (t.GetComponent<Collider>() != null && Camera.main != null)
            {
                var screen = Camera.main.WorldToScreenPoint(t.position);
                sb.Append(" @(").Append(Mathf.RoundToInt(screen.x)).Append(", ").Append(Mathf.RoundToInt(screen.y)).Append(')');
            }
            sb.AppendLine();
            foreach (Transform child in t)
            {
                Dump(child, depth + 1, sb);
            }
        }
    }
}
