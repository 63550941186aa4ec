using Debugging;
using NaviActions;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class CityScene
{
    /// <summary>
    /// The camera's controls: the orbit camera (on) and the three separate actions (off) on the main
    /// camera, their debug text, the minimap that the rig goes to, two pins that move the rig over a
    /// building, and the compass with its north button.
    /// </summary>
    static void CameraParts(GameObject _cam, GoToAction _goTo, Transform _city)
    {
        // Both pans keep within their limits; the orbit's mouse turn runs at the rate of its tilt.
        Add<CameraOrbit>(_cam, "mArePanBoundaries", true, "mMouseRotateSpeed", 200f);
        PanAction pan = _cam.AddComponent<PanAction>();
        pan.mAreBoundaries = true;
        foreach (Behaviour action in new Behaviour[] { pan, _cam.AddComponent<ZoomAction>(), _cam.AddComponent<RotateTiltAction>() })
            action.enabled = false;
        Text info = Label("CameraInfo", sCanvas, 0, -300, "", 900);
        Add<TestCameraScript>(info.gameObject, "Info", info);

        GameObject minimap = Ui("Minimap", sCanvas, 520, -220, 200, 200, typeof(Image), typeof(Button));
        RectTransform minimapRect = (RectTransform)minimap.transform;
        UnityEventTools.AddPersistentListener(minimap.GetComponent<Button>().onClick, () => _goTo.OnMinimapClick(minimapRect));
        Transform barrage = _city.Find("Barrage"), cityHall = _city.Find("CityHall");
        Button("LookAtBarrage", sCanvas, 520, -80, () => _goTo.LookAt(barrage), null, 200, 30);
        Button("JumpToCityHall", sCanvas, 520, -45, () => _goTo.JumpOver(cityHall), null, 200, 30);

        GameObject compassObj = Ui("Compass", sCanvas, 380, -200, 80, 80);
        Compass compass = Add<Compass>(compassObj, "mNavObject", _cam.transform,
            "mNorthIndicator", Image("NorthArrow", compassObj.transform, 0, 0, 40, 40).transform,
            "mNavIndicator", Image("NavMarker", minimap.transform, 0, 0, 10, 10).transform,
            "mMapIndicator", Image("MapMarker", sCanvas.Find("Panels/MapPanel/Map"), 0, 0, 12, 12).transform);
        Button("NorthBtn", compassObj.transform, 0, -60, compass.RotateToNorth, "N", 40, 30);
    }
}
