/*
 * Plays the City scene from scripts of taps, presses, sliders, waits and keys, then checks the
 * printed hierarchy, texts and materials and the saved preferences. The tests cover a new game's
 * starting state and what a second Play in the same Session gets back. They also cover building
 * info and upgrades, alerts paid from the reserve, the yearly special buildings up to the won
 * game, and the avatar colours. Some tests split the output on a printed name, so their indices
 * count the earlier printings of that name.
 */
using System;
using Xunit;

/// <summary>The City scene: new game, resume, inspect, upgrade, alerts, special buildings and the avatar.</summary>
public class CityTests
{
    const string Play = "City";

    [Fact]
    public void NewGameSetsLevelsIndicatorsStatisticsNewsAndAvatar()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; show TopBar; show City/HouseBlock; show City/Hospital; press StatisticsPanelBtn; show StatisticsPanel; show NewsReel; inspect Avatar", Play);
            Assert.DoesNotContain("Level not found", o);
            Assert.Contains("Population  \"146,400\"", o);
            foreach (string percent in new[] { "39%", "94%", "96%", "5%" }) Assert.Contains("ProcentTxt  \"" + percent + "\"", o);
            // show prints each child indented by two spaces under its parent, with a single level
            // child per building. A new game has the HouseBlock at Level2 and the Hospital at
            // Level0.
            Assert.Contains("HouseBlock\n  Level2\n", o);
            Assert.Contains("Hospital\n  Level0\n", o);
            Assert.Contains("TaxPercent  \"5.00 %\"", o);
            Assert.Contains("Story0  \"The mayor opens the new city year\"", o);
            Assert.Contains("hairMat = Hair {_Color RGBA(0.100, 0.070, 0.050", o);
            Assert.Contains("shirtMat = Shirt {_Color RGBA(0.100, 0.600, 0.200", o);
            Assert.Contains("pantsMat = Pants {_Color RGBA(0.900, 0.900, 0.800", o);
        }
    }

    [Fact]
    public void ResumeGetsBackLevelsTaxDomainsReserveYearAndPoints()
    {
        using (Session s = new Session())
        {
            // The first Play upgrades the Tree, sets health to 0.05 and tax to 0.07, and ends the
            // year. The second Play below runs in the same Session, so its assertions read what
            // the first one kept.
            s.Play("frames 2; tapon City/Tree; press AssetInfo/Pay; key Escape; frames 2; press BalancePanelBtn; slide BalancePanel/Business/Slider 0.6; "
                + "slide BalancePanel/Health/Slider 0.05; press BalancePanel/Close; press StatisticsPanelBtn; slide TaxSlider 0.07; press StatisticsPanel/Close; press NextYearBtn; wait 1", Play);
            string o = s.Play("frames 2; show City/Tree; show TopBar/Year; press StatisticsPanelBtn; show StatisticsPanel; press StatisticsPanel/Close; "
                + "press BalancePanelBtn; show BalancePanel/Health; press BalancePanel/Close; press TasksPanelBtn; show TasksPanel/Points", Play);
            Assert.Contains("Tree\n  Level1\n", o);
            // The expected year is the current calendar year plus one, so this assertion depends
            // on the clock when the test runs.
            Assert.Contains("Year  \"" + (DateTime.Now.Year + 1) + "\"", o);
            Assert.Contains("TaxPercent  \"7.00 %\"", o);
            // Slider values print in two forms: tax 0.07 as "7.00 %" and health 0.05 as "5 %".
            Assert.Contains("TxtProcent  \"5 %\"", o);
            Assert.Contains("Reserve\n    Name  \"Reserve\"\n    labelStat1  \"12.95 M\"", o);
            Assert.NotEqual("0", s.Pref("TasksPoints"));
            Assert.Contains("Points  \"" + s.Pref("TasksPoints") + "\"", o);
        }
    }

    [Fact]
    public void TapOnABuildingPlaysTheNotificationAndShowsItsInfo()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; press SettingsPanelBtn; slide SoundSlider 0.4; press SettingsPanel/Close; tapon City/Tree; inspect AssetActions; show AssetInfo; "
                + "press Cancel; tapon City/HouseBlock; show AssetInfo", Play);
            // The Tree's window is info[2] and the HouseBlock's is info[3]. The HouseBlock is at
            // Level2 from the new game, so it gets an OK button and no Pay or Cancel.
            string[] info = o.Split("AssetInfo\n");
            // The sound slider's 0.4 is the volume the notification plays at.
            Assert.Contains("AudioSource: playing, volume 0.4, clip Notification", o);
            Assert.Contains("Name  \"Trees\"", info[2]);
            Assert.Contains("Arrow  sprite RedArrow", info[2]);
            Assert.Contains("Pay  (button)\n    Text  \"€ 150,000\"", info[2]);
            Assert.Contains("OK  (button)", info[3]);
            Assert.Contains("Text  \"Top level reached\"", info[3]);
            Assert.DoesNotContain("Pay", info[3]);
            Assert.DoesNotContain("Cancel", info[3]);
        }
    }

    [Fact]
    public void ATapIsRefusedWhenDraggedHeldOverUiOrWhileAPopupIsOpen()
    {
        using (Session s = new Session())
        {
            // The Tree is at (588, 465) on screen; HouseMedium6 at (664, 93), outside the info window.
            // The orbit camera is off, so the drags do not pan.
            string o = s.Play("frames 2; enable Main Camera CameraOrbit off; drag left 588 465 615 465 4; drag left 588 465 588 465 16; press StatisticsPanelBtn; tapon City/Tree; "
                + "press StatisticsPanel/Close; show Panels; drag left 588 465 600 465 4; tapon City/HouseMedium6; show Panels/AssetInfo/Name", Play);
            // Panels followed straight by the Name line means no window opened from the 27-pixel
            // drag, the 16-frame hold or the tap under the statistics panel. The 12-pixel drag
            // then opened the Tree's window, and the tap on HouseMedium6 did not replace it, so
            // Name still reads Trees.
            Assert.Contains("Panels\nName  \"Trees\"\n", o);
        }
    }

    [Fact]
    public void UpgradeChargesTheDomainPlaysTheBuildAndSwapsTheLevelOrShowsNoFunds()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; tapon City/Tree; press AssetInfo/Pay; frames 5; inspect City/Tree/BuildAnimation(Clone); inspect City/Tree/BuildMovie(Clone); "
                + "wait 13.5; show City/Tree; wait 1; show City/Tree; wait 3; show City/Tree; show TopBar/Pollution; show CurrentEmployment; press StatisticsPanelBtn; show StatisticsPanel/Tourism; "
                + "press StatisticsPanel/Close; tapon City/Hospital; press AssetInfo/Pay; show NoFundsWindow; show City/Hospital", Play);
            Assert.Contains("Animation: Build Once playing", o);
            Assert.Contains("VideoPlayer: playing", o);
            // Five frames in, the build clones are already there under Level0. 13.5 seconds later
            // it is still Level0, one second on it is Level1 with the clones, and three seconds
            // more clear them.
            Assert.Contains("Tree\n  Level0\n  BuildAnimation(Clone)\n  BuildMovie(Clone)\nTree\n  Level1\n  BuildAnimation(Clone)\n  BuildMovie(Clone)\nTree\n  Level1\nPollution", o);
            Assert.Contains("ProcentTxt  \"94%\"", o);
            Assert.Contains("labelStat2  \"0.34 M\"", o);
            Assert.Contains("CurrentEmployment  \"96,271\"", o); // the Tree employs its 133 people of level 1, not 66
            Assert.Contains("Message  \"Not enough funds\"", o);
            Assert.Contains("Hospital\n  Level0\n", o);
        }
    }

    [Fact]
    public void AlertMarkerOpensTheWindowAndPayClearsItFromTheReserve()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 2; wait 10; show NewsReel; tapon City/School/AlertMarker(Clone); show AlertWindow; press AlertWindow/Skip; show City/School; "
                // At 1 % tax the reserve pays the hospital's 720,000 but not then the school's 540,000.
                + "press StatisticsPanelBtn; slide TaxSlider 0.01; press StatisticsPanel/Close; tapon City/Hospital/AlertMarker(Clone); press AlertWindow/Pay; "
                + "tapon City/School/AlertMarker(Clone); press AlertWindow/Pay; show NoFundsWindow; press NoFundsWindow/OK; "
                + "press StatisticsPanelBtn; slide TaxSlider 0.05; press StatisticsPanel/Close; "
                + "tapon City/School/AlertMarker(Clone); press AlertWindow/Pay; tapon City/Hospital/AlertMarker(Clone); press AlertWindow/Pay; "
                + "tapon City/Culture/AlertMarker(Clone); press AlertWindow/Pay; show City; press StatisticsPanelBtn; show StatisticsPanel; press StatisticsPanel/Close; "
                + "wait 16; show NewsReel; press NextYearBtn; show TasksPanel/Objectives/SolvedAlerts", Play);
            // Everything before the first AlertWindow is the news reel shown after 10 seconds,
            // which lists the unpaid maintenance with a Location button.
            string reel = o.Substring(0, o.IndexOf("AlertWindow"));
            Assert.Contains("\"A building's maintenance is not paid\"\n    Location  (button)", reel);
            Assert.Contains("Pay  (button)\n    Text  \"€ 540,000\"", o);
            Assert.Contains("School\n  Level0\n  AlertMarker(Clone)\nNoFundsWindow\n  Message  \"Not enough funds\"", o);
            // Everything from the last "City\n" on comes after all four payments: no alert marker
            // is left, and the education alerts count is 0.
            string paid = o.Substring(o.LastIndexOf("City\n"));
            Assert.DoesNotContain("AlertMarker", paid);
            Assert.Contains("EducationAlerts  \"0\"", paid);
            Assert.Contains("Reserve\n    Name  \"Reserve\"\n    labelStat1  \"4.19 M\"\n    labelStat2  \"2.16 M\"", paid);
            // After 16 more seconds, the reel no longer carries a maintenance story.
            Assert.DoesNotContain("maintenance", o.Substring(o.LastIndexOf("NewsReel")));
            Assert.Contains("PointsText  \"+40\"", o); // four paid, one of them before the tax moved back
        }
    }

    [Fact]
    public void SpecialBuildingsOfferThemselvesYearByYearThenTheGameIsWon()
    {
        using (Session s = new Session())
        {
            string years = "";
            // Years 2 to 5 each show a special building's price and then skip it. Counting the
            // first year and the final press, NextYearBtn is pressed six times.
            for (int year = 2; year <= 5; year++) years += "press NextYearBtn; press CongratsWindow/Continue; show SpecialWindow/Pay; press SpecialWindow/Skip; ";
            string o = s.Play("frames 2; press NextYearBtn; press CongratsWindow/Continue; inspect Main Camera; show City/Storm(Clone); wait 1.1; show SpecialWindow; "
                + "press SpecialWindow/Pay; wait 18; show City/Barrage; press StatisticsPanelBtn; show StatisticsPanel/Reserve; press StatisticsPanel/Close; "
                + years + "press NextYearBtn; press CongratsWindow/Continue; show GameWonWindow", Play);
            Assert.Contains("position (650.00, 171.00, -650.00)", o);
            Assert.Contains("Storm(Clone)\n  Clouds", o);
            Assert.Contains("Message  \"A special building can be built\"\n  Pay  (button)\n    Text  \"€ 600,000\"", o);
            Assert.Contains("Barrage\n  Level1\n", o);
            // The reserve's 0.6 M matches the 600,000 paid for the Barrage.
            Assert.Contains("labelStat2  \"0.6 M\"", o);
            // These are the prices shown in the four skipped years of the loop.
            foreach (string price in new[] { "7,200,000", "28,000,000", "1,350,000", "170,000,000" }) Assert.Contains("Text  \"€ " + price + "\"", o);
            Assert.Contains("GameWonWindow\n  Message  \"You won the game\"", o);
            Assert.DoesNotContain("Exception", o);
        }
    }

    [Fact]
    public void AvatarArrowsCycleTheColoursSaveAndComeBack()
    {
        using (Session s = new Session())
        {
            // The default is hair 0, shirt 1, pants 2 of three variants: hair left and pants right wrap.
            string o = s.Play("frames 2; press HairLeft; press ShirtRight; press PantsRight; inspect Avatar; press NextYearBtn", Play);
            // Hair 0 left wraps to 2, shirt 1 right goes to 2, and pants 2 right wraps to 0. The
            // three are saved one digit each as "220".
            Assert.Equal("220", s.Pref("Save_Avatar"));
            // The same colours in this second Play's output as in the first come from the saved
            // "220".
            string again = s.Play("frames 1; inspect Avatar", Play);
            foreach (string output in new[] { o, again })
            {
                Assert.Contains("hairMat = Hair {_Color RGBA(0.500, 0.250, 0.100", output);
                Assert.Contains("shirtMat = Shirt {_Color RGBA(0.200, 0.300, 0.900", output);
                Assert.Contains("pantsMat = Pants {_Color RGBA(0.100, 0.100, 0.400", output);
            }
        }
    }
}
