/*
 * Drives the City scene's settings panel, sounds, popups and tutorial, and the return to the main
 * menu, through Session, checking the audio sources, toggles and sliders that the inspect and show
 * commands print. Escape closes an open popup or panel and leaves the UI in its Main state. The
 * last tests also start MainMenu runs to check the intro after a reset, and that one menu music
 * object remains after each return to the menu.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Settings and sound, popups and windows.</summary>
public class SettingsTests
{
    [Fact]
    public void SettingsDriveTheVolumesAClickSoundsAndThePlaneLoopsOnlyOnScreen()
    {
        using (Session s = new Session())
        {
            // The Airport is inspected at frame 2, again after the year turns and again 4 seconds
            // later; turning music off leaves its source playing at volume 0, and the sound slider
            // at 0.4 sets the alert and later sounds to that volume.
            string o = s.Play("frames 2; inspect Airport; press SettingsPanelBtn; inspect ButtonClick; toggle MusicToggle off; show SettingsPanel; inspect BackgroundMusic; "
                + "slide SoundSlider 0.4; inspect AlertSound; key Escape; show UI; show Canvas/SettingsPanel; "
                + "press NextYearBtn; press Continue; frames 2; inspect Clouds; inspect Airport; wait 4; inspect Airport; "
                + "press SettingsPanelBtn; press Resume; show Canvas/SettingsPanel; press SettingsPanelBtn; press MainMenu; frames 1; show MenuFSM", "City");
            Assert.Contains("AudioSource: playing, volume 1, loop, clip Airplane", o);
            Assert.Contains("AudioSource: playing, volume 1, clip Click", o);
            Assert.Contains("MusicSlider  slider 0 (0..1)", o);
            Assert.Contains("MusicOff  \"Off\"", o);
            Assert.Contains("AudioSource: playing, volume 0, loop, clip Music", o);
            Assert.Contains("AudioSource: stopped, volume 0.4, clip Alert", o);
            Assert.Contains("UI  state Main", o);
            // The settings panel is reported inactive twice: after Escape and after Resume.
            Assert.Equal(2, Regex.Matches(o, "Canvas/SettingsPanel is not active").Count);
            Assert.Contains("AudioSource: playing, volume 0.4, loop, clip Thunder", o);
            Assert.Contains("AudioSource: playing, volume 0.4, clip Airplane", o);
            Assert.Contains("AudioSource: stopped, volume 0.4, clip Airplane", o);
            // The MainMenu button loads the menu scene, whose state machine starts in Loading.
            Assert.Contains("MenuFSM  state Loading", o);
        }
    }

    [Fact]
    public void SliderAndToggleDriveEachOtherAndTheVolumeFollowsTheSlider()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; press SettingsPanelBtn; toggle SoundToggle off; show SettingsPanel; inspect AlertSound; "
                + "slide SoundSlider 0.5; show SettingsPanel; inspect AlertSound; slide SoundSlider 0.3; show SoundSlider; inspect AlertSound", "City");
            // shows[1] is the panel after the toggle went off; shows[2] runs to the end, so it
            // holds both slider moves and their inspects.
            string[] shows = o.Split("SettingsPanel\n");
            Assert.Contains("SoundToggle  toggle off", shows[1]);
            Assert.Contains("SoundSlider  slider 0 (0..1)", shows[1]);
            Assert.Contains("SoundOff  \"Off\"", shows[1]);
            Assert.Contains("AudioSource: stopped, volume 0, clip Alert", shows[1]);
            // Sliding up from 0 turns the toggle on, and the slider and the volume keep the value slid to.
            Assert.Contains("SoundToggle  toggle on", shows[2]);
            Assert.Contains("SoundOn  \"On\"", shows[2]);
            Assert.Contains("SoundSlider  slider 0.5 (0..1)", shows[2]);
            Assert.Contains("AudioSource: stopped, volume 0.5, clip Alert", shows[2]);
            Assert.Contains("SoundSlider  slider 0.3 (0..1)", shows[2]);
            Assert.Contains("AudioSource: stopped, volume 0.3, clip Alert", shows[2]);
        }
    }

    [Fact]
    public void PopupsHoldTheFlagAndCloseOnEscapeElseEscapeGoesBack()
    {
        using (Session s = new Session())
        {
            // Pieces split on the Panels header: panels[0] has the Factory popup, panels[1]
            // follows Escape closing it, panels[2] follows Escape closing the statistics panel,
            // and panels[3] and panels[4] cover the tutorial's Try it and Explain steps.
            string o = s.Play("frames 2; tapon Factory; show AssetInfo/Name; key Escape; show Panels; press StatisticsPanelBtn; key Escape; show UI; show Panels; "
                + "press TutorialBtn; tapon Factory; show Panels; press TryIt; tapon Factory; show AssetInfo/Name; press OK; "
                + "press Explain; tapon Hospital; show Panels; key Escape; show Canvas/Tutorial; tapon Hospital; show AssetInfo/Name; "
                + "wait 11; inspect Plane; inspect Water", "City");
            string[] panels = o.Split("Panels\n");
            Assert.Contains("Name  \"Factory\"", panels[0]);
            Assert.DoesNotContain("AssetInfo", panels[1]);
            Assert.Contains("UI  state Main", panels[1]);
            Assert.DoesNotContain("StatisticsPanel", panels[2]);
            // The tutorial's image blocks the tap; Try it lets it through; Explain blocks it again.
            Assert.DoesNotContain("AssetInfo", panels[3].Substring(0, panels[3].IndexOf("Name  \"Factory\"")));
            Assert.DoesNotContain("AssetInfo", panels[4].Substring(0, panels[4].IndexOf("!")));
            Assert.Contains("Canvas/Tutorial is not active", panels[4]);
            Assert.Contains("Name  \"Hospital\"", panels[4]);
            Assert.Contains("Animation: Fly Loop playing", o);
            // Only the Water object's own inspect is searched, from its path onward.
            Assert.DoesNotContain("RemoveWater", o.Substring(o.IndexOf("City/Water")));

            // A new MainMenu run after a 3-second wait still shows the intro; Reset then brings up
            // the profile in its place.
            string menu = s.Play("wait 3; show Menu; press Reset; show Menu");
            string[] shows = menu.Split("Menu\n");
            Assert.Contains("Intro", shows[1]);
            Assert.DoesNotContain("Intro", shows[2]);
            Assert.Contains("Profile", shows[2]);
        }
    }

    [Fact]
    public void OneMenuMusicSurvivesEachReturnToTheMenu()
    {
        using (Session s = new Session())
        {
            string o = s.Play("wait 3; press Reset; press NewGame; frames 2; press SettingsPanelBtn; press MainMenu; frames 2; show; wait 3; press Reset; "
                + "press Continue; frames 2; press SettingsPanelBtn; press MainMenu; frames 2; show; inspect MenuMusic");
            // Each bare show prints the scene's root objects, so exactly two root lines reading
            // MenuMusic across both shows means no extra copy was made on either return.
            Assert.Equal(2, Regex.Matches(o, "^MenuMusic$", RegexOptions.Multiline).Count);
            Assert.Contains("AudioSource: playing, volume 1, loop, clip MenuMusic", o);
        }
    }
}
