/*
 * Runs City scene scripts in a Session: drags, scrolls, touches, taps and presses. Each test
 * checks the Main Camera and CameraRig transforms, the field of view, the CameraInfo text and the
 * compass markers in the printed output. One script per test prints several inspects in order, so
 * each array index in an assertion counts the inspects of that object before it.
 */
using System.Linq;
using Xunit;

/// <summary>The orbit camera, the camera actions, go-to and the compass.</summary>
public class CameraTests
{
    /// <summary>
    /// Two fingers 400 pixels apart about (640, 360) end still 400 apart with the same midpoint.
    /// Their line turns by about 10 degrees, so this is a twist with no pinch and no move.
    /// </summary>
    const string Twist = "touch 640 160 640 560 to 674.73 163.04 605.27 556.96; ";
    /// <summary>
    /// Switches the orbit component off and the pan, zoom and rotate-tilt actions on. The
    /// CameraInfo lines in the next test read False before it and True after it.
    /// </summary>
    const string NaviOn = "enable Main Camera CameraOrbit off; enable Main Camera PanAction on; enable Main Camera ZoomAction on; enable Main Camera RotateTiltAction on; ";

    /// <summary>The output after each 'inspect X', X being the end of the printed path.</summary>
    static string[] After(string _output, string _path) { return _output.Split("/" + _path + " ").Skip(1).ToArray(); }

    [Fact]
    public void OrbitPansByTheGrabbedGroundStepsHeightTiltsTurnsAndTakesTwoFingers()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; drag left 640 360 440 360; inspect Main Camera; " + string.Concat(Enumerable.Repeat("scroll 0.1; ", 61))
                + "scroll -0.1; drag right 640 360 640 260; drag right 640 360 1140 360; inspect Main Camera; touch 440 360 840 360 to 540 360 740 360; "
                + Twist + "touch 540 300 740 300 to 540 400 740 400; inspect Main Camera", "City");
            string[] cam = After(o, "Main Camera");
            // From the default pose (82, 200, -82), the 200-pixel left drag moved x and z by the
            // same 52.38 and kept the height at 200.
            Assert.Contains("position (134.38, 200.00, -29.62)", cam[0]);
            Assert.Contains("position (134.38, 141.00, -29.62), localPosition (134.38, 141.00, -29.62), eulerAngles (30.00, 115.00, 0.00)", cam[1]);
            // Between cam[1] and cam[2], the three two-finger gestures raise the height by 1 and
            // the tilt from 30 to 42, and move the turn from 115 to 177.83. x and z stay where
            // they were.
            Assert.Contains("position (134.38, 142.00, -29.62), localPosition (134.38, 142.00, -29.62), eulerAngles (42.00, 177.83, 0.00)", cam[2]);
        }
    }

    [Fact]
    public void NaviActionsPanZoomTheFieldOfViewTiltAndTurnAndTheDebugTextShowsThem()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; show CameraInfo; " + NaviOn + "show CameraInfo; drag left 640 360 440 360; scroll 0.1; drag right 640 360 640 460; drag right 640 360 540 360; inspect Main Camera; "
                + "touch 540 360 740 360 to 440 360 840 360; touch 640 160 640 560 to 708.4 172.1 571.6 547.9; touch 540 300 740 300 to 540 290 740 290 1; touch 540 300 740 300 to 440 300 840 300 1; inspect Main Camera", "City");
            Assert.Contains("CameraInfo  \"is pan on: False, is zoom on: False, is rotate on: False, popUp: False, touchNo: 0\"", o);
            Assert.Contains("CameraInfo  \"is pan on: True, is zoom on: True, is rotate on: True, popUp: False, touchNo: 0\"", o);
            string[] cam = After(o, "Main Camera");
            Assert.Contains("position (134.38, 200.00, -29.62), localPosition (134.38, 200.00, -29.62), eulerAngles (90.00, 355.00, 0.00)", cam[0]);
            // The popup test keeps the field of view at 60, so the single 0.1 scroll took 5 off
            // it.
            Assert.Contains("fieldOfView 55", cam[0]);
            // One frame of a vertical two-finger move tilts once: no step is left over for the lift
            // or for the next gesture's first frame.
            Assert.Contains("eulerAngles (78.00, 120.68, 0.00)", cam[1]);
            Assert.Contains("fieldOfView 20", cam[1]);
        }
    }

    [Fact]
    public void GoToFollowsTheMinimapClampedThePinsAndTheNewsLocationWithItsTransition()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; tap 1210 140; inspect CameraRig; tap 1065 235; inspect CameraRig; press LookAtBarrage; inspect CameraRig; press JumpToCityHall; inspect CameraRig; "
                + "press BalancePanelBtn; slide BalancePanel/Health/Slider 0; press BalancePanel/Close; wait 10; press Location; frames 12; inspect CameraRig; frames 20; inspect CameraRig", "City");
            // Each inspect of the rig prints "CameraRig  tag" first, so rig[i] is the output of
            // the i-th inspect.
            string[] rig = o.Split("CameraRig  tag").Skip(1).ToArray();
            Assert.Contains("position (220.00, 0.00, 220.00)", rig[0]);
            Assert.Contains("position (-800.00, 0.00, 0.00)", rig[1]);
            Assert.Contains("position (530.00, 0.00, -530.00)", rig[2]);
            Assert.Contains("position (10.00, 0.00, 0.00)", rig[3]);
            // Twelve frames after Location, the rig is still moving with GoToAction enabled.
            // Twenty frames later it rests at (-70, 0, -20) and GoToAction is disabled.
            Assert.Contains("position (-11.63, 0.00, -5.41)", rig[4]);
            Assert.Contains("GoToAction\n", rig[4]);
            Assert.Contains("position (-70.00, 0.00, -20.00)", rig[5]);
            Assert.Contains("GoToAction (disabled)", rig[5]);
        }
    }

    [Fact]
    public void CompassFollowsATurnAndAMoveAndTheNorthButtonTurnsBack()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; " + Twist + "tap 1210 140; frames 1; inspect NorthArrow; inspect NavMarker; inspect MapMarker; press NorthBtn; frames 1; inspect Main Camera; inspect NorthArrow; inspect NavMarker", "City");
            Assert.Contains("localEulerAngles (0.00, 0.00, 62.83)", After(o, "NorthArrow")[0]);
            // The marker's 297.17 and the arrow's 62.83 add up to 360. The MapMarker has the same
            // angle, and its anchoredPosition is 2.27 times the NavMarker's (49.94 / 22, 18.16 /
            // 8).
            Assert.Contains("localEulerAngles (0.00, 0.00, 297.17), anchoredPosition (22.00, -8.00)", After(o, "NavMarker")[0]);
            Assert.Contains("localEulerAngles (0.00, 0.00, 297.17), anchoredPosition (49.94, -18.16)", After(o, "MapMarker")[0]);
            // NorthBtn brings the turn back to 315, the yaw of the untouched camera in the next
            // test.
            Assert.Contains("eulerAngles (60.00, 315.00, 0.00)", After(o, "Main Camera")[0]);
            Assert.Contains("localEulerAngles (0.00, 0.00, 0.00), anchoredPosition (0.00, 0.00)", After(o, "NorthArrow")[1]);
            Assert.Contains("localEulerAngles (0.00, 0.00, 0.00), anchoredPosition (22.00, -8.00)", After(o, "NavMarker")[1]);
        }
    }

    [Fact]
    public void NothingMovesFromAPressOverUiOrUnderAPopupAndPanStopsAtTheLimits()
    {
        using (Session s = new Session())
        {
            // This is the pose after the first two frames. Every inspect but the last must still
            // show it: input that starts at y 690 or happens while the settings panel is open
            // moves nothing.
            string still = "position (82.00, 200.00, -82.00), localPosition (82.00, 200.00, -82.00), eulerAngles (60.00, 315.00, 0.00)";
            string o = s.Play("frames 2; drag left 640 690 640 400; drag right 640 690 640 400; touch 540 690 740 640 to 540 590 740 540; inspect Main Camera; "
                + "press SettingsPanelBtn; drag left 1000 400 1200 400; drag right 1000 400 1000 300; scroll 0.1; touch 1000 160 1000 560 to 1034.73 163.04 965.27 556.96; inspect Main Camera; "
                + NaviOn + "drag left 1000 400 1200 400; drag right 1000 400 1000 300; scroll 0.1; inspect Main Camera; press Close; drag left 640 690 640 400; inspect Main Camera; "
                + "enable Main Camera CameraOrbit on; enable Main Camera PanAction off; tap 1065 235; drag left 240 360 1040 360; inspect Main Camera", "City");
            string[] cam = After(o, "Main Camera");
            Assert.Contains(still, cam[0]);
            Assert.Contains(still, cam[1]);
            Assert.Contains(still, cam[2]);
            Assert.Contains("fieldOfView 60", cam[2]);
            Assert.Contains(still, cam[3]);
            // The minimap tap sets x to -800, and the 800-pixel drag with the orbit camera back on
            // leaves it there.
            Assert.Contains("position (-800.00, 200.00, -291.51)", cam[4]);
        }
    }
}
