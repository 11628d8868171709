/*
 * Drives the game through Scenes.Run text commands and checks the menu, movement, attacks, enemy
 * behaviour and game over. All tests share static engine state, such as the loaded objects,
 * Time.time and pending invokes, so parallel runs are disabled and every test but the first
 * re-enters gameplay through Play. The static constructor captures the output of the very first
 * start load, since the SDK line is expected only there.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly string firstStart;

    static GameTests()
    {
        firstStart = Output(() => Scenes.Load("start"));
    }

    static string Output(Action action)
    {
        var writer = new StringWriter();
        var console = Console.Out;
        Console.SetOut(writer);
        action();
        Console.SetOut(console);
        return writer.ToString();
    }

    /// <summary>
    /// Seeds Random with 1 so random choices in the scripts repeat each run, then reloads start and
    /// sends ToMenu, which leaves the gameplay scene built.
    /// </summary>
    static void Play()
    {
        UnityEngine.Random.InitState(1);
        Scenes.Load("start");
        Run("menu ToMenu");
    }

    static string Run(params string[] lines)
    {
        string status = null;
        foreach (var line in lines)
            status = Scenes.Run(line);
        return status;
    }

    static string Score() => PlayerControl.Instance._scoreControl._lb.text;

    [Fact]
    public void MenuStartsSdkAdsAndOneAudioThatOutlivesScenes()
    {
        Assert.Contains("SDK start YOUR_SDK_APP_ID", firstStart);
        Assert.Contains("ads initialize YOUR_UNITY_ADS_GAME_ID", firstStart);
        var audio = AudioControl.Instance;
        Assert.DoesNotContain("SDK", Output(() => Scenes.Load("start")));
        Assert.StartsWith("level gameplay", Run("menu ToMenu"));
        Assert.Same(audio, AudioControl.Instance);
        Assert.Same(audio.gameObject, GameObject.Find(audio.gameObject.name));
    }

    [Fact]
    public void BackgroundShowsOneOfItsSprites()
    {
        Play();
        var background = GameObject.Find("background").GetComponent<changeBg>();
        Assert.Contains(background._spr.sprite, background.img);
    }

    [Fact]
    public void FightStartsFullAndEnemyWalksToPlayer()
    {
        Play();
        var enemy = EnemyControl.Instance;
        Assert.Equal(1f, PlayerControl.Instance._hpControl._spr.fillAmount);
        Assert.Equal(1f, enemy._hpControl._spr.fillAmount);
        Assert.Equal("0", Score());
        Assert.Equal(1f, enemy._render.color.a);
        Assert.InRange(enemy._render.color.r, 0.2f, 0.8f);
        // CallStart plus 50 frames walks the enemy from x=3 to about x=1.
        Run("enemy CallStart", "wait 1");
        Assert.False(enemy._tabl.activeSelf);
        Assert.InRange(enemy.transform.position.x, 0.9f, 1.1f);
    }

    [Fact]
    public void PlayerWalksStopsShortOfEnemyAndAtLeftEdge()
    {
        Play();
        var player = PlayerControl.Instance.transform;
        Run("player moveRight", "wait 1", "player OutMove");
        var x = player.position.x;
        Run("wait 1");
        // After OutMove the player stays put for another 50 frames.
        Assert.Equal(x, player.position.x);
        Run("player moveLeft", "wait 3");
        // Three seconds of moving left stop exactly at x=-6, the left edge.
        Assert.Equal(-6f, player.position.x);
        Run("player OutMove", "player moveRight", "wait 5");
        Assert.InRange(player.position.x, 2.19f, 2.25f);
    }

    [Fact]
    public void PlayerAttackHitsOnlyInReachAndNotWhileHit()
    {
        Play();
        var player = PlayerControl.Instance;
        var enemyHp = EnemyControl.Instance._hpControl._spr;
        // From x=-3 the leg attack cannot reach the enemy at x=3, so the enemy's hp and the score
        // stay unchanged.
        Run("player AttackLeg", "player CheckAttackLeg", "player FinishAttack");
        Assert.Equal(1f, enemyHp.fillAmount);
        Assert.Equal("0", Score());
        Run("player moveRight", "wait 4", "player OutMove", "player AttackHead", "player CheckAttackHead");
        Assert.InRange(enemyHp.fillAmount, 0.8f, 0.9f);
        Assert.InRange(int.Parse(Score()), 15, 25);
        // The enemy's leg strike puts the player into hit, and the AttackLeg sent afterwards
        // leaves it there.
        Run("player FinishAttack", "enemy CheckAttackLeg", "player AttackLeg");
        Assert.Equal(PlayerControl.status.hit, player._stt);
    }

    [Fact]
    public void EnemyAttackInReachLowersPlayerHpAndScoreNotBelowZero()
    {
        Play();
        var player = PlayerControl.Instance;
        Run("enemy CallStart", "wait 3");
        Assert.Equal(EnemyControl.status.attack, EnemyControl.Instance._stt);
        Assert.InRange(Vector3.Distance(EnemyControl.Instance.transform.position, player.transform.position), 1.4f, 1.5f);
        Run("player AttackLeg", "player CheckAttackLeg", "player FinishAttack");
        var score = int.Parse(Score());
        Run("enemy CheckAttackLeg");
        // One enemy leg hit lowers the bar from 1 to 0.8, checked to three decimals.
        Assert.Equal(0.8f, player._hpControl._spr.fillAmount, 3);
        Assert.True(int.Parse(Score()) < score);
        Run("enemy CheckAttackHead");
        // The score stays at 0 instead of going negative after the head hit.
        Assert.Equal("0", Score());
        Run("player OutHit");
        Assert.Equal(PlayerControl.status.normal, player._stt);
    }

    [Fact]
    public void EnemyAttacksAgainAfterDelayUnlessShieldCancelsIt()
    {
        Play();
        var enemy = EnemyControl.Instance;
        // Three frames after FinishAttack the enemy has left attack, and within six more seconds
        // it attacks again by itself.
        Run("enemy CallStart", "wait 3", "enemy FinishAttack", "wait 0.06");
        Assert.NotEqual(EnemyControl.status.attack, enemy._stt);
        Run("wait 6");
        Assert.Equal(EnemyControl.status.attack, enemy._stt);
        Run("enemy FinishAttack");
        // Leg attacks repeat, up to 20 times, until the enemy raises its shield; three seconds
        // later it still shields rather than attacking.
        for (int i = 0; i < 20 && enemy._stt != EnemyControl.status.shield; i++)
            Run("player AttackLeg", "player FinishAttack");
        Run("wait 3");
        Assert.Equal(EnemyControl.status.shield, enemy._stt);
    }

    [Fact]
    public void GameOverShowsWinOrLoseWithScoreThenReplaysOrGoesBack()
    {
        Play();
        Run("player moveRight", "wait 4", "player OutMove");
        for (int i = 0; i < 10 && EnemyControl.Instance._stt != EnemyControl.status.die; i++)
            Run("player AttackLeg", "player CheckAttackLeg", "player FinishAttack");
        // Up to 10 leg hits kill the enemy; CallFinishDie then shows the win panel with the same
        // score text as the label.
        var won = Run("enemy CallFinishDie");
        Assert.EndsWith("| win " + Score(), won);
        Assert.Equal(won, Run("player AttackLeg", "player CheckAttackLeg", "player FinishAttack"));
        var player = PlayerControl.Instance;
        Assert.EndsWith("| score 0", Run("gameover Replay"));
        // Replay rebuilds gameplay, so PlayerControl.Instance is a new object and the score is
        // back to 0.
        Assert.NotSame(player, PlayerControl.Instance);
        Run("player moveRight", "wait 4");
        for (int i = 0; i < 6; i++)
            Run("enemy CheckAttackLeg");
        // Six enemy leg hits empty the player's bar; after CallFinishDie the panel reads lose with
        // score 0.
        Assert.Equal(0f, PlayerControl.Instance._hpControl._spr.fillAmount);
        Assert.EndsWith("| lose 0", Run("player CallFinishDie"));
        Assert.Equal("level start", Run("gameover BackToMenu"));
    }
}
