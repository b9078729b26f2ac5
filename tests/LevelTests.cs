/*
 * Plays levels of the GamePlay scene through the start program's commands and checks how
 * GameManager and the scene's scripts react. The tests cover level setup and the countdown,
 * reaching the goal, hits and death, switching between robot, car and horse, pause and the scene
 * buttons, enemy patrol and chase, and a fading light and a spawner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelTwoStartsOnItsOwnSpawnPointWithItsGoalAndTimeBehindTheObjectivePanel()
    {
        var game = Play(2);
        // Level n uses index n - 1, so level 2 turns on Levels[1] and DestinationPoints[1];
        // Panels[4] is the objective panel that Play leaves showing.
        Assert.True(game.Levels[1].activeSelf && game.DestinationPoints[1].activeSelf && game.Panels[4].activeSelf);
        Assert.False(game.Levels[0].activeSelf || game.DestinationPoints[0].activeSelf);
        Assert.Equal(game.PlayerPostion[1].transform.position, game.Player[0].transform.position);
        // The countdown text stays blank while the objective panel shows; three seconds later the
        // panel has closed and the timer is running.
        Assert.Equal("", game.Timer.text);
        Do("wait 3");
        Assert.False(game.Panels[4].activeSelf);
        Assert.Equal("01:29", game.Timer.text);
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevelAtZero()
    {
        var game = Play(1);
        Do("wait 3");
        Assert.Equal("00:59", game.Timer.text);
        // Starting from 00:59, the fail panel, Panels[1], is still hidden after 59 seconds and
        // shows a second later, with the timer at 00:00.
        Do("wait 59");
        Assert.False(game.Panels[1].activeSelf);
        Do("wait 1");
        Assert.True(game.Panels[1].activeSelf);
        Assert.Equal("00:00", game.Timer.text);
    }

    [Fact]
    public void ReachingTheGoalCompletesAndUnlocksOnlyAfterTheNewestLevel()
    {
        var game = Play(1);
        // The level 1 goal lies between z 194 and 196: at 194 the completion panel, Panels[0],
        // stays hidden.
        Do("wait 3", "move Robot 0 0 194");
        Assert.False(game.Panels[0].activeSelf);
        Do("move Robot 0 0 196");
        Assert.True(game.Panels[0].activeSelf);
        // Level_Comp goes from the first-run 2 to 3; as the level select shows, Level_Comp n
        // unlocks levels 1 to n - 1.
        Assert.Equal(3, PlayerPrefs.GetInt("Level_Comp"));

        // Retry brings a new GameManager; completing level 1 again leaves Level_Comp at 3, since
        // level 1 is no longer the newest.
        Do("click GameManager.BtnAction Retry", "wait 3.5", "move Robot 0 0 196");
        Assert.True(Active<GameManager>().Panels[0].activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Level_Comp"));
    }

    [Fact]
    public void EnemyAndBeamHitsCostHealthAndTheLevelFailsBelowOne()
    {
        var game = Play(1);
        Do("wait 3", "hit Enemy Robot");
        Assert.Equal(80, game.HealthSlider.value);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        var enemy = GameObject.Find("Enemy");
        // The hit enemy stops patrolling and chasing at once, and is destroyed between 0.4 and 0.6
        // s later.
        Assert.False(enemy.GetComponent<MovetoWayPoint>().enabled || enemy.GetComponent<NavMeshAgent>().enabled);
        Do("wait 0.4");
        Assert.True(enemy);
        Do("wait 0.2");
        Assert.False(enemy);

        var marine = GameObject.Find("marine2");
        Do("hit marine2 Beam");
        Assert.Equal(80, game.HealthSlider.value);
        Assert.True(marine.GetComponent<Animation>().IsPlaying("death2"));
        Assert.False(marine.GetComponent<RobotMovementController>().enabled);

        for (var hit = 0; hit < 7; hit++)
        {
            Assert.False(game.Panels[1].activeSelf);
            Do("hit Robot Beam");
        }
        // Each beam on the robot costs 10: seven take 80 down to 10, and the eighth reaches 0,
        // below one, which fails the level and plays death4.
        Assert.Equal(10, game.HealthSlider.value);
        Do("hit Robot Beam");
        Assert.True(game.Panels[1].activeSelf);
        Assert.True(game.Player[0].GetComponent<Animation>().IsPlaying("death4"));
    }

    [Fact]
    public void TransformingCarriesPositionAndRotationAndSwapsControlsAndTheChasedForm()
    {
        var game = Play(1);
        var turned = new Quaternion(0, 1, 0, 0);
        game.Player[0].transform.rotation = turned;
        // Each transform puts the next form where the last one stood, with its rotation, and swaps
        // in that form's canvas and buttons.
        Do("move Robot 5 0 7", "click GameManager.TransformIntoCar");
        Assert.False(game.Player[0].activeSelf);
        Assert.Equal(new Vector3(5, 0, 7), game.Player[1].transform.position);
        Assert.Equal(turned, game.Player[1].transform.rotation);
        Assert.True(game.CarCanvas.activeSelf && game.CarShootBtn.activeSelf && game.CarToHorse.gameObject.activeSelf);
        Assert.False(game.RobotCanvas.activeSelf || game.RobotShootBtn.activeSelf || game.RobotToCar.gameObject.activeSelf);
        Assert.Equal(1, MovetoWayPoint.playerindex);

        Do("move Car 9 0 9", "click GameManager.TransformIntoHorse");
        Assert.False(game.Player[1].activeSelf);
        Assert.Equal(new Vector3(9, 0, 9), game.Player[2].transform.position);
        Assert.True(game.RobotCanvas.activeSelf && game.HorseShootBtn.activeSelf && game.HorseToRobot.gameObject.activeSelf);
        Assert.False(game.CarCanvas.activeSelf || game.CarShootBtn.activeSelf || game.RobotJumpBtn.activeSelf);
        Assert.Equal(2, MovetoWayPoint.playerindex);

        Do("move Horse 3 0 3", "click GameManager.TransformIntoRobot");
        Assert.False(game.Player[2].activeSelf);
        Assert.Equal(new Vector3(3, 0, 3), game.Player[0].transform.position);
        Assert.Equal(turned, game.Player[0].transform.rotation);
        Assert.True(game.RobotShootBtn.activeSelf && game.RobotJumpBtn.activeSelf && game.RobotToCar.gameObject.activeSelf);
        Assert.False(game.HorseShootBtn.activeSelf || game.HorseToRobot.gameObject.activeSelf || game.CarCamera.activeSelf);
        Assert.Equal(0, MovetoWayPoint.playerindex);
        Assert.Equal(1, PlayerPrefs.GetInt("Robot"));
    }

    [Fact]
    public void PauseFreezesTheTimerUntilResumeAndTheMenuButtonsLoadTheirScenes()
    {
        var game = Play(1);
        Do("wait 3", "click GameManager.BtnAction Pause");
        Assert.True(game.Panels[2].activeSelf);
        // Pause sets Time.timeScale to 0, which freezes the countdown until Resume.
        Assert.Equal(0, Time.timeScale);
        var frozen = game.Timer.text;
        Do("wait 2");
        Assert.Equal(frozen, game.Timer.text);
        Do("click GameManager.BtnAction Resume", "wait 2");
        Assert.False(game.Panels[2].activeSelf);
        Assert.True(game.Hud.activeSelf);
        Assert.NotEqual(frozen, game.Timer.text);
        // Resume restores the HUD with the active form's controls: the car canvas for the car, the
        // joystick canvas for the horse.
        Do("click GameManager.TransformIntoCar", "click GameManager.BtnAction Pause", "click GameManager.BtnAction Resume");
        Assert.True(game.Hud.activeSelf && game.CarCanvas.activeSelf);
        Do("click GameManager.TransformIntoHorse", "click GameManager.BtnAction Pause", "click GameManager.BtnAction Resume");
        Assert.True(game.Hud.activeSelf && game.canvesJoystic.activeSelf);
        Assert.False(game.CarCanvas.activeSelf);

        Do("click GameManager.BtnAction Next");
        Assert.True(game.Panels[5].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Level Number"));
        // Next shows the loading panel, Panels[5], saves level 2 and replaces the scene between
        // 5.8 and 6.1 s later; the destroyed GameManager then tests false.
        Do("wait 5.8");
        Assert.True(game);
        Do("wait 0.3");
        Assert.False(game);
        game = Active<GameManager>();
        Assert.True(game.Levels[1].activeSelf);

        Do("click GameManager.BtnAction Retry", "wait 0.1");
        Assert.False(game);
        Assert.True(Active<GameManager>().Levels[1].activeSelf);

        Do("click GameManager.BtnAction Pause", "click GameManager.BtnAction MainMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EnemiesPatrolTheirWaypointsAndChaseTheActiveForm()
    {
        var game = Play(1);
        var enemy = GameObject.Find("Enemy").GetComponent<NavMeshAgent>();
        var traffic = GameObject.Find("TrafficCar").GetComponent<NavMeshAgent>();
        var marine = GameObject.Find("marine2").GetComponent<NavMeshAgent>();
        // Both agents start toward their first waypoints; within 12 s the traffic car has moved on
        // twice, within 24 s the enemy once, while marine2 follows the robot.
        Assert.Equal(new Vector3(-40, 0, 100), enemy.destination);
        Assert.Equal(new Vector3(-100, 0, 20), traffic.destination);
        Do("wait 6");
        Assert.Equal(new Vector3(-80, 0, 20), traffic.destination);
        Do("wait 6");
        Assert.Equal(new Vector3(-100, 0, 0), traffic.destination);
        Do("wait 12");
        Assert.Equal(new Vector3(40, 0, 100), enemy.destination);
        Assert.Equal(game.Player[0].transform.position, marine.destination);

        Do("click GameManager.TransformIntoCar", "move Car -30 0 80");
        Assert.Equal(new Vector3(-30, 0, 80), enemy.destination);
        Assert.Equal(new Vector3(-30, 0, 80), marine.destination);
        // Chasing follows the active form, here the car; once it is moved to (30, 0, -60), the
        // enemy drops it and heads back to its waypoint.
        Do("move Car 30 0 -60");
        Assert.Equal(new Vector3(40, 0, 100), enemy.destination);
    }

    [Fact]
    public void TheLightFadesAfterItsDelayAndTheSpawnerRenewsItsPrefab()
    {
        Do("wait 6");
        // GamePlay is loaded straight from the menu, with no level chosen, to reach its light and
        // spawner.
        SceneManager.LoadScene("GamePlay");
        Do("wait 0.4");
        var light = Active<Light>();
        var spark = GameObject.Find("Spark(Clone)");
        Assert.Equal(2, light.intensity);
        Assert.Equal(new Vector3(0, 0, -50), spark.transform.position);
        Do("wait 1");
        // The light starts at 2, is near 1 a second later and reaches 0 by 2.9 s after the load,
        // where it stays.
        Assert.InRange(light.intensity, 0.9f, 1.2f);
        Do("wait 1.5");
        Assert.Equal(0, light.intensity);
        Do("wait 2");
        Assert.Equal(0, light.intensity);
        Assert.False(spark);
        Assert.NotNull(GameObject.Find("Spark(Clone)"));
    }
}
