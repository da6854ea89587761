// Unity's part of the start: the scene and the prefabs as the scene file would hold them, every
// inspector field set; missing art is a blank placeholder. It runs frames and delivers input.
using System.Reflection;
using EvneTor.AndroidRemoteSupport.Samples.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.Video;

public partial class Scene
{
    // Screens rest at this x; pages come in from the right and leave to the left.
    public const float Entry = 1202, Mid = -960, Exit = -3134;

    /// <summary>
    /// The root objects and the screens the transitions move between; BuildScene sets each of them
    /// once.
    /// </summary>
    public GameObject canvas, managers, intro, loginSelection, activationCodeLogin, passwordLogin, welcome, mainMenu;
    string site;
    /// <summary>
    /// Root for the page and button templates, kept outside the canvas; Prefabs hands these objects
    /// out for cloning at run time.
    /// </summary>
    Transform prefabs;

    public static Scene Build(string site)
    {
        // Clears behaviours, coroutines, tweens, pending destroys, enabled input actions and
        // queued work left by any earlier scene, so a second Build keeps nothing of the first
        // running.
        Host.Reset();
        var scene = new Scene { site = site };
        scene.BuildScene();
        return scene;
    }

    void BuildScene()
    {
        canvas = new GameObject("Canvas");
        managers = new GameObject("Managers");
        // Both roots stay inactive until the end, so components added below get their Awake only
        // after every field has been set, as when a scene file loads.
        canvas.SetActive(false);
        managers.SetActive(false);
        prefabs = new GameObject("Prefabs") { isAsset = true }.transform;
        var c = canvas.transform;

        var database = Add<DatabaseManager>("DatabaseManager", managers.transform);
        // Both database addresses are built from site, like the login and course-completion
        // scripts below.
        database.scriptURL = site + "components/script.php";
        database.uploadedFilesURL = site + "uploaded_files/";
        Add<UserDataManager>("UserDataManager", managers.transform);
        Add<FirebaseSDK>("FirebaseSDK", managers.transform);
        var volume = Add<VolumeOnOff>("VolumeOnOff", managers.transform);
        // The AudioSource sits on the same object; PlaySound(string) looks clips up by name, so
        // "Click" is the one name it can play.
        volume.audioSource = volume.gameObject.AddComponent<AudioSource>();
        volume.soundClips = new List<AudioClip> { new AudioClip { name = "Click" } };
        var video = Add<VideoController>("VideoController", managers.transform);
        video.videoPlayer = Add<VideoPlayer>("BackgroundVideo", c);
        video.videoPlayer.Play();
        var loading = Add<LoadingManager>("LoadingManager", managers.transform);
        // The loading page starts hidden; OpenLoadingPage shows it, and FillImage hides it again
        // when loading completes.
        loading.loadingPage = Make("LoadingPage", c, false);
        loading.fillImage = Add<Image>("LoadingBar", loading.loadingPage.transform);

        intro = Make("Intro", c);
        var introScript = intro.AddComponent<IntroScript>();
        introScript.Intro = intro;
        // Ses gets the child object that carries the AudioSource, not the component itself.
        introScript.Ses = Add<AudioSource>("IntroSound", intro.transform).gameObject;
        introScript.Sure = 3;
        Label(intro.transform, "English for Kids");

        // Of the screens, only the intro and the login selection start active; the components
        // wired below show the rest later.
        welcome = Make("WelcomePanel", c, false);
        Label(welcome.transform, "Hoş geldiniz!");
        loginSelection = Make("LoginSelection", c);
        // The two login panels are built the same way and differ only in object name and hint
        // text; both post to loginscript.php.
        passwordLogin = LoginPanel("PasswordLoginPanel", "Şifre");
        activationCodeLogin = LoginPanel("ActivationCodeLoginPanel", "Aktivasyon kodu");
        var selection = loginSelection.AddComponent<LoginSelection>();
        Set(selection, "passwordLoginPanel", passwordLogin);
        Set(selection, "activationCodeLoginPanel", activationCodeLogin);
        Set(selection, "passwordLoginButton", Btn("PasswordLoginButton", loginSelection.transform, "Şifre ile Giriş"));
        Set(selection, "activationCodeLoginButton", Btn("ActivationCodeLoginButton", loginSelection.transform, "Aktivasyon Kodu ile Giriş"));

        mainMenu = Make("MainMenu", c, false);
        var slideshow = Make("Slideshow", c, false);
        var links = Make("Links", c, false);
        var remote = Make("RemotePanel", c, false);
        // The lambda names the button method that a click runs: the slideshow uses
        // ISChangeToTheNewScreen and ISChangeToTheOldScreen, and the other screens use the plain
        // ones.
        Transition(welcome, "Başla", mainMenu, b => b.ChangeToTheNewScreen);
        var degreePage = mainMenu.AddComponent<DegreePage>();
        degreePage.titleImage = Add<Image>("Title", mainMenu.transform);
        degreePage.titleText = Label(mainMenu.transform, "Seviyeler");
        degreePage.contentTransform = Make("Degrees", mainMenu.transform).transform;
        degreePage.returnButton = Transition(mainMenu, "Geri", welcome, b => b.ChangeToTheOldScreen);
        // Adds one list button per level; GoingForward also turns on the second content list and
        // the second tables.
        Degree("Beginning", "Beginning", false);
        Degree("GoingForward", "Going Forward", true);
        Transition(mainMenu, "Slayt", slideshow, b => b.ISChangeToTheNewScreen);
        Transition(mainMenu, "Bağlantılar", links, b => b.ChangeToTheNewScreen);
        Transition(mainMenu, "Kumanda", remote, b => b.ChangeToTheNewScreen);

        var slides = slideshow.AddComponent<SlideshowUI>();
        // Three one-pixel textures give the slideshow something to page through.
        slides.imageArray = new Texture[] { new Texture2D(1, 1) { name = "slide1" }, new Texture2D(1, 1) { name = "slide2" }, new Texture2D(1, 1) { name = "slide3" } };
        slides.displayImage = Add<RawImage>("Slide", slideshow.transform);
        slides.prevButton = Btn("PrevSlide", slideshow.transform, "Önceki");
        slides.nextButton = Btn("NextSlide", slideshow.transform, "Sonraki");
        Transition(slideshow, "Kapat", mainMenu, b => b.ISChangeToTheOldScreen);

        var linksPlacement = links.AddComponent<CanvasDisiButon>();
        (linksPlacement.entrypoint, linksPlacement.midpoint, linksPlacement.exitpoint) = (Entry, Mid, Exit);
        var website = Add<urlbutton>("WebsiteLink", links.transform);
        website.url = "https://www.content-host.example/";
        // The Website button calls OpenURL on the WebsiteLink component, which holds the address.
        Btn("Website", links.transform, "Web Sitesi", website.OpenURL);
        var close = Add<ButtonDestroy>("Banner", links.transform);
        // ButtonDestroy's Button field is the Ad button's object, and CloseAd calls DestroyButton.
        close.Button = Btn("Ad", close.transform, "Reklam").gameObject;
        Btn("CloseAd", close.transform, "Reklamı Kapat", close.DestroyButton);
        Transition(links, "Geri", mainMenu, b => b.ChangeToTheOldScreen);

        var debug = remote.AddComponent<AndroidTvRemoteDebugController>();
        // Each public Text field of the debug controller gets its own child Text named after the
        // field, so new Text fields need no change here.
        foreach (var f in typeof(AndroidTvRemoteDebugController).GetFields().Where(f => f.FieldType == typeof(Text)))
        {
            f.SetValue(debug, Add<Text>(f.Name, remote.transform));
        }
        // PlayerInput's part: each remote action calls the panel's handler.
        foreach (var name in new[] { "DPad", "Select", "Back", "Menu", "PlayPause", "Rewind", "FastForward" })
        {
            var action = new InputAction(name);
            // The controller needs an instance method OnMove, OnSelect, OnBack and so on that
            // takes a CallbackContext; CreateDelegate throws if one is missing.
            var handler = (Action<InputAction.CallbackContext>)Delegate.CreateDelegate(typeof(Action<InputAction.CallbackContext>), debug, name == "DPad" ? "OnMove" : "On" + name);
            // Both performed and canceled go to the handler, so it also hears a key or stick being
            // released.
            action.performed += handler;
            action.canceled += handler;
            action.Enable();
        }
        // The device list is replaced by a single Android gamepad that describes itself as a TV
        // remote.
        InputSystem.devices.Clear();
        InputSystem.devices.Add(new InputDevice { layout = "AndroidGamepad", description = new InputDeviceDescription { product = "TV Remote" } });
        Transition(remote, "Geri", mainMenu, b => b.ChangeToTheOldScreen);

        var movement = Add<MovementManager>("MovementManager", managers.transform);
        movement.entryPoint = Make("EntryPoint", c).transform;
        movement.midPoint = Make("MidPoint", c).transform;
        movement.exitPoint = Make("ExitPoint", c).transform;
        // Only x matters: screens rest at Mid, new pages start at Entry, and old ones leave toward
        // Exit.
        movement.entryPoint.localPosition.x = Entry;
        movement.midPoint.localPosition.x = Mid;
        movement.exitPoint.localPosition.x = Exit;
        // The degree page is the bottom of the page stack, so the first unit page slides it out
        // and returning brings it back.
        movement.pageList.Add(degreePage);
        movement.canvasGroup = canvas.AddComponent<CanvasGroup>();

        var p = Add<Prefabs>("Prefabs", managers.transform);
        p.canvas = c;
        // The entry names equal the level keys passed to Degree, which become each DegreeListing's
        // bgImageTitle.
        p.backgroundDataList = new List<BackgroundData>
        {
            new BackgroundData { name = "Beginning", unitBG = Blank("BeginningUnit"), otherBG = Blank("BeginningTitle") },
            new BackgroundData { name = "GoingForward", unitBG = Blank("GoingForwardUnit"), otherBG = Blank("GoingForwardTitle") },
        };
        p.unitPagePrefab = Page<UnitPage>("UnitPage").gameObject;
        p.lessPagePrefab = LessPagePrefab();
        p.unitButtonPrefab = ListButton<UnitButton>("UnitButton", prefabs).gameObject;
        var unitText = Label(p.unitButtonPrefab.transform, "");
        // Label names every label Text, so this one is renamed to tell it apart from the button's
        // own caption.
        unitText.name = "UnitText";
        p.unitButtonPrefab.GetComponent<UnitButton>().unitTextArea = unitText;
        p.lessonButtonPrefab = ListButton<LessonButton>("LessonButton", prefabs).gameObject;
        p.gameButtonPrefab = ListButton<GameButton>("GameButton", prefabs).gameObject;
        // The plain subject page shows the picture's text; the page with help hides it.
        p.subjectPagePrefab = LessonPagePrefab<LessonPage>("SubjectPage", true);
        p.subjectPageWithHelpPrefab = LessonPagePrefab<LessonPageWithHelp>("SubjectPageWithHelp", false);
        p.dragGamePagePrefab = GamePagePrefab("DragGamePage", false);
        p.multipleChoiceGamePagePrefab = GamePagePrefab("MultipleChoiceGamePage", true);
        p.congratsPrefab = Make("Congrats", prefabs);
        p.congratsPrefab.AddComponent<CongratsScript>();
        p.congratsPrefab.transform.localPosition.x = Mid;
        Label(p.congratsPrefab.transform, "Tebrikler!");

        // Every screen rests at Mid, shown or hidden; the three Point markers are children of the
        // canvas too and keep the x set above.
        foreach (var screen in Children(c).Where(t => !t.name.EndsWith("Point")))
        {
            screen.localPosition.x = Mid;
        }
        // Managers wake first, so their Awake methods set each static Instance before anything
        // under the canvas runs.
        managers.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>
    /// Builds a hidden login panel whose PasswordLogin posts to loginscript.php and leads to the
    /// welcome panel.
    /// </summary>
    GameObject LoginPanel(string name, string hint)
    {
        var panel = Make(name, canvas.transform, false);
        var login = panel.AddComponent<PasswordLogin>();
        login.phpScriptURL = site + "components/loginscript.php";
        Set(login, "welcomePanel", welcome);
        Set(login, "loginPanel", panel);
        Set(login, "password", Add<TMP_InputField>("Code", panel.transform));
        Label(panel.transform, hint);
        var error = Label(panel.transform, "");
        // Renamed so the error label can be told from the hint label, since Label names both Text.
        error.name = "Error";
        Set(login, "errorMessages", error);
        // The login button is wired straight to OnLoginButtonClicked on the panel's own
        // PasswordLogin.
        Set(login, "loginButton", Btn("LoginButton", panel.transform, "Giriş", login.OnLoginButtonClicked));
        Set(login, "rememberMeToggle", Add<Toggle>("RememberMe", panel.transform));
        return panel;
    }

    void Degree(string degree, string text, bool twoContent)
    {
        // Adds a level button to the menu's list and gives it the query for that level's
        // playlists; for "Beginning" the conditions read degree = 'Beginning' AND status =
        // 'active'.
        var degreeButton = ListButton<DegreeButton>(degree, mainMenu.GetComponent<DegreePage>().contentTransform);
        degreeButton.SetTitleTextArea(text, false);
        var listing = degreeButton.gameObject.AddComponent<DegreeListing>();
        listing.queryParameters = new QueryParameters { tableName = "playlist", columnNames = "id, title, date", conditions = $"degree = '{degree}' AND status = 'active'" };
        listing.title = text;
        listing.bgImageTitle = degree;
        // One flag drives both the two-content layout and the choice of second tables.
        listing.hasTwoContent = listing.useSecondTables = twoContent;
        listing.degreeParent = mainMenu.transform;
    }

    /// <summary>
    /// Shared skeleton of a BasePage template, built under the templates root: a title picture,
    /// title text, a content holder and a Geri return button.
    /// </summary>
    T Page<T>(string name) where T : BasePage, new()
    {
        var page = Make(name, prefabs).AddComponent<T>();
        page.titleImage = Add<Image>("Title", page.transform);
        page.titleText = Label(page.transform, "");
        page.contentTransform = Make("Content", page.transform).transform;
        page.returnButton = Btn("Return", page.transform, "Geri");
        return page;
    }

    GameObject LessPagePrefab()
    {
        var page = Page<LessPage>("LessPage");
        var t = page.transform;
        page.normalContentParent = Make("NormalContent", t);
        page.contentNormalTitleImage = Add<Image>("NormalTitle", page.normalContentParent.transform);
        // The normal lesson list is the page's own content holder, and the grid layout goes on
        // that same object.
        page.contentNormal = page.contentTransform;
        page.twoContentParent = Make("TwoContent", t);
        page.contentWithHelpTitleImage = Add<Image>("WithHelpTitle", page.twoContentParent.transform);
        page.contentWithHelp = Make("ContentWithHelp", page.twoContentParent.transform).transform;
        page.targetGameObject = page.contentTransform.gameObject;
        page.targetGridLayoutGroup = page.targetGameObject.AddComponent<GridLayoutGroup>();
        page.viewportToResize = (RectTransform)Make("LessonViewport", t).transform;
        page.referenceViewport = (RectTransform)Make("FullViewport", t).transform;
        page.referenceViewport.sizeDelta = new Vector2(1920, 800);
        page.objectToHide = Make("GameArea", t);
        page.contentGame = Make("Games", page.objectToHide.transform).transform;
        page.scrollbarToHide = Add<Scrollbar>("GameScrollbar", page.objectToHide.transform);
        page.websiteButton = Btn("Website", t, "Web Sitesi");
        page.websiteURL = "https://www.content-host.example/playlist.php?id=";
        return page.gameObject;
    }

    T ListButton<T>(string name, Transform parent) where T : BaseButton, new()
    {
        // Btn adds the caption label before any other child, so GetChild(0) below finds it; the
        // tick starts hidden.
        var item = Btn(name, parent, "").gameObject.AddComponent<T>();
        item.button = item.GetComponent<Button>();
        item.backgroundImage = item.GetComponent<Image>();
        item.titleTextArea = item.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        item.tick = Add<Image>("Tick", item.transform, false).gameObject;
        return item;
    }

    GameObject LessonPagePrefab<T>(string name, bool textShown) where T : AbstractBaseLessonPage, new()
    {
        var page = Make(name, prefabs).AddComponent<T>();
        var t = page.transform;
        t.localPosition.x = Mid;
        page.phpScriptURL = site + "components/completeCourse.php";
        page.lessonImage = Add<Image>("Picture", t);
        page.imageText = Label(t, "");
        page.imageText.gameObject.SetActive(textShown);
        page.indexText = Label(t, "");
        page.indexText.name = "Index";
        page.prevButton = Btn("Previous", t, "Geri");
        page.prevButton.gameObject.SetActive(false);
        page.nextButton = Btn("Next", t, "İleri");
        page.finishButton = Btn("Finish", t, "Bitir");
        page.finishButton.gameObject.SetActive(false);
        page.soundButton = Btn("Sound", t, "Ses");
        page.endButton = Btn("End", t, "Kapat");
        return page.gameObject;
    }

    /// <summary>
    /// Builds a game template with a DragGamePage and three DragAnswers in a horizontal row; when
    /// tapped is set, each answer also gets a Button, which AnswerBase hooks up in Awake.
    /// </summary>
    GameObject GamePagePrefab(string name, bool tapped)
    {
        var page = Make(name, prefabs).AddComponent<DragGamePage>();
        var t = page.transform;
        t.localPosition.x = Mid;
        page.gameObject.AddComponent<CanvasGroup>();
        page.gamePageImage = Add<Image>("QuestionPicture", t);
        // One reaction sprite per ReactionType value, named after it; the reaction image starts on
        // the first.
        page.reactionSpriteList = Enum.GetValues<ReactionType>().Select(r => new ReactionImageData { reactionType = r, sprite = Blank(r.ToString()) }).ToList();
        page.reactionImage = Add<Image>("Reaction", t);
        page.reactionImage.sprite = page.reactionSpriteList[0].sprite;
        page.returnButton = Btn("Return", t, "Geri");
        page.entryPoint = Make("AnswerEntry", t).transform;
        page.entryPoint.localPosition.x = 1500;
        page.endPoint = Make("AnswerEnd", t).transform;
        page.answerParent = Make("Answers", t).transform;
        page.answerParent.gameObject.AddComponent<HorizontalLayoutGroup>();
        page.answerButtonList = new List<AnswerBase>();
        for (int i = 1; i <= 3; i++)
        {
            var answer = Make("Answer" + i, page.answerParent).AddComponent<DragAnswer>();
            answer.answerText = Label(answer.transform, "");
            answer.answerButton = tapped ? answer.gameObject.AddComponent<Button>() : null;
            page.answerButtonList.Add(answer);
        }
        page.audioSource = page.gameObject.AddComponent<AudioSource>();
        page.correctAnswerClip = new AudioClip { name = "correct" };
        page.wrongAnswerClip = new AudioClip { name = "wrong" };
        return page.gameObject;
    }

    // A button with the `button` component that slides one screen out and another in.
    Button Transition(GameObject current, string text, GameObject another, Func<button, Action> method)
    {
        var transition = Add<button>(text, current.transform);
        transition.CurrentScreen = current;
        transition.AnotherScreen = another;
        var b = transition.gameObject.AddComponent<Button>();
        // method(transition) runs once here and picks a method bound to this transition, so every
        // click reuses that bound method.
        b.onClick.AddListener(new UnityEngine.Events.UnityAction(method(transition)));
        Label(b.transform, text);
        return b;
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    static TextMeshProUGUI Label(Transform parent, string text)
    {
        var label = Add<TextMeshProUGUI>("Text", parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, string text, UnityEngine.Events.UnityAction onClick = null)
    {
        // A Button object with an Image and a caption child; onClick is wired only when a handler
        // is given.
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        Label(b.transform, text);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// GetField with these flags finds public or non-public instance fields, but not private ones
    /// declared in a base class; a name it cannot find gives null, and the SetValue call then
    /// throws.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}
