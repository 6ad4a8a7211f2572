// The host's part: Unity's player would load the main scene and the prefabs from the project's
// assets; here they are built as objects, with every field wired as the scripts expect.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    // Starts the player afresh and loads the main scene.
    public static void Build()
    {
        // The host is reset and every prefab registered before any scene object is made, so the
        // paths the scripts load, such as Prefab/Dialog/TipsDialog, exist by the time the scene
        // wakes at the end.
        Host.Reset();
        RegisterPrefabs();

        // Root objects start inactive, so nothing on them runs until every field below is set.
        GameObject app = Root("AppInit");
        app.AddComponent<AppInit>();

        GameObject camera = Root("Main Camera");
        GameObject canvas = Root("Canvas");

        // The menu
        GameObject menuObj = Make("MainMenuView", canvas);
        MainMenuView menu = menuObj.AddComponent<MainMenuView>();
        // The seven backgrounds all start with the bg sprite; MisBgLogo and the two mission texts
        // are blanks for the menu to fill.
        menu.m_Bg1 = MakeImage("Bg1", menuObj, "bg");
        menu.m_Bg2 = MakeImage("Bg2", menuObj, "bg");
        menu.m_Bg3 = MakeImage("Bg3", menuObj, "bg");
        menu.m_Bg4 = MakeImage("Bg4", menuObj, "bg");
        menu.m_Bg5 = MakeImage("Bg5", menuObj, "bg");
        menu.m_Bg6 = MakeImage("Bg6", menuObj, "bg");
        menu.m_Bg7 = MakeImage("Bg7", menuObj, "bg");
        menu.m_misBgLogo = MakeImage("MisBgLogo", menuObj, "color_1");
        menu.m_mis1Txt = MakeText("Mis1Txt", menuObj, "");
        menu.m_mis2Txt = MakeText("Mis2Txt", menuObj, "");
        MakeImage("RingDeco", menuObj, "ring").gameObject.AddComponent<Roata1AnimationZ2>().m_duration = 20;
        Roata1AnimationZ1 swing = MakeImage("StartBtn", menuObj, "start").gameObject.AddComponent<Roata1AnimationZ1>();
        swing.m_duration = 0.25f;
        swing.m_pause = 2;
        Roata1AnimationZ_a tilt = MakeImage("Flag", menuObj, "flag").gameObject.AddComponent<Roata1AnimationZ_a>();
        tilt.m_rrVal = -30;
        tilt.m_delay = 1;
        MakeImage("Cloud", menuObj, "cloud").gameObject.AddComponent<MoveAnimation>().m_isStart = true;
        GameObject menuRole = Make("Role", menuObj);
        // The menu's runner stands 200 units below the menu's centre, and the camera follows this
        // same transform.
        menuRole.transform.localPosition = new Vector3(0, -200, 0);
        menu.m_role = menuRole.transform;
        menu.m_roleAni = Make("RoleAni", menuRole).AddComponent<SkeletonAnimation>();
        camera.AddComponent<CameraFlow>().target = menuRole.transform;

        // The top bar
        GameObject top = Make("PublicView", canvas);
        PublicView publicView = top.AddComponent<PublicView>();
        MakeImage("CoinIcon", top, "coin").gameObject.AddComponent<Roata1AnimationY>().m_pause = 1;

        // The game view
        GameObject gameObj = Make("MainGameView", canvas, false);
        MainGameView game = gameObj.AddComponent<MainGameView>();
        game.m_gameObjViewBg = Make("GameObjViewBg", gameObj).transform;
        game.m_jinduTxt = MakeText("JinduTxt", gameObj, "0%");
        // The four end-of-game buttons start hidden inside the game view.
        game.m_restartBtn = Make("RestartBtn", gameObj, false).transform;
        game.m_nextBtn = Make("NextBtn", gameObj, false).transform;
        game.m_missionBtn = Make("MissionBtn", gameObj, false).transform;
        game.m_skinBtn = Make("SkinBtn", gameObj, false).transform;
        Text score = MakeText("ScoreShow", gameObj, "GO!");
        // The score view is given the very Text it sits on.
        score.gameObject.AddComponent<ScoreShowView>().m_Txt = score;

        // The panels
        GameObject levelObj = Make("LevelView", canvas, false);
        levelObj.AddComponent<LevelView>().m_Group = Make("Group", levelObj).transform;

        GameObject skinObj = Make("SkinView", canvas, false);
        SkinView skin = skinObj.AddComponent<SkinView>();
        skin.m_Group = Make("Group", skinObj).transform;
        // The skin details are a hidden child of the skin panel, not of the canvas.
        GameObject infoObj = Make("SkinInfoView", skinObj, false);
        skin.m_skinInfoView = infoObj.AddComponent<SkinInfoView>();
        skin.m_skinInfoView.m_nameTxt = MakeText("Name", infoObj, "");
        skin.m_skinInfoView.m_tjTxt = MakeText("Price", infoObj, "20");
        skin.m_skinInfoView.m_role = MakeImage("Role", infoObj, "Matchman_lock");

        GameObject sysObj = Make("SysView", canvas, false);
        SysView sys = sysObj.AddComponent<SysView>();
        sys.m_soundSp = MakeImage("Sound", sysObj, "sound_open");
        sys.m_soundEfSp = MakeImage("SoundEf", sysObj, "music_open");
        sys.m_yaoSp = MakeImage("Yao", sysObj, "shock_open");

        GameObject shopObj = Make("ShopView", canvas, false);
        shopObj.AddComponent<ShopView>();

        GameObject saveObj = Make("SaveView", canvas, false);
        SaveView save = saveObj.AddComponent<SaveView>();
        save.m_timeTxt = MakeText("TimeTxt", saveObj, "5");
        save.m_timeImg = MakeImage("TimeImg", saveObj, "time");

        GameObject failObj = Make("FailView", canvas, false);
        // Made last under the canvas and left active, the dialog background comes after every
        // panel in sibling order, so Unity UI draws it above them.
        GameObject dialogBg = Make("DialogBg", canvas);

        // The cross links are set only now, once every panel they point to exists; the top bar
        // shares the system and shop panels with the menu.
        menu.m_mainView = gameObj.transform;
        menu.m_missionView = levelObj.transform;
        menu.m_skinView = skinObj.transform;
        menu.m_sysView = sysObj.transform;
        menu.m_shopView = shopObj.transform;
        menu.m_saveView = saveObj.transform;
        menu.m_failView = failObj.transform;
        menu.m_dialogBg = dialogBg.transform;
        publicView.m_sysView = sysObj.transform;
        publicView.m_shopView = shopObj.transform;

        // The scene is wired: it wakes as Unity's does on load.
        app.SetActive(true);
        camera.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>
    /// Each prefab is an inactive root, wired like a scene object and registered under the path its
    /// loader asks for; the trap paths end in the trap's kind.
    /// </summary>
    static void RegisterPrefabs()
    {
        // The level: the ring that carries the runner, the traps' layer and the tutorial markers.
        GameObject level = Root("GameLevelView1");
        GameObjView view = level.AddComponent<GameObjView>();
        view.m_clBg = MakeImage("ClBg", level, "color_1");
        view.m_jinduBg = Make("JinduBg", level).transform;
        view.m_trapBg = Make("TrapBg", level);
        view.m_roleRunBg = Make("RunBg", level);
        // The turn sits on RunBg and the runner is its child, so the runner travels with the ring;
        // the runner's script gets this same turn through m_rota.
        Roata1Animation ring = view.m_roleRunBg.AddComponent<Roata1Animation>();
        ring.m_duration = 8;
        view.m_roleObj = Make("Role", view.m_roleRunBg);
        RoleView role = view.m_roleObj.AddComponent<RoleView>();
        // The runner's box is 30 by 60, taller than the 30 by 30 trap boxes and the 20 by 20 guide
        // marks.
        view.m_roleObj.AddComponent<BoxCollider>().size = new Vector3(30, 60, 1);
        role.m_role = view.m_roleObj.transform;
        role.m_rota = ring;
        role.m_roleAni = Make("RoleAni", view.m_roleObj).AddComponent<SkeletonAnimation>();
        view.m_guidTram = new Transform[3];
        float[] guidAngles = { 60, 150, 240 };
        // Each guide mark hangs 200 units below a holder turned to its angle, so the three lie on
        // a circle of radius 200; for the holder at 60 degrees the mark sits at about (173.2,
        // -100) in the level's frame.
        for (int i = 0; i < 3; i++)
        {
            GameObject holder = Make("Guid" + (i + 1), level, false);
            holder.transform.localRotation = Quaternion.Euler(0, 0, guidAngles[i]);
            GameObject mark = Make("Mark", holder);
            mark.transform.localPosition = new Vector3(0, -200, 0);
            // Marks are tagged Guid and numbered 1 to 3 through m_guitStep, in the order of their
            // angles; their holders start hidden.
            mark.tag = "Guid";
            mark.AddComponent<GuidView>().m_guitStep = i + 1;
            mark.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
            view.m_guidTram[i] = holder.transform;
        }
        view.m_guidTxt = MakeText("GuidTxt", level, "");
        view.m_guidTxt.gameObject.SetActive(false);
        Host.RegisterPrefab("Prefab/MainGame/GameLevelView1", level);

        // Traps: 1 spike, 2 blade that runs the ring, 3 turning gun at the centre, 4 bouncing ball,
        // 5 gun on the ring; 11 and 12 are the guns' shots.
        Trap(1, true, 0, 0);
        Trap(2, true, 12, -1);
        Trap(3, false, 8, 1);
        Trap(4, true, 0, 0);
        Trap(5, true, 0, 0);
        Trap(11, false, 0, 0);
        Trap(12, false, 0, 0);

        GameObject levelItem = Root("LevelItem");
        LevelItemView item = levelItem.AddComponent<LevelItemView>();
        item.m_indView = MakeImage("Ind", levelItem, "0_02");
        item.m_selectLogo = MakeImage("Select", levelItem, "select");
        // Only the selection mark starts hidden; the index and level texts are left for the level
        // panel to fill.
        item.m_selectLogo.gameObject.SetActive(false);
        item.m_levInd = MakeText("LevInd", levelItem, "");
        Host.RegisterPrefab("Prefab/Level/LevelItem", levelItem);

        GameObject skinItem = Root("SkinItem");
        SkinItemView skinView = skinItem.AddComponent<SkinItemView>();
        // The selection frame is a hidden plain object, not an image.
        skinView.m_select = Make("Select", skinItem, false).transform;
        skinView.m_role = MakeImage("Role", skinItem, "Matchman_lock");
        skinView.m_nameTxt = MakeText("Name", skinItem, "");
        Host.RegisterPrefab("Prefab/Skin/SkinItem", skinItem);

        GameObject tips = Root("TipsDialog");
        tips.AddComponent<TipsDialogView>().m_tipsTxt = MakeText("Txt", tips, "");
        Host.RegisterPrefab("Prefab/Dialog/TipsDialog", tips);

        GameObject reward = Root("RewardDialog");
        // The reward dialog has no script, only its Content text.
        MakeText("Content", reward, "");
        Host.RegisterPrefab("Prefab/Dialog/RewardDialog", reward);
    }

    static void Trap(int kind, bool onRing, float turnTime, int turnWay)
    {
        GameObject trap = Root("Trap" + kind);
        TrapView view = trap.AddComponent<TrapView>();
        view.m_trapInd = kind;
        view.m_trapObj = MakeImage("TrapObj", trap, "trap_" + kind).transform;
        // Kind 3 alone gets no tag and no collider on its image; every other kind's image is
        // tagged Trap with a 30 by 30 box.
        if (kind != 3)
        {
            view.m_trapObj.gameObject.tag = "Trap";
            view.m_Collider = view.m_trapObj.gameObject.AddComponent<BoxCollider>();
            view.m_Collider.size = new Vector3(30, 30, 1);
        }
        if (onRing)
        {
            // The warning image is a hidden child of the trap's image, so it moves and turns with
            // it.
            view.m_showEf = MakeImage("ShowEf", view.m_trapObj.gameObject, "warning");
            view.m_showEf.gameObject.SetActive(false);
        }
        // With a positive turnTime the root gets a turn of 360 times turnWay degrees per turnTime
        // seconds once doEf runs: Trap2 turns -360 degrees per 12 seconds, Trap3 360 per 8.
        if (turnTime > 0)
        {
            view.m_RAni = trap.AddComponent<Roata1Animation>();
            view.m_RAni.m_duration = turnTime;
            view.m_RAni.m_desiner = turnWay;
        }
        Host.RegisterPrefab("Prefab/MainGame/Trap" + kind, trap);
    }

    // A root object, inactive until the whole scene or prefab is wired.
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the active state, and a child left active still stays inactive
        // in the hierarchy while its root is.
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Image MakeImage(string name, GameObject parent, string sprite)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        // Sprites come from Resources under Texture/Ui/public; a name that matches no asset leaves
        // the sprite null, since Resources.Load then returns null.
        image.sprite = Resources.Load<Sprite>("Texture/Ui/public/" + sprite);
        return image;
    }

    static Text MakeText(string name, GameObject parent, string text)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    // The objects of the scene in tree order, active or not.
    static IEnumerable<GameObject> All()
    {
        // The roots are pushed reversed and each node's children from last to first, so pops come
        // out in depth-first preorder: roots A and B, with A holding a1 and a2, give A, a1, a2, B.
        Stack<Transform> stack = new Stack<Transform>(Host.Roots.Select(o => o.transform).Reverse());
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                stack.Push(t.GetChild(i));
            }
        }
    }

    // NAME, or NAME[N] for the N-th object of that name, then /CHILD for a child by name; a clone
    // answers to its prefab's name.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        string name = names[0];
        int n = 1;
        int open = name.IndexOf('[');
        if (open > 0 && name.EndsWith("]"))
        {
            // For Trap1[2], open is 5 and the number is the text between the brackets, 2; a
            // bracket at the very start is not read as an index.
            n = int.Parse(name.Substring(open + 1, name.Length - open - 2));
            name = name.Substring(0, open);
        }
        // The index counts matches in tree order from 1, inactive objects included, since All
        // visits them all.
        GameObject found = All().Where(o => Named(o, name)).Skip(n - 1).FirstOrDefault();
        for (int i = 1; i < names.Length && found != null; i++)
        {
            Transform parent = found.transform;
            // Each further step looks only at the direct children of the last match and takes the
            // first one so named; any miss leaves null and ends the walk.
            found = Enumerable.Range(0, parent.childCount).Select(c => parent.GetChild(c).gameObject).FirstOrDefault(o => Named(o, names[i]));
        }
        return found;
    }

    static bool Named(GameObject o, string name)
    {
        // Instantiate names a clone after its source with (Clone) appended, so Trap1 finds both
        // the prefab and its copies.
        return o.name == name || o.name == name + "(Clone)";
    }

    // A button or a touch: the method is sent to the object, as Unity's Button calls it.
    public static bool Click(string name, string method)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            // False tells the caller that nothing was found and no method was sent.
            return false;
        }
        Host.SendAll(go, method);
        return true;
    }

    // The active objects as a tree, then the coins and the current mission.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Host.Roots)
        {
            Show(sb, root.transform, 0);
        }
        UserInfo info = GameManager.Instance.m_UserInfo;
        sb.AppendLine("coins " + info.Coin + ", mission " + info.MissonInd);
        return sb.ToString();
    }

    static void Show(StringBuilder sb, Transform t, int depth)
    {
        // An inactive object is skipped with its whole subtree, even where the children are active
        // themselves.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        sb.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
        // Position is written only when off the origin.
        if (t.localPosition.x != 0 || t.localPosition.y != 0 || t.localPosition.z != 0)
        {
            sb.Append(" pos=" + t.localPosition);
        }
        float z = t.localRotation.eulerAngles.z;
        // Euler z lies in [0, 360), so the window drops values within 0.05 of a full turn: 359.97
        // prints nothing, 60 prints rot=60.
        if (z > 0.05f && z < 359.95f)
        {
            sb.Append(" rot=" + z.ToString("0.#"));
        }
        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            sb.Append(" \"" + text.text + "\"");
        }
        Image image = t.GetComponent<Image>();
        if (image != null)
        {
            sb.Append(" sprite=" + image.sprite);
            // Fill shows for filled images and for any fill below 1, with three decimals at most:
            // 0.25 prints fill=0.25.
            if (image.type == Image.Type.Filled || image.fillAmount < 1)
            {
                sb.Append(" fill=" + image.fillAmount.ToString("0.###"));
            }
        }
        Graphic graphic = t.GetComponent<Graphic>();
        if (graphic != null && graphic.color.ToString() != "#FFFFFF")
        {
            sb.Append(" color=" + graphic.color);
        }
        SkeletonAnimation ani = t.GetComponent<SkeletonAnimation>();
        if (ani != null)
        {
            sb.Append(" anim=" + ani.AnimationName);
            // The skin shown is the name of the body slot's attachment, which
            // SkeletonAnimationDressup names after the texture it was made from.
            Spine.Attachment body = ani.skeleton.FindSlot("matchman_01_body").Attachment;
            if (body != null)
            {
                sb.Append(" skin=" + body.Name);
            }
        }
        sb.AppendLine();
        // Children follow in order, two more spaces of indent per level.
        for (int i = 0; i < t.childCount; i++)
        {
            Show(sb, t.GetChild(i), depth + 1);
        }
    }
}
