/*
 * Drives the scene through whole user journeys with the same text commands as the console start,
 * then checks screens, sounds, saved preferences and site records. Each test gets a freshly built
 * and settled scene from SceneTest against the shared sample site. SignIn skips the login, Walk
 * clicks through screens waiting out each slide, and Do sends commands without checking their
 * replies. Completions are written through the scene or directly with Complete, and read back
 * through DatabaseManager with Await, which settles before taking the result.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class JobTests : SceneTest
{
    [Fact]
    public void ActivationCodeLoginAsksForACodeShowsTheRefusalAndRemembersTheCode()
    {
        // With no code typed, the first login attempt must end on the missing-password message.
        Do("click Aktivasyon Kodu ile Giriş", "click Giriş");
        Assert.Equal("Şifre gereklidir!", scene.Find<TMP_Text>("Error").text);

        // With a code typed and the remember toggle on, the login reaches the site, whose login
        // always answers with the invalid-code error, so the welcome screen stays hidden.
        Do("type Code 1234", "toggle RememberMe", "click Giriş");
        Assert.Equal("Aktivasyon kodu geçersiz!", scene.Find<TMP_Text>("Error").text);
        Assert.False(scene.welcome.activeSelf);

        PlayerPrefs.path = PlayerPrefs.path;
        // A second scene built on the same preferences path must show the code and the toggle
        // saved by the first.
        var next = Scene.Build(site);
        next.Settle();
        next.Do("click Aktivasyon Kodu ile Giriş");
        Assert.Equal("1234", next.Find<TMP_InputField>("Code").text);
        Assert.True(next.Find<Toggle>("RememberMe").isOn);
    }

    [Fact]
    public void LoginSelectionOpensThePasswordPanel()
    {
        Do("click Şifre ile Giriş");
        Assert.True(scene.passwordLogin.activeSelf);
        Assert.False(scene.loginSelection.activeSelf);
    }

    [Fact]
    public void FirebaseSaysItIsReady()
    {
        var log = new StringWriter();
        var error = Console.Error;
        // Standard error is captured only while a new scene is built and settled, and is restored
        // in finally even if building throws.
        Console.SetError(log);
        try { Scene.Build(site).Settle(); }
        finally { Console.SetError(error); }
        Assert.Contains("Firebase is ready to use.", log.ToString());
    }

    [Fact]
    public void TheIntroLeavesAfterItsTime()
    {
        // A bare wait must be rejected with its usage line. After 3.1 s of frames the intro must
        // be destroyed, which Unity's overloaded == reports as equal to null.
        Assert.True(scene.intro.activeInHierarchy);
        Assert.Equal("wait <seconds>", scene.Do("wait"));
        Assert.Equal("waited 3.1 s", scene.Do("wait 3.1"));
        Assert.True(scene.intro == null);
    }

    [Fact]
    public void ScreenTransitionsSlideTheNewScreenInAndTheOldOneOut()
    {
        // Walk waits 1.1 s after each click, enough for a slide to finish. The slideshow and the
        // later screens get an extra 0.4 s before their positions and active states are checked.
        SignIn("7");
        Walk("Başla");
        Assert.Equal(Scene.Mid, scene.mainMenu.transform.localPosition.x);
        Assert.False(scene.welcome.activeSelf);

        Walk("Slayt");
        scene.Wait(0.4f);
        var slideshow = scene.Find<SlideshowUI>("Slideshow").gameObject;
        Assert.Equal(3f, slideshow.transform.localPosition.x);
        Assert.False(scene.mainMenu.activeSelf);

        Walk("Kapat");
        scene.Wait(0.4f);
        Assert.False(slideshow.activeSelf);
        Walk("MainMenu/Geri");
        scene.Wait(0.4f);
        Assert.True(scene.welcome.activeSelf);
        Assert.False(scene.mainMenu.activeSelf);
    }

    [Fact]
    public void ADegreeListsItsUnitsInDateOrderWithTicksAndGoesBack()
    {
        // Recording lesson 21 before signing in is what must tick the first unit and leave the
        // second without a tick.
        Complete("ticks", "21");
        SignIn("ticks");
        Walk("Başla", "Beginning");
        var page = scene.Find<UnitPage>("UnitPage");
        var units = page.contentTransform.gameObject.GetComponentsInChildren<UnitButton>();
        Assert.Equal(new[] { "U1 Colours", "U2 Greetings" }, units.Select(u => u.unitTextArea.text + " " + u.titleTextArea.text));
        Assert.Equal(new[] { true, false }, units.Select(u => u.tick.activeSelf));
        Assert.Equal(Scene.Mid, page.transform.position.x);
        Assert.Equal(Scene.Exit, scene.mainMenu.transform.position.x);

        // Going back must put the unit page at the entry point and bring the main menu back to the
        // middle.
        Walk("UnitPage/Geri");
        Assert.Equal(Scene.Entry, page.transform.position.x);
        Assert.Equal(Scene.Mid, scene.mainMenu.transform.position.x);
    }

    [Fact]
    public void AUnitListsItsLessonsAndGamesLinksItsSiteAndGoesBackReloadingItsTick()
    {
        SignIn("units");
        // The Family unit page must list Mother as a normal lesson, mark its with-help listing,
        // and fill its game listing with id 301, type drag and table gamequestions2.
        Walk("Başla", "Going Forward", "Family");
        var page = scene.Find<LessPage>("LessPage");
        Assert.Equal("Mother", page.contentNormal.gameObject.GetComponentInChildren<LessonButton>().titleTextArea.text);
        Assert.True(page.contentWithHelp.gameObject.GetComponentInChildren<LessonListing>().isWithHelp);
        Assert.False(page.normalContentParent.activeSelf);
        var game = page.contentGame.gameObject.GetComponentInChildren<GameListing>();
        Assert.Equal(("301", "drag", "gamequestions2"), (game.gameId, game.gameType, game.queryParameters.tableName));
        Assert.True(page.objectToHide.activeSelf);

        Do("click LessPage/Web Sitesi");
        Assert.Equal("https://www.content-host.example/playlist.php?id=3", Application.openedURL);

        // Food starts with no tick; lesson 41 is then completed directly on the site, and going
        // back must reload the ticks so Food's unit button shows one.
        Walk("LessPage/Geri", "Food");
        var food = scene.Find<LessPage>("LessPage");
        Assert.False(food.objectToHide.activeSelf);
        Assert.False(food.unitButton.tick.activeSelf);
        Complete("units", "41");
        Walk("LessPage/Geri");
        Assert.Equal(Scene.Entry, food.transform.position.x);
        Assert.True(food.unitButton.tick.activeSelf);
    }

    [Fact]
    public void ALessonShowsItsSlidesInOrderMovesWithButtonsAndDPadAndRecordsItsEnd()
    {
        SignIn("learner");
        Walk("Başla", "Beginning", "Greetings", "Hello");
        var lesson = scene.Find<LessonPage>("SubjectPage");
        string Slide() => $"{lesson.imageText.text} {lesson.indexText.text} {lesson.lessonImage.sprite.name} {VolumeOnOff.instance.audioSource.clip.name}";
        // Slides come in the order of the number after the underscore, 1, 2, 10, not in string
        // order, which would put 10 before 2.
        Assert.Equal("Hello! 1/3 k11_1.png k11_1.mp3", Slide());
        Assert.Equal(1f, LoadingManager.Instance.fillImage.fillAmount);
        Assert.False(LoadingManager.Instance.loadingPage.activeSelf);
        Assert.False(VideoController.Instance.videoPlayer.isPlaying);

        Do("click Next");
        Assert.Equal("Hi, how are you? 2/3 k11_2.png k11_2.mp3", Slide());
        Do("dpad right");
        Assert.Equal("Nice to meet you. 3/3 k11_10.png k11_10.mp3", Slide());
        Assert.True(lesson.finishButton.gameObject.activeSelf);
        scene.Wait(0.3f);
        Do("dpad left");
        Assert.Equal("Hi, how are you? 2/3 k11_2.png k11_2.mp3", Slide());

        // Finishing must destroy the lesson page, resume the video and store lesson 11 for
        // learner; the stored row is read back as a JSON list containing "11".
        Do("click Next", "click Finish");
        Assert.True(lesson == null);
        Assert.True(VideoController.Instance.videoPlayer.isPlaying);
        Assert.Contains("\"11\"", Await(DatabaseManager.Instance.GetDataFromSite("completed", "lesson_id", "user_id = 'learner'")));

        Walk("Hello");
        // Leaving through End instead of Finish must also close the page and resume the video.
        Do("click End");
        Assert.Null(scene.Find<LessonPage>("SubjectPage"));
        Assert.True(VideoController.Instance.videoPlayer.isPlaying);
    }

    [Fact]
    public void ALessonWithHelpShowsTheTextAfterTheSound()
    {
        SignIn("helped");
        Walk("Başla", "Going Forward", "Family", "ContentWithHelp/Mother");
        var lesson = scene.Find<LessonPageWithHelp>("SubjectPageWithHelp");
        Assert.False(lesson.imageText.gameObject.activeSelf);
        Assert.False(VolumeOnOff.instance.audioSource.isPlaying);

        // The text stays hidden and no sound plays until Sound is clicked; Next hides the text
        // again for the following slide.
        Do("click Sound");
        Assert.Equal("Mother", lesson.imageText.text);
        Assert.True(lesson.imageText.gameObject.activeSelf);
        Assert.Equal("k31_1.mp3", VolumeOnOff.instance.audioSource.clip.name);
        Do("click Next");
        Assert.False(lesson.imageText.gameObject.activeSelf);

        Do("dpad left");
        scene.Wait(0.3f);
        Do("dpad right");
        scene.Wait(0.5f);
        Assert.Equal("2/2", lesson.indexText.text);
        // Reaching the last slide, 2/2, by dpad alone must not record lesson 31 as completed.
        Assert.DoesNotContain("\"31\"", Await(DatabaseManager.Instance.GetDataFromSite("completed", "lesson_id", "user_id = 'helped'")));
    }

    [Fact]
    public void TheDragGameReactsToAnswersAndEndsWithCongratulations()
    {
        SignIn("player");
        Walk("Başla", "Beginning", "Greetings", "drag");
        var game = scene.Find<DragGamePage>("DragGamePage");
        Assert.Equal(3, game.answerButtonList.Select(a => a.answerString).Distinct().Count());

        // Dragging the first wrong answer onto the question picture must give the Sad reaction.
        Do($"drag {game.answerButtonList.First(a => !a.isCorrect).answerString} to QuestionPicture");
        Assert.Equal("Sad", game.reactionImage.sprite.name);
        for (int i = 0; i < 3; i++)
        {
            // The picture name follows from the correct answer: cat gives g101_1.png, dog
            // g101_2.png and anything else g101_3.png. After a correct drag, 2.6 s plus a Settle
            // bring up the next question.
            Assert.Equal($"g101_{game.activeQuestion.correctAnswer switch { "cat" => 1, "dog" => 2, _ => 3 }}.png", game.gamePageImage.sprite.name);
            Do($"drag {game.activeQuestion.correctAnswer} to QuestionPicture");
            Assert.Equal("Happy", game.reactionImage.sprite.name);
            scene.Wait(2.6f);
            scene.Settle();
        }
        // After the third question the congratulations appear, and within 5 s both they and the
        // game page must be destroyed.
        Assert.NotNull(scene.Find<CongratsScript>("Congrats"));
        scene.Wait(5f);
        Assert.True(game == null);
        Assert.Null(scene.Find<CongratsScript>("Congrats"));
    }

    [Fact]
    public void TheMultipleChoiceGameTakesTapsAndCloses()
    {
        SignIn("player");
        Walk("Başla", "Beginning", "Greetings", "multiple");
        // The multiple-choice page is looked up through the DragGamePage component, and only two
        // of its answer buttons are active.
        var game = scene.Find<DragGamePage>("MultipleChoiceGamePage");
        Assert.Equal(2, game.answerButtonList.Count(a => a.gameObject.activeSelf));
        Do($"click {game.answerButtonList.First(a => !a.isCorrect && a.gameObject.activeSelf).answerString}");
        Assert.Equal("Sad", game.reactionImage.sprite.name);
        Do($"click {game.activeQuestion.correctAnswer}");
        Assert.Equal("Happy", game.reactionImage.sprite.name);
        scene.Wait(2.6f);
        scene.Settle();
        // After the next question loads, exactly one active button must be marked correct, and it
        // must carry the new correct answer.
        Assert.Equal(new[] { game.activeQuestion.correctAnswer }, game.answerButtonList.Where(a => a.isCorrect && a.gameObject.activeSelf).Select(a => a.answerString));

        Do("click MultipleChoiceGamePage/Geri");
        Assert.True(game == null);
    }

    [Fact]
    public void TheSlideshowWrapsAround()
    {
        SignIn("7");
        Walk("Başla", "Slayt");
        var slide = scene.Find<RawImage>("Slide");
        Assert.Equal("slide1", slide.texture.name);
        // With three slides, Önceki from the first wraps round to slide3, and Sonraki from there
        // wraps back to slide1.
        Do("click Önceki");
        Assert.Equal("slide3", slide.texture.name);
        Do("click Sonraki");
        Assert.Equal("slide1", slide.texture.name);
    }

    [Fact]
    public void TheUrlButtonOpensItsAddress()
    {
        SignIn("7");
        Walk("Başla", "Bağlantılar");
        Do("click Web Sitesi");
        Assert.Equal("https://www.content-host.example/", Application.openedURL);
    }

    [Fact]
    public void ButtonDestroyHidesItsButton()
    {
        SignIn("7");
        Walk("Başla", "Bağlantılar");
        Do("click Reklamı Kapat");
        // Find skips inactive objects, so null here holds whether the button was hidden or
        // destroyed.
        Assert.Null(scene.Find<Button>("Reklam"));
    }

    [Fact]
    public void TheRemoteDebugPanelShowsKeysAndDevices()
    {
        SignIn("7");
        Walk("Başla", "Kumanda");
        // Two Select presses must be counted, and the up direction must be shown with two
        // decimals.
        Do("remote Select", "remote Select", "dpad up");
        Assert.Equal("Select: Pressed 2 times", scene.Find<Text>("SelectText").text);
        Assert.Equal("Dpad: (0.00, 1.00)", scene.Find<Text>("DpadText").text);
        Assert.Equal("Devices: ['AndroidGamepad':'TV Remote'], ", scene.Find<Text>("DeviceName").text);
    }
}
