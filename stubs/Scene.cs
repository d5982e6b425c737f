// The start: it does Unity's part. It builds the scene and the prefabs that the code loads, as the
// Unity scene would hold them, lets the engine call Awake and Start, then reads typed commands in
// place of touches (click NAME [N], axis NAME VALUE, wait SECONDS) and prints the screen after each.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {

    public static void Main(string[] args) {
        Build(args.Length > 0 ? (EChannelType)Enum.Parse(typeof(EChannelType), args[0], true) : EChannelType.GooglePlay);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// Unloads any earlier scene, registers the prefabs and assets, builds the scene and runs its first frame.
    /// </summary>
    public static void Build(EChannelType channel) {
        Engine.Reset();
        for (int id = 1; id <= 31; id++) {
            GameObject level = new GameObject("Level");
            GameLevel gameLevel = level.AddComponent<GameLevel>();
            gameLevel.posTsf = Child(level.transform, "posTsf", new Vector3(-2, 0, 0)).transform;
            gameLevel.posTarget = Child(level.transform, "posTarget", new Vector3(2, 0, 0)).transform;
            Resources.Register("Level/Level_" + id, level);
        }
        GameObject cell = new GameObject("LevelItem");
        LevelItem levelItem = cell.AddComponent<LevelItem>();
        Wire(levelItem, cell.transform);
        foreach (GameObject star in levelItem.stars) {
            star.transform.parent = levelItem.starRoot;
        }
        Resources.Register("UI/LevelItem", cell);
        Resources.Register(UConst.MessageBoxUI_PrefabName, Panel<MessageBoxUI>(false).gameObject);
        Resources.Register(UConst.MessageTipUI_PrefabName, Panel<MessageTipUI>(false).gameObject);
        Resources.Register("Sound/bgm1", new AudioClip());
        Resources.Register("New Level Data Time", new LevelDataTime());

        new GameObject("GameCtrl").AddComponent<GameCtrl>();
        new GameObject("Main").AddComponent<Main>().channelType = channel;
        Panel<StartPanel>(true);
        Panel<LevelPanel>(false);
        Panel<PlayPanel>(false);
        Panel<ResultPanel>(false);
        Panel<ShopPanel>(false);
        Panel<TipPanel>(false);
        Panel<InfoPanel>(false);
        GameObject uiBG = new GameObject("UIBG");
        uiBG.AddComponent<UIAnimation>();
        Child(uiBG.transform, "MaTong");
        GameObject unit = new GameObject("Unit");
        unit.AddComponent<UnitMovement>();
        Child(unit.transform, "UnitAnimation", new Vector3(0, 0.8f, 0)).AddComponent<UnitAnimation>();
        // Unity calls Awake and Start itself when a scene loads; here this first frame, of zero
        // length, does that.
        Engine.Frame(0);
    }

    static GameObject Child(Transform parent, string name, Vector3 localPosition = default(Vector3)) {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        return obj;
    }

    static T Panel<T>(bool shown) where T : BasePanelUI {
        GameObject obj = new GameObject(typeof(T).Name);
        T panel = obj.AddComponent<T>();
        GameObject root = new GameObject("rootRect");
        panel.rootRect = root.AddComponent<RectTransform>();
        root.transform.parent = obj.transform;
        root.SetActive(shown);
        Wire(panel, root.transform);
        return panel;
    }

    /// <summary>
    /// Gives each empty inspector field a plain object named after it; a star array gets three "star" objects.
    /// </summary>
    static void Wire(Component component, Transform parent) {
        foreach (FieldInfo field in component.GetType().GetFields()) {
            Type type = field.FieldType;
            object value = null;
            if (null != field.GetValue(component)) {
                continue;
            } else if (type == typeof(Sprite)) {
                value = new Sprite { name = field.Name };
            } else if (type == typeof(GameObject[])) {
                value = Enumerable.Range(0, 3).Select(i => Child(parent, "star")).ToArray();
            } else if (type == typeof(GameObject)) {
                value = Child(parent, field.Name);
            } else if (type == typeof(Transform)) {
                value = Child(parent, field.Name).transform;
            } else if (typeof(Component).IsAssignableFrom(type)) {
                Component part = Child(parent, field.Name).AddComponent(type);
                if (null == type.Namespace) {
                    Wire(part, part.transform);
                }
                value = part;
            }
            field.SetValue(component, value);
        }
    }

    /// <summary>
    /// Runs one typed command, then a frame, and returns the screen; an unknown command changes nothing.
    /// </summary>
    public static string Command(string line) {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        bool numbered = words.Length > 1 && float.TryParse(words[words.Length - 1], out number);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "click" && (words.Length == 2 || words.Length == 3 && numbered)) {
            // Unity raises a click from a touch on the button; here the listeners run directly,
            // and N picks the Nth shown button of that name, counting from one in hierarchy order.
            Button button = Engine.Active().Select(obj => obj.GetComponent<Button>()).Where(b => null != b && b.name == words[1]).Skip(words.Length == 3 ? (int)number - 1 : 0).FirstOrDefault();
            if (null == button) {
                return "no shown button " + words[1] + "\n";
            }
            button.onClick.Invoke();
        } else if (command == "axis" && words.Length == 3 && numbered) {
            // Unity reads axes from the device and smooths them; here the typed value holds until
            // another axis command or Build.
            Input.axes[words[1]] = number;
        } else if (command == "wait" && words.Length == 2 && numbered) {
            // Unity's frame time varies; here time moves in frames of exactly Engine.FrameTime, so
            // wait 1 runs 50 frames.
            Engine.Run(number);
        } else {
            return "unknown command: " + line + "\n";
        }
        // This zero-length frame runs Start and Update without moving time, so a held axis moves
        // the unit only during waits.
        Engine.Frame(0);
        return Screen();
    }

    /// <summary>
    /// Each shown panel with its buttons, texts, images and stars; while a level is loaded, the unit and the target.
    /// </summary>
    public static string Screen() {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject obj in Engine.Active()) {
            BasePanelUI panel = obj.GetComponent<BasePanelUI>();
            if (null != panel && panel.IsShow()) {
                screen.Append(obj.name + ":");
                Describe(panel.rootRect, screen);
                screen.AppendLine();
            }
        }
        GameLevel level = Singleton<GameCtrl>.Instance.curGameLevel;
        if (null != level && level.gameObject.activeSelf) {
            screen.AppendLine("unit " + Singleton<GameCtrl>.Instance.curUnit.transform.position + " target " + level.GetTargetPos());
        }
        return screen.ToString();
    }

    static void Describe(Transform parent, StringBuilder screen) {
        foreach (Transform child in parent.children.Where(c => c.gameObject.activeSelf)) {
            Text text = child.GetComponent<Text>();
            Image image = child.GetComponent<Image>();
            if (null != child.GetComponent<Button>()) {
                screen.Append(" [" + child.name + "]");
            }
            if (null != text && text.text != "") {
                screen.Append(" \"" + text.text + "\"");
            }
            if (null != image) {
                screen.Append(" " + child.name + " " + (null != image.sprite ? image.sprite.name : image.fillAmount.ToString("0.00")));
            }
            if (child.gameObject.components.Count == 1 && child.children.Count == 0) {
                screen.Append(" " + (child.name == "star" ? "*" : child.name));
            }
            Describe(child, screen);
        }
    }
}
