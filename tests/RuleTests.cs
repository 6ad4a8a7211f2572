/*
 * Checks the rules under the job tests one at a time, calling game methods such as addJindu,
 * flushJindu and endGame directly or building single traps with MakeTrap and option strings such
 * as "b:30-90", then reading angles, colliders, texts and User fields. Times in the comments are
 * totals since the test began, as each Wait adds to the ones before.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : SceneTest
{
    [Fact]
    public void ProgressArcsGrowMergeAndEndTheMission()
    {
        Play(2);
        GameObjView level = GameObjView.m_this;
        // addJindu(300) starts an arc and returns 0; flushJindu(90) stretches it to 300..390, and
        // the text shows counted degrees over 360 cut to a whole number: 90/360 = 25%.
        Assert.Equal(0, level.addJindu(300));
        level.flushJindu(90);
        Assert.Equal("25%", TextOf("JinduTxt"));
        // 20 lies in the arc 300..390, past 360.
        Assert.Equal(80, level.addJindu(20), 3);
        // 100 lies in no arc, so a second arc starts there; with 50 more it spans 100..150, and 90
        // + 50 = 140 degrees is 38.9%, shown as 38%.
        Assert.Equal(0, level.addJindu(100));
        level.flushJindu(50);
        Assert.Equal("38%", TextOf("JinduTxt"));
        // Back in the first arc, which becomes the current one; its end meets the second arc.
        Assert.Equal(20, level.addJindu(320), 3);
        // The first arc grows by 160 to 300..460, past 100, taking in the second: 300..510 counts
        // 210 degrees, 58.3%, shown as 58%.
        level.flushJindu(160);
        Assert.Equal("58%", TextOf("JinduTxt"));
        Assert.False(Shown("NextBtn"));
        // A full 360 fills the ring, which ends the mission with the Next button.
        level.flushJindu(360);
        Assert.Equal("100%", TextOf("JinduTxt"));
        Assert.True(Shown("NextBtn"));
    }

    [Fact]
    public void NeitherAirTimeNorAStandingRingIsCounted()
    {
        Play(2);
        WaitFor(() => Ring >= 95);
        Touch();
        WaitFor(() => Clip() == RoleView.AniName_Run);
        Wait(0.05f);
        // The ring passed 95 degrees before the jump and reads 140 to 160 after landing, yet 26%
        // means 93.6 to 97.2 degrees, so the turn in the air added nothing.
        Assert.InRange(Ring, 140, 160);
        Assert.Equal("26%", TextOf("JinduTxt"));

        // The settings stop the ring while the runner's Update goes on. At this angle the sum
        // (z + 360) - z is not 360 in floats, so adding before subtracting counted a whole turn.
        Click("PublicView", "clickSysBtn");
        string before = TextOf("JinduTxt");
        Wait(0.1f);
        Assert.Equal(before, TextOf("JinduTxt"));
    }

    [Fact]
    public void TrapOptionsSetScaleAngleAndSpeed()
    {
        // b:30 is expected to give 150 degrees, and a:2 doubles the trap object's scale; the
        // blade's 340 is how -20 degrees reads in eulerAngles' 0..360 range.
        TrapView spike = MakeTrap(1, "a:2", "b:30");
        Assert.Equal(2, spike.m_trapObj.localScale.x);
        Assert.Equal(150, spike.transform.localRotation.eulerAngles.z, 1);
        TrapView blade = MakeTrap(2, "m:200", "c:2", "f:2", "d:3", "n:-1");
        Assert.Equal(340, blade.transform.localRotation.eulerAngles.z, 1);
        Assert.Equal(3, blade.m_RAni.m_duration, 3);
        Assert.Equal(3, blade.m_RAni.m_desiner);
    }

    [Fact]
    public void TrapOptionsTimeTheWarningTheStayAndTheShots()
    {
        TrapView quick = MakeTrap(4, "k:1");
        TrapView cycling = MakeTrap(1, "b:30-90", "e:1");
        TrapView gone = MakeTrap(1, "e:1");
        TrapView gun = MakeTrap(5, "j:0.5", "k:0");
        // k:1 keeps the quick trap's collider off until between 0.9 and 1.1 s.
        Wait(0.9f);
        Assert.False(quick.m_Collider.enabled);
        Wait(0.2f);
        Assert.True(quick.m_Collider.enabled);
        // At 2.3 s the cycling trap stays at 150 with its collider on, and the gun's shots have
        // reached Trap12[3] but not Trap12[4].
        Wait(1.2f);
        Assert.True(cycling.m_Collider.enabled);
        Assert.Equal(150, cycling.transform.localRotation.eulerAngles.z, 1);
        Assert.NotNull(Find("Trap12[3]"));
        Assert.Null(Find("Trap12[4]"));
        // By 3.3 s e:1 alone has removed its trap, while the cycling trap is off at 90, back at
        // 150 by 6.3 s.
        Wait(1);
        Assert.True(gone == null);
        Assert.False(cycling.m_Collider.enabled);
        Assert.Equal(90, cycling.transform.localRotation.eulerAngles.z, 1);
        Wait(3);
        Assert.Equal(150, cycling.transform.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void MissionStringsParseIntoTrapsAndOptions()
    {
        // Each mission's text is parsed into traps by index and options by letter, with the value
        // kept whole, so a range such as 30-90 stays as written.
        var traps = GameManager.Instance.m_missionDatas[4].trapDatas;
        Assert.Equal(new[] { 1, 4 }, traps.Select(t => t.ind));
        Assert.Equal("b=30-90 e=4", string.Join(" ", traps[0].vals.Select(v => v.ind + "=" + v.val)));
        Assert.Equal("b=240 a=1.2", string.Join(" ", traps[1].vals.Select(v => v.ind + "=" + v.val)));
    }

    [Fact]
    public void LockedMissionsAndSkinsCannotBeChosen()
    {
        Click("MainMenuView", "clickMissionBtn");
        Wait(0.1f);
        // Item 3 is locked at the start, so selecting it keeps the list open and mission 1
        // current; skin 5 opens its buy panel, but with no coins the purchase only shows a tip.
        Click("LevelItem[3]", "clickSelect");
        Assert.True(Shown("LevelView"));
        Assert.Equal(1, User.MissonInd);
        Click("LevelView", "clickClose");

        Click("MainMenuView", "clickSkinBtn");
        Wait(0.1f);
        Click("SkinItem[5]", "clickItem");
        Assert.True(Shown("SkinInfoView"));
        Assert.Equal(1, User.SkinInd);
        Click("SkinInfoView", "clickBuy");
        Assert.Equal(0, User.SkinData[5]);
        Assert.Equal("金币不足哦!", TextOf("DialogBg/TipsDialog/Txt"));
    }

    [Fact]
    public void EscapeClosesPanelsInTheOrderOfTheCode()
    {
        Click("MainMenuView", "clickSkinBtn");
        Click("PublicView", "clickShopBtn");
        Click("PublicView", "clickSysBtn");
        // Each Escape closes one panel, the settings, then the shop, then the skin list, and none
        // reaches the Android back call.
        Escape();
        Assert.False(Shown("SysView"));
        Assert.True(Shown("ShopView"));
        Escape();
        Assert.False(Shown("ShopView"));
        Assert.True(Shown("SkinView"));
        Escape();
        Assert.False(Shown("SkinView"));
        Assert.DoesNotContain("doback", Output.ToString());
    }

    [Fact]
    public void GameTimeStopsWhileTheGameIsHiddenAndRunsInANewLevel()
    {
        Play(2);
        WaitFor(() => Shown("RestartBtn"));
        // After the loss, choosing mission 2 leaves the game view hidden and time stopped until
        // clickGame starts a fresh ring.
        Click("MainMenuView", "clickMissionBtn");
        Wait(0.1f);
        Click("LevelItem[2]", "clickSelect");
        Assert.False(Shown("MainGameView"));
        Assert.Equal(0, Time.timeScale);
        Click("MainMenuView", "clickGame");
        Wait(1);
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(Ring, 40, 50);
    }

    [Fact]
    public void ReviveIsOfferedOnceFromHalfTheRing()
    {
        // An ad revive resumes the run; a second death in the same game goes straight to the lose
        // buttons.
        DieAfterHalf();
        Click("SaveView", "clickAdSave");
        Wait(0.1f);
        Assert.False(Shown("SaveView"));
        Assert.Equal(RoleView.AniName_Run, Clip());
        GameObjView.m_this.endGame(false);
        Assert.False(Shown("SaveView"));
        Assert.True(Shown("RestartBtn"));

        // A new game offers it again.
        Click("MainGameView", "clickRestart");
        // In the new game a jump at 95 degrees is expected to lead to a death from which the
        // revive panel opens again.
        WaitFor(() => Ring >= 95);
        Touch();
        WaitFor(() => Shown("SaveView") || Shown("RestartBtn"));
        Assert.True(Shown("SaveView"));
    }

    [Fact]
    public void ReviveCountdownEndsInTheLoseButtons()
    {
        DieAfterHalf();
        // 5.5 s after the death the countdown reads 0 with the lose buttons still hidden; by 6.5 s
        // the panel has given way to them.
        Wait(5.5f);
        Assert.Equal("0", TextOf("TimeTxt"));
        Assert.False(Shown("RestartBtn"));
        Wait(1);
        Assert.False(Shown("SaveView"));
        Assert.True(Shown("RestartBtn") && Shown("MissionBtn") && Shown("SkinBtn"));
    }

    [Fact]
    public void ReviveShortOfCoinsTipsAndClosingGivesTheLoseButtons()
    {
        DieAfterHalf();
        // With no coins the coin revive only shows a tip and keeps the panel; closing it gives the
        // lose buttons while the death clip stays.
        Click("SaveView", "clickCoinSave");
        Assert.True(Shown("SaveView"));
        Assert.Equal("金币不足哦!", TextOf("DialogBg/TipsDialog/Txt"));
        Click("SaveView", "clickClose");
        Assert.False(Shown("SaveView"));
        Assert.True(Shown("RestartBtn"));
        Assert.Equal(RoleView.AniName_Death[5], Clip());
    }

    [Fact]
    public void AdsShowOnEveryFourthMissionListAndEverySecondLoss()
    {
        // Four openings of the mission list show the list ad once; then, with vibration off, two
        // losses show the loss ad once and never vibrate.
        for (int i = 0; i < 4; i++)
        {
            Click("MainMenuView", "clickMissionBtn");
            Click("LevelView", "clickClose");
        }
        Assert.Equal(1, Count("showAd(AndroidControl, onAndroidCall, 7)"));

        Click("PublicView", "clickSysBtn");
        Click("SysView", "clickYao");
        Click("SysView", "clickClose");
        Play(2);
        WaitFor(() => Shown("RestartBtn"));
        Click("MainGameView", "clickRestart");
        WaitFor(() => Shown("RestartBtn"));
        Assert.Equal(1, Count("showAd(AndroidControl, onAndroidCall, 2)"));
        Assert.DoesNotContain("[device] vibrate", Output.ToString());
    }

    [Fact]
    public void LastMissionsWinUnlocksTwentyThenOffersMissionAndSkin()
    {
        // Winning mission 19 unlocks 20; winning 20 offers no Next, and clickNext then leaves
        // mission 20 current.
        Play(19);
        GameObjView.m_this.endGame(true);
        Assert.Equal(1, User.MissData[20]);
        Assert.True(Shown("NextBtn"));
        Click("MainGameView", "clickNext");
        Assert.Equal(20, User.MissonInd);
        GameObjView.m_this.endGame(true);
        Assert.False(Shown("NextBtn"));
        Assert.True(Shown("MissionBtn") && Shown("SkinBtn"));
        Click("MainGameView", "clickNext");
        Assert.Equal(20, User.MissonInd);
    }
}
