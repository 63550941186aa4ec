using GameGUI;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The City scene's sound and popup parts: the click sound, the airport's plane (its sound loops
/// while it is on screen, its flight animation loops), the water, the popups' close buttons, and
/// the tutorial.
/// </summary>
public static partial class CityScene
{
    static void Extras(SettingsPanel _settings, Transform _city)
    {
        _settings.btnClick.gameObject.AddComponent<ClickButtonSound>();

        // The airport's plane: the airport's sound, an effect the sound slider drives.
        GameObject airport = _city.Find("Airport").gameObject;
        AudioSource planeSound = Audio(airport, "Airplane", 4);
        airport.AddComponent<ControlableAudioSource>();
        _settings.airplanes = new[] { _settings.airplanes[0], planeSound };
        GameObject plane = Obj("Plane", airport.transform, new Vector3(0, 30, 0), typeof(MeshRenderer), typeof(Animation), typeof(CheckVisibility));
        plane.GetComponent<Animation>().AddClip(new AnimationClip { name = "Fly", length = 10 }, "Fly");
        Add<PlayAnimWithin>(plane, "AnimatedGameObject", plane, "AnimName", "Fly");

        Obj("Water", _city, new Vector3(530, 0, -580), typeof(MeshRenderer), typeof(RemoveWater));

        // The popups: each raises the popup flag while open, and Escape clicks its close button.
        Popup(sCanvas.Find("Panels/AssetInfo"), "Cancel");
        Popup(sCanvas.Find("AlertWindow"), "Skip");
        Popup(sCanvas.Find("SpecialWindow"), "Skip");
        Popup(sCanvas.Find("NoFundsWindow"), "OK");
        Popup(sCanvas.Find("CongratsWindow"), "Continue");
        Popup(sCanvas.Find("FailureWindow"), "Restart");
        Popup(sCanvas.Find("GameWonWindow"), "Restart");

        // The tutorial: its image blocks the screen; Try it lets taps through to the city (the
        // popup flag down), Explain blocks them again.
        GameObject tutorial = Ui("Tutorial", sCanvas, 0, 0, 1280, 720);
        Image image = Image("TutorialImage", tutorial.transform, 0, 0, 1280, 720, true);
        DezRayTut ray = Add<DezRayTut>(image.gameObject, "a1", image);
        PlayMakerCam cam = tutorial.AddComponent<PlayMakerCam>();
        Label("Text", tutorial.transform, 0, 200, "Tap a building to see what it gives and what it costs", 600);
        Button tryIt = Button("TryIt", tutorial.transform, -200, -270, ray.ChangeRayF);
        UnityEventTools.AddPersistentListener(tryIt.onClick, cam.DisablePopup);
        Button explain = Button("Explain", tutorial.transform, 0, -270, ray.ChangeRayT);
        UnityEventTools.AddPersistentListener(explain.onClick, cam.ActivatePopup);
        Button("Done", tutorial.transform, 200, -270, () => tutorial.SetActive(false));
        Popup(tutorial.transform, "Done");
        tutorial.SetActive(false);
        Button("TutorialBtn", sCanvas, 600, 270, () => tutorial.SetActive(true), "?", 50, 40);
    }

    static void Popup(Transform _window, string _close)
    {
        _window.gameObject.AddComponent<PopupBehaviour>().closeButton = _window.Find(_close).GetComponent<Button>();
    }
}
