/*
 * Plays each job of the game end to end through SceneTest's helpers: it clicks handlers by name,
 * touches and presses Escape, moves time on with Wait, and then checks the scene's objects, texts,
 * sprites and Spine clips, the User fields and the text in Output. State set on User or
 * GameManager before a step, such as unlocked missions or coins, is what the following steps read.
 * Restart starts the game again inside one test, so a check after it shows what a new start reads
 * back. Times in the comments are totals since the test began, as each Wait adds to the ones
 * before.
 */
using Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the project, played as the player plays it.
public class JobTests : SceneTest
{
    [Fact]
    public void StartShowsTheMenuOfTheSavedMission()
    {
        // MissData[n] at 1 marks mission n unlocked and MissonInd picks the current one; OnPause
        // runs before Restart, and the new start is expected to show mission 3.
        User.MissData[3] = 1;
        User.MissonInd = 3;
        GameManager.Instance.OnPause();
        Restart();
        Assert.Contains("TimeTaskManager started", Output.ToString());
        Assert.Contains("[audio] play bgm volume 1 loop", Output.ToString());
        Assert.Equal("3", TextOf("Mis1Txt"));
        Assert.Equal("3", TextOf("Mis2Txt"));
        Assert.Equal("color_3", SpriteOf("MisBgLogo"));
        // Mission 3's colours sit at index 2 of m_missionColorData, and Color is compared through
        // its hex text.
        Assert.Equal(AppConst.m_missionColorData[2].m_color.ToString(), Find("Bg1").GetComponent<Image>().color.ToString());
        Assert.Equal(AppConst.m_missionColorData[2].m_btncolor.ToString(), Find("Bg7").GetComponent<Image>().color.ToString());

        // The menu runner's demo: it runs, jumps after 1 s, drops 0.3 s later (a whole jump would
        // fall until 1.8 s), jumps again at 2.5 s, and starts over every 6 s.
        Assert.Equal(RoleView.AniName_Run, Clip("RoleAni"));
        // The demo's clock: 1.1 s is just after the first jump; 1.7 s is after the drop at 1.3 s;
        // 2.6 s is after the second jump at 2.5 s; 7.1 s is past the restart at 6 s and its jump
        // at 7 s.
        Wait(1.1f);
        Assert.Equal(RoleView.AniName_Jump[0], Clip("RoleAni"));
        Wait(0.6f);
        Assert.Equal(RoleView.AniName_Run, Clip("RoleAni"));
        Wait(0.9f);
        Assert.Equal(RoleView.AniName_Jump[0], Clip("RoleAni"));
        Wait(4.5f);
        Assert.Equal(RoleView.AniName_Jump[0], Clip("RoleAni"));
    }

    [Fact]
    public void BackKeyLeavesTheGameThenAsksAndroid()
    {
        // The first Escape leaves the running level for the main menu and removes the level
        // object; the second, with no panel open, reaches the Android back call.
        Play(2);
        Wait(1);
        Escape();
        Assert.Null(Find("GameLevelView1"));
        Assert.False(Shown("MainGameView"));
        Assert.True(Shown("MainMenuView"));
        Escape();
        Assert.Contains("[android] doback(", Output.ToString());
    }

    [Fact]
    public void ChoosingAnUnlockedMissionMakesItCurrent()
    {
        // Only mission 2 is unlocked beyond the first, so item 3 keeps its locked sprite, while
        // item 1 carries the selection of the current mission.
        User.MissData[2] = 1;
        Click("MainMenuView", "clickMissionBtn");
        Wait(0.1f);
        Assert.Equal(20, Find("LevelView").transform.GetChild(0).childCount);
        Assert.Equal("color_1", SpriteOf("LevelItem[1]/Ind"));
        Assert.Equal("color_2", SpriteOf("LevelItem[2]/Ind"));
        Assert.Equal("0_02", SpriteOf("LevelItem[3]/Ind"));
        Assert.True(Shown("LevelItem[1]/Select"));
        Assert.Equal(1.1f, Find("LevelItem[4]/Ind").transform.localScale.x, 3);

        // Selecting closes the list and makes mission 2 current at once, which the menu's text and
        // logo follow.
        Click("LevelItem[2]", "clickSelect");
        Assert.False(Shown("LevelView"));
        Assert.Equal("2", TextOf("Mis1Txt"));
        Assert.Equal("color_2", SpriteOf("MisBgLogo"));
    }

    [Fact]
    public void PlayingBuildsTheMissionAndCountsTheRun()
    {
        // Mission 5's level: its colour sprite on the ring background, two traps, and a background
        // turn of 8 / 1.2 ≈ 6.667 s.
        Play(5);
        Assert.Equal("color_5", SpriteOf("ClBg"));
        Assert.Equal(1.1f, Find("ClBg").transform.localScale.x, 3);
        Assert.Equal(-220, Find("Role[2]").transform.localPosition.y, 3);
        Assert.Equal(0.95f, Find("Role[2]").transform.localScale.x, 3);
        Assert.Equal(8 / 1.2f, Find("RunBg").GetComponent<Roata1Animation>().m_duration, 3);
        Assert.Equal(2, Find("TrapBg").transform.childCount);

        Wait(1);
        // After 1 s the ring has turned 50 to 56 degrees; 14% fits the shown percentage being
        // counted degrees over 360 cut to a whole number, that is 50.4 to 53.99 degrees.
        Assert.InRange(Ring, 50, 56);
        Assert.Equal("14%", TextOf("JinduTxt"));
        // A touch starts the jump clip at once, with no Wait before the check.
        Touch();
        Assert.Equal(RoleView.AniName_Jump[0], Clip());
        // A release drops the runner: it runs again before a whole jump (0.8 s) would land.
        Click("GameLevelView1", "OnTouchExit");
        Wait(0.6f);
        Assert.Equal(RoleView.AniName_Run, Clip());
    }

    [Fact]
    public void TrapsWarnThenHitAndGunsShoot()
    {
        // Mission 7's traps at 0.1 s: Trap3 near 150 degrees at half scale, Trap1 at 80, and
        // Trap1's collider off while it warns; a Trap11 object exists by 1.2 s and the collider is
        // on by 2.2 s.
        Play(7);
        Wait(0.1f);
        Assert.InRange(Find("Trap3").transform.localRotation.eulerAngles.z, 150, 156);
        Assert.Equal(80, Find("Trap1").transform.localRotation.eulerAngles.z, 1);
        Assert.Equal(0.5f, Find("Trap3").transform.localScale.x);
        Assert.False(Find("Trap1/TrapObj").GetComponent<BoxCollider>().enabled);
        Wait(1.1f);
        Assert.NotNull(Find("Trap11"));
        Wait(1);
        Assert.True(Find("Trap1/TrapObj").GetComponent<BoxCollider>().enabled);

        // Traps that cycle through their angles keep one bounce and one chain of shots: each
        // sounds or shoots once a cycle (1 s stay, 0.6 s warning).
        MakeTrap(4, "b:30-90", "e:1", "k:0.5");
        MakeTrap(5, "b:30-90", "e:1", "k:0.5");
        // 4.9 s spans three whole 1.6 s cycles (4.8 s), so three bounce sounds are expected, and
        // the shots reach Trap12[2] but not Trap12[3].
        Wait(4.9f);
        Assert.Equal(3, Count("jumping_ball"));
        Assert.NotNull(Find("Trap12[2]"));
        Assert.Null(Find("Trap12[3]"));
    }

    [Fact]
    public void TutorialHintStopsTimeUntilATouch()
    {
        // The hint shows at 0.1 s; by 1.6 s time has stopped, the text hint replaces Guid1, and
        // only a touch sets timeScale back to 1 and starts the jump.
        Play(1);
        Wait(0.1f);
        Assert.True(Shown("Guid1"));
        Wait(1.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("点击一下屏幕起跳", TextOf("GuidTxt"));
        Assert.False(Shown("Guid1"));
        Touch();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("GuidTxt"));
        Assert.Equal(RoleView.AniName_Jump[0], Clip());
    }

    [Fact]
    public void WinningUnlocksTheNextMissionAndNextStartsIt()
    {
        Play(1);
        // Jumps at 1.5, 3.5 and 5.5 s carry the runner through mission 1, and by 16.5 s the
        // progress reads 100%.
        Wait(1.5f);
        Touch();
        Wait(2);
        Touch();
        Wait(2);
        Touch();
        Wait(11);
        Assert.Equal("100%", TextOf("JinduTxt"));
        Assert.True(Shown("NextBtn"));
        Assert.Contains(Clip(), RoleView.AniName_Victory);
        Assert.Contains("[audio] effect win_music_", Output.ToString());
        Assert.Contains("[android] showAd(", Output.ToString());
        Assert.Equal(1, User.MissData[2]);

        // Winning mission 1 set MissData[2]; Next makes mission 2 current, hides itself and builds
        // the new level.
        Click("MainGameView", "clickNext");
        Assert.Equal(2, User.MissonInd);
        Assert.Equal("2", TextOf("Mis1Txt"));
        Assert.False(Shown("NextBtn"));
        Wait(1);
        Assert.Equal("color_2", SpriteOf("ClBg"));
        Assert.InRange(Ring, 40, 50);
    }

    [Fact]
    public void LosingShowsRestartWhichReplaysTheMission()
    {
        // The ring checks put mission 2 at 40 to 50 degrees after 1 s, so a death at 3 s comes
        // before half the ring and no revive panel opens.
        Play(2);
        Wait(3);
        Assert.Equal(RoleView.AniName_Death[5], Clip());
        Assert.Contains("[audio] effect dead_voice", Output.ToString());
        Assert.Contains("[device] vibrate", Output.ToString());
        Assert.False(Shown("SaveView"));
        Assert.True(Shown("RestartBtn") && Shown("MissionBtn") && Shown("SkinBtn"));

        // Restart resets the progress to 0% at once and starts the same mission again.
        Click("MainGameView", "clickRestart");
        Assert.Equal("0%", TextOf("JinduTxt"));
        Assert.False(Shown("RestartBtn"));
        Wait(1);
        Assert.Equal(RoleView.AniName_Run, Clip());
        Assert.InRange(Ring, 40, 50);
    }

    [Fact]
    public void ReviveWithCoinsResumesTheRunWithAFlashingWindow()
    {
        GameManager.Instance.addCoin(10);
        DieAfterHalf();
        Assert.True(Shown("SaveView"));
        Assert.Equal("5", TextOf("TimeTxt"));
        Wait(1.1f);
        Assert.Equal("4", TextOf("TimeTxt"));

        // The 10 coins added above pay for one revive exactly, leaving 0.
        Click("SaveView", "clickCoinSave");
        Assert.Equal(0, User.Coin);
        Assert.False(Shown("SaveView"));
        Assert.True(GameManager.Instance.m_iSaveGame);
        BoxCollider box = Find("Role[2]").GetComponent<BoxCollider>();
        bool flashed = false;
        // 50 frames of 1/60 s cover about 0.83 s, all with the collider off and the runner hidden
        // at least once; 0.4 s later, about 1.23 s, both are back.
        for (int i = 0; i < 50; i++)
        {
            Wait(1f / 60);
            flashed |= !Shown("RoleAni[2]");
            Assert.False(box.enabled);
        }
        Assert.True(flashed);
        Wait(0.4f);
        Assert.True(box.enabled);
        Assert.True(Shown("RoleAni[2]"));
        Assert.Equal(RoleView.AniName_Run, Clip());
    }

    [Fact]
    public void BuyingASkinDressesTheRunners()
    {
        Click("MainMenuView", "clickSkinBtn");
        Wait(0.1f);
        Assert.Equal(15, Find("SkinView/Group").transform.childCount);
        Assert.Equal("宇航员", TextOf("SkinItem[15]/Name"));
        Assert.True(Shown("SkinItem[1]/Select"));

        Click("SkinItem[3]", "clickItem");
        Assert.True(Shown("SkinInfoView"));
        Assert.Equal("蓝色", TextOf("SkinInfoView/Name"));
        Assert.Equal("matchman_unlock_03", SpriteOf("SkinInfoView/Role"));
        // 20 coins buy skin 3 exactly, and buying both marks it owned in SkinData and makes it the
        // chosen skin.
        GameManager.Instance.addCoin(20);
        Click("SkinInfoView", "clickBuy");
        Assert.Equal(0, User.Coin);
        Assert.Equal(1, User.SkinData[3]);
        Assert.Equal(3, User.SkinInd);
        Assert.False(Shown("SkinItem[1]/Select"));
        Assert.True(Shown("SkinItem[3]/Select"));

        // An owned skin is chosen at once, without the buy panel.
        Click("SkinItem[1]", "clickItem");
        Assert.False(Shown("SkinInfoView"));
        Assert.Equal(1, User.SkinInd);
        Click("SkinItem[3]", "clickItem");
        Assert.False(Shown("SkinInfoView"));
        Assert.Equal(3, User.SkinInd);

        Click("SkinView", "clickClose");
        // MainScene.Show() is expected to name skin 3, and a new level swaps the attachment in the
        // runner's matchman_01_body slot for matchman_03_body.
        Assert.Contains("skin=matchman_03_body", MainScene.Show());
        Play(1);
        Assert.Equal("matchman_03_body", Find("RoleAni[2]").GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.FindSlot("matchman_01_body").Attachment.Name);
    }

    [Fact]
    public void ShopAdPaysCoinsAndCloses()
    {
        // The shop stops time while open; the ad's 20 coins arrive after a short Wait, and closing
        // gives time back.
        Click("PublicView", "clickShopBtn");
        Assert.Equal(0, Time.timeScale);
        Click("ShopView", "clickAd");
        Wait(0.1f);
        Assert.Equal(20, User.Coin);
        Assert.False(Shown("ShopView"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SettingsSwitchSoundMusicAndVibration()
    {
        // Each switch is turned off once, so the sprites show their closed forms, the music source
        // falls to volume 0, and a button effect plays at volume 0.
        Click("PublicView", "clickSysBtn");
        Assert.Equal(0, Time.timeScale);
        Click("SysView", "clickSound");
        Click("SysView", "clickSoundEf");
        Click("SysView", "clickYao");
        Assert.Equal("sound_close", SpriteOf("Sound"));
        Assert.Equal("music_close", SpriteOf("SoundEf"));
        Assert.Equal("shock_close", SpriteOf("Yao"));
        Assert.Equal(0, Find("AudioManager").GetComponent<AudioSource>().volume);
        Assert.Contains("[audio] effect button volume 0", Output.ToString());
        Assert.False(User.SoundState || User.SoundEfState || User.YaoState);
        Click("SysView", "clickClose");
        Assert.Equal(1, Time.timeScale);
    }

    // Each item is saved by its own job, and read back by a new start right after it.
    [Fact]
    public void ProgressSurvivesARestart()
    {
        Play(1);
        // endGame(true) wins mission 1 directly, unlocking mission 2 without playing it.
        GameObjView.m_this.endGame(true);
        Restart();
        Assert.Equal(1, User.MissData[2]);

        // The 20 coins read back here pay for skin 3 below, so after the next restart the owned
        // skin, the choice and 0 coins must all come back.
        Click("PublicView", "clickShopBtn");
        Click("ShopView", "clickAd");
        Wait(0.1f);
        Restart();
        Assert.Equal(20, User.Coin);

        Click("MainMenuView", "clickSkinBtn");
        Click("SkinItem[3]", "clickItem");
        Click("SkinInfoView", "clickBuy");
        Restart();
        Assert.Equal(1, User.SkinData[3]);
        Assert.Equal(3, User.SkinInd);
        Assert.Equal(0, User.Coin);

        string[] switches = { "clickSound", "clickSoundEf", "clickYao" };
        // A restart after each switch shows each one saved on its own; the start after the last
        // reads music off and plays its background music at volume 0.
        for (int i = 0; i < switches.Length; i++)
        {
            Click("PublicView", "clickSysBtn");
            Click("SysView", switches[i]);
            Restart();
        }
        Assert.False(User.SoundState || User.SoundEfState || User.YaoState);
        Assert.Contains("[audio] play bgm volume 0 loop", Output.ToString());

        Click("MainMenuView", "clickMissionBtn");
        Click("LevelItem[2]", "clickSelect");
        Restart();
        Assert.Equal(2, User.MissonInd);
        Assert.Equal("2", TextOf("Mis1Txt"));
    }

    [Fact]
    public void DialogsOpenOnceAndTipsGoAway()
    {
        // A second OpenView reuses the hidden instance and shows it again; adding the view to
        // another object is expected to print the two-instances message.
        RewardDialogView.OpenView("Prefab/Dialog/RewardDialog");
        RewardDialogView dialog = RewardDialogView.Instance;
        Assert.NotNull(dialog);
        dialog.gameObject.SetActive(false);
        RewardDialogView.OpenView("Prefab/Dialog/RewardDialog");
        Assert.Same(dialog, RewardDialogView.Instance);
        Assert.True(dialog.gameObject.activeSelf);
        new GameObject("Second").AddComponent<RewardDialogView>();
        Assert.Contains("Can't have two instances of a view", Output.ToString());

        // The tip appears under the given parent and is gone by 2.6 s.
        TipsDialogView.showTips("hello", Find("DialogBg").transform);
        Wait(0.1f);
        Assert.Equal("hello", TextOf("DialogBg/TipsDialog/Txt"));
        Wait(2.5f);
        Assert.Null(Find("TipsDialog"));
    }

    [Fact]
    public void SceneAnimationsTurnSwingMoveFollowAndPop()
    {
        // Angles read in 0..360, so a swing of -40 to -46 degrees at 0.7 s reads 314 to 320, and
        // the ring decoration's 355 to 357 at 0.2 s is a turn of 3 to 5 degrees backwards.
        Transform swing = Find("StartBtn").transform;
        Wait(0.2f);
        Assert.InRange(Find("RingDeco").transform.localRotation.eulerAngles.z, 355, 357);
        Assert.InRange(swing.localRotation.eulerAngles.z, 40, 46);
        Wait(0.5f);
        Assert.InRange(swing.localRotation.eulerAngles.z, 314, 320);
        Assert.InRange(Find("CoinIcon").transform.localRotation.eulerAngles.y, 250, 265);
        Wait(0.6f);
        Assert.InRange(Find("Flag").transform.localRotation.eulerAngles.z, 5, 15);
        Assert.InRange(Find("Cloud").transform.localPosition.z, 12, 14);
        // The camera is expected to sit about 200 units above the menu runner, within 10.
        float cameraY = Find("Main Camera").transform.position.y;
        Assert.True(cameraY > 20);
        Assert.InRange(Find("MainMenuView/Role").transform.position.y + 200 - cameraY, -10, 10);
        Wait(2);
        // By 3.3 s the flag has swung back to rest.
        Assert.Equal(0, Find("Flag").transform.localRotation.eulerAngles.z, 1);

        Play(2);
        Wait(0.5f);
        // The score popup rises and fades, and is removed by 1.5 s.
        Assert.InRange(Find("ScoreShow").transform.localPosition.y, 10, 30);
        Assert.True(Find("ScoreShow").GetComponent<Text>().color.a < 1);
        Wait(1);
        Assert.Null(Find("ScoreShow"));
    }

    [Fact]
    public void LoadPrefabGoesThroughTheCacheOnlyForHeldPaths()
    {
        Object loaded = null;
        object passed = null;
        // With nothing held, LoadPrefab hands over the Resources object and the caller's data;
        // once AssetLoadManager holds a path, it hands over the held object instead.
        LoadManager.LoadPrefab("Prefab/Level/LevelItem", delegate (Object o, object data) { loaded = o; passed = data; }, 7);
        Assert.Same(Resources.Load("Prefab/Level/LevelItem"), loaded);
        Assert.Equal(7, passed);

        GameObject held = new GameObject("Held");
        AssetLoadManager.Instance.LoadAssetObject("Prefab/Skin/SkinItem", delegate (AssetLoadData d) { d.m_assetObject = held; });
        LoadManager.LoadPrefab("Prefab/Skin/SkinItem", delegate (Object o, object data) { loaded = o; passed = data; }, "x");
        Assert.Same(held, loaded);
        Assert.Equal("x", passed);
    }
}
