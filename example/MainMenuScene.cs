using UnityEditor.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using static Build;

/// <summary>
/// The MainMenu scene: the loading screen, the intro, the profile (name, language, flag) and the
/// buttons that start the city.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        GameObject events = new GameObject("EventSystem", typeof(EventSystem), typeof(InputNavigator));
        Transform canvas = Canvas("Canvas");

        // The menu's state machine: Loading shows the loading window, SwitchToMenu the menu.
        PlayMakerFSM fsm = new GameObject("MenuFSM").AddComponent<PlayMakerFSM>();

        GameObject loadingWindow = Ui("Loading", canvas, 0, 0, 1280, 720);
        Slider bar = Slider("ProgressBar", loadingWindow.transform, 0, -200, 0, 1, 800);
        GameObject[] figures = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            figures[i] = Image("Figure" + (i + 1), loadingWindow.transform, -200 + 200 * i, 0).gameObject;
            figures[i].SetActive(false);
        }
        Add<Loading>(loadingWindow, "progressBar", bar, "pers1", figures[0], "pers2", figures[1], "pers3", figures[2], "fsm", fsm);

        GameObject menu = Ui("Menu", canvas, 0, 0, 1280, 720);
        menu.SetActive(false);
        fsm.Fsm.AddState("Loading", loadingWindow);
        fsm.Fsm.AddState("SwitchToMenu", menu);
        fsm.Fsm.StartState = "Loading";

        // The menu's music, kept across scene loads: one per id survives each return to the menu.
        AudioSource music = Add<DontDestroyGO>(new GameObject("MenuMusic", typeof(AudioSource)), "id", "MenuMusic").GetComponent<AudioSource>();
        music.clip = AudioClip.Create("MenuMusic", 60 * 44100, 1, 44100, false);
        music.loop = true;
        music.Play();

        // The intro: a few seconds of a blank clip, the preview image over it, the close button.
        GameObject intro = Ui("Intro", menu.transform, 0, 0, 1280, 720);
        GameObject profile = Ui("Profile", menu.transform, 0, 0, 1280, 720);
        profile.SetActive(false);
        VideoPlayer player = intro.AddComponent<VideoPlayer>();
        Image preview = Image("Preview", intro.transform, 0, 0, 1280, 720);
        VideoStartControl control = Add<VideoStartControl>(intro, "videoPlayerRef", player, "videoClipRef", new VideoClip("Intro", 3),
            "canvas", intro, "nextStep", profile, "preview", preview);
        Button("Close", intro.transform, 560, 300, control.OnCloseButton, "X", 60, 60);

        // The profile: the name (accepted from 3 characters), a second field below it, the language.
        UsernamePanel username = profile.AddComponent<UsernamePanel>();
        username.namePlayer = Input("NameInput", profile.transform, 0, -200);
        Term("NameLabel", profile.transform, -250, -200, "menu_name");
        Input("CityInput", profile.transform, 0, -280);
        Term("CityLabel", profile.transform, -250, -280, "menu_city");
        username.btnAccept = Button("Accept", profile.transform, 250, -200, username.SendName, "OK").gameObject;
        username.btnAccept.SetActive(false);
        UnityEventTools.AddVoidPersistentListener(username.namePlayer.onValueChanged, username.OnInputChange);
        Player.Game.Set(events.GetComponent<EventSystem>(), "firstSelectedGameObject", username.namePlayer.gameObject);

        GameObject languages = Ui("Languages", profile.transform, 0, 250, 400, 60);
        LanguagePanel languagePanel = languages.AddComponent<LanguagePanel>();
        Button("en", languages.transform, -60, 0, () => languagePanel.ApplyLanguage("en"), "English");
        Button("ro", languages.transform, 60, 0, () => languagePanel.ApplyLanguage("ro"), "Română");
        GameObject flagButton = Ui("LanguageBtn", profile.transform, 500, 250, 80, 60);
        Image("Flag", flagButton.transform, 0, 0, 80, 60);
        flagButton.AddComponent<LanguageBtn>();

        // Reset hides the loading, the intro and the profile, then shows the profile (the third).
        resetCanvas reset = Add<resetCanvas>(menu, "Canvases", new System.Collections.Generic.List<GameObject> { loadingWindow, intro, profile });
        Button("Reset", menu.transform, -560, 300, reset.reset, null, 100);

        // The buttons that start the city: a new game clears the save first, continue keeps it.
        Localized(Button("NewGame", profile.transform, -150, 100, () => { LoadManager.ClearSavedData(); SceneManager.LoadScene("City"); }, null, 200), "menu_new_game");
        Localized(Button("Continue", profile.transform, 150, 100, () => SceneManager.LoadScene("City"), null, 200), "menu_continue");
    }
}
