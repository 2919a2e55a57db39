// The engine's part for the game: builds the scene in code as the engine would load it, runs its
// frames and carries out a player's commands. Art is blank: the atlas holds placeholder sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every object is made in the constructor. Run and Show then reach the scene only through
/// GameObject.All and Logic._CurrentScreen, so tap and show work by object name and by which screen
/// is current.
/// </summary>
public class GameScene
{
    /// <summary>
    /// The real length of the frame run after each command.
    /// </summary>
    public const float FrameTime = 0.5f;

    /// <summary>
    /// Logic is also the owner set on every screen and item by AddScreen and Item.
    /// </summary>
    public readonly CGameLogic Logic;
    public readonly CBackendHelper Backend;
    public readonly CHiresAnimationGenerator Hires;
    public readonly FUITextbox EmailBox;
    public readonly FUISpriteFlash CoinsFlash;

    /// <summary>
    /// A single 512 by 512 atlas shared by every sprite that Sprite&lt;T&gt; makes.
    /// </summary>
    private readonly FUIAtlas atlas;
    /// <summary>
    /// Filled by Slide in call order, then copied once into the settings screen's SlideSprites.
    /// </summary>
    private readonly List<FUISlicedSprite> slideBackgrounds = new List<FUISlicedSprite>();

    /// <summary>
    /// Builds the scene with the settings SCREEN_WIDTH, SCREEN_HEIGHT and BACKEND_URL, and runs its
    /// first frame.
    /// </summary>
    public GameScene()
    {
        Engine.Reset();
        // The size comes from the environment and defaults to 640 by 1136; a value that is not an
        // integer makes int.Parse throw. CGameLogic.Start later divides by the width: 640 * 1136 /
        // 640 gives a _GameScreenTransition of 1136.
        Screen.width = int.Parse(Environment.GetEnvironmentVariable("SCREEN_WIDTH") ?? "640");
        Screen.height = int.Parse(Environment.GetEnvironmentVariable("SCREEN_HEIGHT") ?? "1136");

        GameObject root = new GameObject("GameLogic");
        Logic = root.AddComponent<CGameLogic>();
        atlas = root.AddComponent<FUIAtlas>();
        // "button" is a 64 square at the origin with 8 units on each side for slicing; "panel" is
        // a 32 square starting at x 64. Sprite<T> picks between these two.
        atlas._TextureWidth = 512;
        atlas._TextureHeight = 512;
        atlas._Sprites.Add(new CSpriteInfo { _GUID = "button", _Left = 8, _Right = 8, _Top = 8, _Bottom = 8, _Offset = new Vector2(0, 0), _Dimensions = new Vector2(64, 64) });
        atlas._Sprites.Add(new CSpriteInfo { _GUID = "panel", _Offset = new Vector2(64, 0), _Dimensions = new Vector2(32, 32) });

        // The audio manager gets its own music and sound sources, and each clip carries only a
        // name.
        CAudioManager audio = root.AddComponent<CAudioManager>();
        audio._Music = root.AddComponent<AudioSource>();
        audio._Sound = root.AddComponent<AudioSource>();
        audio._MenuTrack = new AudioClip { name = "MenuTrack" };
        audio._MenuClick = new AudioClip { name = "MenuClick" };
        audio._Cheat = new AudioClip { name = "Cheat" };

        Logic._PlayGameService = root.AddComponent<CPlayGameService>();
        Logic._Etcetera = root.AddComponent<CEtcetera>();
        Logic._InApps = root.AddComponent<CInApps>();
        Logic._Facebook = root.AddComponent<CFacebook>();
        Backend = root.AddComponent<CBackendHelper>();
        Backend._ServerUrl = Environment.GetEnvironmentVariable("BACKEND_URL") ?? string.Empty;
        Backend._LogGet = true;
        Hires = root.AddComponent<CHiresAnimationGenerator>();
        Hires._ScreenShotMaker = root.AddComponent<CScreenshotMaker>();
        // One scheme per EColorSchemeType value. CGameLogic.SetColorScheme finds a scheme by type,
        // and LoadLevel parses each level's Type into that enum, so every type a level can name
        // needs an entry here.
        Logic._ColorSchemes = new List<CColorScheme>
        {
            new CColorScheme { _Type = CGameLogic.EColorSchemeType.Animals, _Primary = new Color(0.9f, 0.5f, 0.1f, 1f), _Icon = Color.white, _PressDown = new Color(0.7f, 0.3f, 0f, 1f) },
            new CColorScheme { _Type = CGameLogic.EColorSchemeType.Food, _Primary = new Color(0.8f, 0.1f, 0.2f, 1f), _Icon = Color.white, _PressDown = new Color(0.6f, 0f, 0.1f, 1f) },
            new CColorScheme { _Type = CGameLogic.EColorSchemeType.Places, _Primary = new Color(0.1f, 0.4f, 0.8f, 1f), _Icon = Color.white, _PressDown = new Color(0f, 0.2f, 0.6f, 1f) },
            new CColorScheme { _Type = CGameLogic.EColorSchemeType.Things, _Primary = new Color(0.2f, 0.6f, 0.3f, 1f), _Icon = Color.white, _PressDown = new Color(0.1f, 0.4f, 0.2f, 1f) },
        };

        // The game screen: answer slots, letter keys and its buttons
        CGameScreen game = Logic._GameScreen = AddScreen<CGameScreen>("GameScreen");
        GameObject g = game.gameObject;
        // Objects are found later by these names, which tap takes as its argument.
        game._Coins = Text("Coins", g, "0");
        FUISprite coinIcon = Sprite<FUISprite>("CoinIcon", g);
        CoinsFlash = coinIcon.gameObject.AddComponent<FUISpriteFlash>();
        CoinsFlash._Sprite = coinIcon;
        CoinsFlash._Color = Color.white;
        CoinsFlash._Flash = new Color(1f, 0.85f, 0f, 1f);
        // Over a _Time of one second, the curve rises from 0 to 1 at its midpoint and falls back
        // to 0.
        CoinsFlash._FlashAnimation = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        CoinsFlash._Time = 1f;
        game._GuessLetters = new List<CGuessLetterGUI>();
        // Twelve answer slots. LoadLevel shows only as many as the answer has letters, so a
        // six-letter answer uses Slot0 to Slot5.
        for (int i = 0; i < 12; i++)
        {
            // With a null target, the click goes to the slot's own object, which is where Item
            // adds the CGuessLetterGUI.
            CGuessLetterGUI slot = Item<CGuessLetterGUI>(Button("Slot" + i, g, null, "OnLetterPress").gameObject);
            slot._Letter = AddText(slot.gameObject, string.Empty);
            slot._Dot = new GameObject("Slot" + i + "Dot");
            slot._Dot.transform.SetParent(slot.transform);
            game._GuessLetters.Add(slot);
        }
        game._Keys = new List<CKeyboardLetterGUI>();
        // Sixteen keys. NewKeyboard gives each key a label, the answer's letters plus random ones,
        // so a six-letter answer leaves 10 random keys.
        for (int i = 0; i < 16; i++)
        {
            CKeyboardLetterGUI key = Item<CKeyboardLetterGUI>(Button("Key" + i, g, null, "OnKeypress").gameObject);
            key._Label = AddText(key.gameObject, string.Empty);
            game._Keys.Add(key);
        }
        // These buttons send their clicks to the game screen's methods of the given names.
        Button("Menu", g, g, "OnMenu", "Menu");
        Button("Levels", g, g, "OnThumbs", "Levels");
        game._HintsButton = Button("Hints", g, g, "OnHints", "Hints");
        game._InfoButton = Button("Info", g, g, "OnInfo", "Info");
        game._NextButton = Button("Next", g, g, "OnNext", "Next");
        // Built hidden. ShowUnlockForm shows it, and OnUnlockFriends hides it again.
        game._UnlockForm = Node("UnlockForm", g);
        Text("UnlockText", game._UnlockForm, "Ask your friends to unlock new puzzles");
        Button("Unlock", game._UnlockForm, g, "OnUnlockFriends", "Ask friends");
        game._UnlockForm.SetActive(false);

        // The menu beneath the game screen
        CMenuScreen menu = Logic._MenuScreen = AddScreen<CMenuScreen>("MenuScreen");
        GameObject m = menu.gameObject;
        menu._MenuGrid = m.AddComponent<FUIEditorGrid>();
        // Order matters: indices 2 and 3 below pick the Achievements and MoreApps items.
        menu.menuItems = new[]
        {
            Button("Shop", m, m, "OnShop", "Shop"),
            Button("Friends", m, m, "OnFriends", "Friends"),
            Button("Achievements", m, m, "OnAchievements", "Achievements"),
            Button("MoreApps", m, m, "OnMoreApps", "More apps"),
            Button("Share", m, m, "OnShareApp", "Share"),
            Button("Settings", m, m, "OnSettings", "Settings"),
            Button("Exit", m, m, "OnExit", "Exit"),
        };
        menu._AchievementsItem = menu.menuItems[2].gameObject;
        menu._MoreAppsItem = menu.menuItems[3].gameObject;
        menu._NewPuzzles = Button("NewPuzzles", m, m, "OnNewPuzzles", "New puzzles");
        // The large collider calls the game screen's OnMenu. With the menu current, SwitchScreen
        // hides the menu, hints and info screens and moves the game screen back to y 0.
        menu._MenuLargeCollider = Button("MenuClose", m, g, "OnMenu");

        CHintsScreen hints = Logic._HintsScreen = AddScreen<CHintsScreen>("HintsScreen");
        GameObject h = hints.gameObject;
        hints._UseButtons = new List<FUIButton>
        {
            Button("Expose", h, h, "OnExpose", "Expose a letter: 15"),
            Button("RemoveLetters", h, h, "OnRemoveLetters", "Remove letters: 15"),
            Button("Solve", h, h, "OnSolve", "Solve: 30"),
        };
        hints.screenDrag = h.AddComponent<CScreenDrag>();
        // A notice built as a button whose click names no method; it starts hidden.
        hints.notEnoughCoins = Button("NotEnoughCoins", h, null, null, "Not enough coins");
        hints.notEnoughCoins.gameObject.SetActive(false);
        hints._GetCoinsButton = Button("GetCoins", h, h, "OnGetCoins", "Get coins");
        hints._MenuLargeCollider = Button("HintsClose", h, g, "OnMenu");

        CInfoScreen info = Logic._InfoScreen = AddScreen<CInfoScreen>("InfoScreen");
        GameObject i1 = info.gameObject;
        info._Title = Text("InfoTitle", i1, string.Empty);
        info._Info = Text("InfoText", i1, string.Empty).gameObject.AddComponent<FUILabel>();
        info._Info._Width = 560f;
        info._Info.GetComponent<TextMesh>().characterSize = 4f;
        info._Divider = Node("Divider", i1);
        info._LinkButton = Button("Wikipedia", i1, i1, "OnWikiButton", "Wikipedia");
        info._iTunesButton = Button("Store", i1, i1, "OnITunesButton", "Get it on the store");
        info._MenuLargeCollider = Button("InfoClose", i1, g, "OnMenu");

        CSettingsScreen settings = Logic._SettingsScreen = AddScreen<CSettingsScreen>("SettingsScreen");
        GameObject s = settings.gameObject;
        settings._BackButton = Button("SettingsBack", s, s, "OnBack", "Back");
        settings._Info = Node("SettingsInfo", s);
        settings.SettingsButtons = new[]
        {
            Button("Privacy", s, s, "OnPrivacy", "Privacy policy"),
            Button("Support", s, s, "OnEmailSupport", "Mail support"),
            Button("Suggest", s, s, "OnEmailSuggest", "Suggest a picture"),
            Button("ResetProgress", s, s, "OnResetProgress", "Reset progress"),
            Button("LikeUs", s, s, "OnLikeUs", "Like us"),
        };
        // Each Slide adds its background to slideBackgrounds, so all three must run before
        // SlideSprites is copied below; a Slide added later would be left out of the array.
        settings._SoundsSlide = Slide("Sounds", s, "OnSoundsSwitch");
        settings._HintNotificationsSlide = Slide("Notifications", s, "OnNotificationsSwitch");
        settings._FacebookSlide = Slide("Facebook", s, "OnFacebookSwitch");
        settings.SlideSprites = slideBackgrounds.ToArray();
        settings._LinkButton = Button("Website", s, s, "OnIconicLink", "www.quizgame.example");
        // Unlike the other large colliders, this one calls the settings screen's own OnBack rather
        // than the game screen's OnMenu.
        settings._MenuLargeCollider = Button("SettingsClose", s, s, "OnBack");
        EmailBox = Node("EmailBox", s).AddComponent<FUITextbox>();
        EmailBox._Label = Text("EmailText", EmailBox.gameObject, "Your e-mail");
        EmailBox._Background = Sprite<FUISlicedSprite>("EmailBackground", EmailBox.gameObject);
        EmailBox._Background._Width = 440f;
        EmailBox._ClampSize = 400f;
        EmailBox._NormalColor = Color.white;
        EmailBox._FocusColor = new Color(1f, 1f, 0.6f, 1f);
        EmailBox.gameObject.AddComponent<BoxCollider2D>();
        // Focusing the box calls OnEmailFocus on the settings screen's object.
        EmailBox._OnFocus = new FUIEventHandler { _Target = s, _Method = "OnEmailFocus" };
        settings._EmailBox = EmailBox;
        settings._BackendHelper = Backend;

        CShopScreen shop = Logic._ShopScreen = AddScreen<CShopScreen>("ShopScreen");
        GameObject sh = shop.gameObject;
        // One item per product value, named from its coin count: a product worth 100 coins gives
        // Pack100 and a Buy100 button. Two products with the same count would share names, and tap
        // would take the first.
        foreach (CInApps.Products product in Enum.GetValues(typeof(CInApps.Products)))
        {
            int coins = Logic._InApps.GetCoins(product);
            CShopItemGUI item = Item<CShopItemGUI>(Node("Pack" + coins, sh));
            item._Product = product;
            item._Label = Text("Pack" + coins + "Label", item.gameObject, coins + " coins");
            item._Price = Text("Pack" + coins + "Price", item.gameObject, "store price");
            item._Info = Text("Pack" + coins + "Info", item.gameObject, "for hints");
            item._GetButton = Button("Buy" + coins, item.gameObject, item.gameObject, "OnGetPress", "Get");
        }
        Button("ShopBack", sh, sh, "OnBack", "Back");

        CThumbsScreen thumbs = Logic._ThumbsScreen = AddScreen<CThumbsScreen>("ThumbsScreen");
        GameObject t = thumbs.gameObject;
        thumbs._Thumbs = new List<CThumbItemGUI>();
        // Numbered from 1 like the level numbers LoadLevel takes, so Level1 is the first level.
        // Each thumb's click goes to its own object.
        for (int i = 1; i <= 16; i++)
        {
            CThumbItemGUI thumb = Item<CThumbItemGUI>(Button("Level" + i, t, null, "OnThumbPress", i.ToString()).gameObject);
            thumb._Icon = Text("Level" + i + "Solved", thumb.gameObject, "solved").gameObject;
            thumb._Focus = Text("Level" + i + "Current", thumb.gameObject, "current").gameObject;
            thumb._Background = Sprite<FUISolidSprite>("Level" + i + "Background", thumb.gameObject);
            thumbs._Thumbs.Add(thumb);
        }
        Button("LevelsBack", t, t, "OnBack", "Back");

        // Both friend screens share one builder, and the prefix keeps their object names distinct
        // for tap.
        Logic._FriendsScreen = Friends(AddScreen<CFriendsScreen>("FriendsScreen"), "Friend");
        Logic._FriendsUnlockScreen = Friends(AddScreen<CFriendsUnlockScreen>("FriendsUnlockScreen"), "UnlockFriend");

        Logic._ExitScreen = AddScreen<CExitScreen>("ExitScreen");
        Text("Goodbye", Logic._ExitScreen.gameObject, "Goodbye!");

        // Every screen but the game screen starts hidden. The first frame then runs
        // CGameLogic.Start, which loads the player and the level and makes the game screen
        // current.
        foreach (CBaseScreen screen in new CBaseScreen[] { menu, hints, info, settings, shop, thumbs, Logic._FriendsScreen, Logic._FriendsUnlockScreen, Logic._ExitScreen })
        {
            screen.gameObject.SetActive(false);
        }
        Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// Carries out one command, then runs a frame.
    /// </summary>
    public void Run(string command)
    {
        // Splits once at the first space: "type my name" gives the command type and the argument
        // "my name". An empty line gives an empty command, which falls to default.
        string[] words = command.Trim().Split(new[] { ' ' }, 2);
        string argument = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "tap":
                // The current screen lies on top and takes the touches.
                FUIWidget widget = GameObject.All.Where(o => o.name == argument && o.activeInHierarchy && IsOnCurrentScreen(o.transform))
                    .Select(o => o.GetComponent<FUIWidget>()).FirstOrDefault(w => w != null);
                if (widget == null)
                {
                    Console.WriteLine("No " + argument + " to tap on the current screen");
                    break;
                }
                // Press down, release, then click, in the order a touch gives them.
                widget.OnPress(true);
                widget.OnPress(false);
                widget.OnClick();
                break;
            case "key":
                // Enum.Parse is case-sensitive and throws on any name that is not a KeyCode, such
                // as "escape".
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument));
                break;
            case "type":
                TouchScreenKeyboard keyboard = TouchScreenKeyboard.opened;
                // Only a keyboard that is open, active and not yet done takes text. The text is
                // set before done, so it is in place once done is seen.
                if (keyboard == null || !keyboard.active || keyboard.done)
                {
                    Console.WriteLine("No on-screen keyboard open");
                    break;
                }
                keyboard.text = argument;
                keyboard.done = true;
                break;
            case "press":
                if (!NativeAlert.Press(argument))
                {
                    Console.WriteLine("No alert with the button " + argument);
                }
                break;
            case "wait":
                // Real time passes too, so that a network answer can come in meanwhile.
                for (float waited = 0f; waited < float.Parse(argument); waited += 1f / 30f)
                {
                    System.Threading.Thread.Sleep(1000 / 30);
                    Engine.RunFrame(1f / 30f);
                }
                // Returns without the FrameTime frame that other commands end with.
                return;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("Commands: tap NAME, key F9|F10|Escape, type TEXT, press LABEL, wait SECONDS, pause, resume, show, quit");
                return;
        }
        // Every command except wait, quit and an unknown one ends with one frame of FrameTime, 0.5
        // s, which is twice CGameLogic's FoldTime of 0.25 s.
        Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// The screen as text: each active screen, and in it every text and widget with its state.
    /// </summary>
    public void Show()
    {
        // Goes through active objects in GameObject.All order. Screens print as headings with
        // their position, and among the rest only objects with a TextMesh or an FUIWidget are
        // listed.
        foreach (GameObject shown in GameObject.All.Where(o => o.activeInHierarchy))
        {
            CBaseScreen screen = shown.GetComponent<CBaseScreen>();
            TextMesh text = shown.GetComponent<TextMesh>();
            FUIWidget widget = shown.GetComponent<FUIWidget>();
            int depth = 0;
            // Depth counts ancestors: a key directly under the game screen has depth 1 and is
            // indented two spaces.
            for (Transform parent = shown.transform.parent; parent != null; parent = parent.parent)
            {
                depth++;
            }
            string indent = new string(' ', depth * 2);
            if (screen != null)
            {
                Console.WriteLine(string.Format("== {0} at {1}{2}", shown.name, screen.transform.localPosition, Logic._CurrentScreen == screen ? ", current" : string.Empty));
            }
            else if (text != null || widget != null)
            {
                string line = indent + (widget != null ? "[" + shown.name + "]" : shown.name);
                if (widget is CSlideButton)
                {
                    line += " " + ((CSlideButton)widget)._State;
                }
                // A button whose sprite alpha is below 1 is reported as disabled.
                if (widget is FUIButton && ((FUIButton)widget)._Sprite._Color.a < 1f)
                {
                    line += " (disabled)";
                }
                if (text != null)
                {
                    // Later lines of multi-line text are indented to stay under their object.
                    line += ": " + text.text.Replace("\n", "\n" + indent + "  ");
                }
                Console.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// True when shown is the current screen's transform, or any of its ancestors is. The recursion
    /// ends at a root, whose parent is null.
    /// </summary>
    private bool IsOnCurrentScreen(Transform shown)
    {
        return shown == Logic._CurrentScreen.transform || (shown.parent != null && IsOnCurrentScreen(shown.parent));
    }

    private T AddScreen<T>(string name) where T : CBaseScreen, new()
    {
        // The screen object has no parent, so each screen is a root of its own.
        T screen = new GameObject(name).AddComponent<T>();
        screen._GameLogic = Logic;
        return screen;
    }

    private T Item<T>(GameObject holder) where T : CInteractionBase, new()
    {
        // Adds the item to an existing object, often a button, so that the button's null-target
        // click reaches it.
        T item = holder.AddComponent<T>();
        item._GameLogic = Logic;
        return item;
    }

    private static GameObject Node(string name, GameObject parent)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent.transform);
        return node;
    }

    private static TextMesh AddText(GameObject holder, string text)
    {
        TextMesh textMesh = holder.AddComponent<TextMesh>();
        // A MeshRenderer is added beside every TextMesh.
        holder.AddComponent<MeshRenderer>();
        textMesh.text = text;
        return textMesh;
    }

    private static TextMesh Text(string name, GameObject parent, string text)
    {
        return AddText(Node(name, parent), text);
    }

    private T Sprite<T>(string name, GameObject parent) where T : FUISpriteBase, new()
    {
        T sprite = Node(name, parent).AddComponent<T>();
        sprite._Atlas = atlas;
        // Sliced sprites use the "button" entry; every other kind uses "panel".
        sprite._SpriteGUID = typeof(T) == typeof(FUISlicedSprite) ? "button" : "panel";
        return sprite;
    }

    /// <summary>
    /// A button whose click calls method on target, or on the button's own object when target is
    /// null.
    /// </summary>
    private FUIButton Button(string name, GameObject parent, GameObject target, string method, string label = null)
    {
        FUIButton button = Node(name, parent).AddComponent<FUIButton>();
        button._OnClick = new FUIEventHandler { _Target = target ?? button.gameObject, _Method = method };
        button._Sprite = Sprite<FUISlicedSprite>(name + "Background", button.gameObject);
        if (label != null)
        {
            // The label sits on the button's own object, so Show prints it as "[Name]: label".
            AddText(button.gameObject, label);
        }
        return button;
    }

    private CSlideButton Slide(string name, GameObject parent, string method)
    {
        CSlideButton slide = Node(name, parent).AddComponent<CSlideButton>();
        // Changes go to the method on the parent, which for the settings slides is the settings
        // screen's object.
        slide._OnChange = new FUIEventHandler { _Target = parent, _Method = method };
        slide._Knob = Node(name + "Knob", slide.gameObject).transform;
        slideBackgrounds.Add(Sprite<FUISlicedSprite>(name + "Background", slide.gameObject));
        return slide;
    }

    private T Friends<T>(T screen, string prefix) where T : CFriendsScreen
    {
        GameObject f = screen.gameObject;
        // With prefix Friend, the names are FriendCount, Friend1 to Friend5, Friend1Tick and so
        // on, and the buttons FriendsSend and FriendsBack.
        screen._SelectedCount = Text(prefix + "Count", f, "0");
        screen._Friends = new List<CFriendItemGUI>();
        // Five slots. CFriendsScreen.Activate hides those beyond the number of invitable friends
        // and unticks the rest.
        for (int i = 1; i <= 5; i++)
        {
            CFriendItemGUI friend = Item<CFriendItemGUI>(Node(prefix + i, f));
            friend._Name = AddText(friend.gameObject, string.Empty);
            friend._CheckBox = Node(prefix + i + "Check", friend.gameObject).AddComponent<FUICheckbox>();
            friend._CheckBox._OnCheckedChange = new FUIEventHandler { _Target = friend.gameObject, _Method = "OnCheckedChange" };
            friend._CheckBox._Tick = Text(prefix + i + "Tick", friend._CheckBox.gameObject, "ticked").gameObject;
            // The tick starts hidden to match an unchecked box.
            friend._CheckBox._Tick.SetActive(false);
            screen._Friends.Add(friend);
        }
        Button(prefix + "sSend", f, f, "OnSend", "Send");
        Button(prefix + "sBack", f, f, "OnBack", "Back");
        return screen;
    }
}
