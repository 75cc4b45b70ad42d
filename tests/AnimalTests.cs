/*
 * Runs the animal behaviours one frame at a time. Chase holds the shared run for the fleeing and
 * charging animals: they stay still until a trigger object appears, play the fire sound once and
 * the run animation, and cause one loss near the goal. The other tests follow the boar until it
 * removes itself, and walk the companion after the player, toward an enemy and back.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class AnimalTests : World
{
    // The animal waits for the trigger, then runs to the goal with the fire sound played once, and
    // the level is lost once, within 5 units of the goal.
    static T Chase<T>(string goalTag, string triggerTag) where T : Component, new()
    {
        restart level = TargetsLevel(1);
        GameObject goal = Add(goalTag, 20);
        T animal = Animal<T>();
        Frames(1);
        // The animal has not moved before any trigger exists.
        Assert.Equal(0, animal.transform.position.z);
        Assert.False(level.LostPanel.activeSelf);
        // A stone thrown or a bullet fired by the player, not in src/.
        Add(triggerTag);
        // Stopping the sound first means the assert below passes only if this frame played it. The
        // second stop then checks that it is not played again.
        level.firesound.Stop();
        Engine.Frame();
        Assert.True(level.firesound.isPlaying);
        Assert.True(animal.GetComponentInChildren<Animation>().IsPlaying("run"));
        level.firesound.Stop();
        Engine.Frame();
        Assert.False(level.firesound.isPlaying);
        Frames(4);
        Assert.True(level.LostPanel.activeSelf);
        // The loss comes within 5 units, and the lower bound leaves room for one last step. The
        // loss sets timeScale to 0, as the level tests assert, which is why 733 restores it.
        Assert.InRange(Vector3.Distance(animal.transform.position, goal.transform.position), 4.7f, 5);
        level.LostPanel.SetActive(false);
        Time.timeScale = 1;
        Frames(1);
        Assert.False(level.LostPanel.activeSelf);
        return animal;
    }

    [Fact]
    public void FleeingAnimal_RunsToTheHiddenPointOnceAStoneExists()
    {
        Chase<FireDetection>("hiddenpoint", "Stone");
    }

    [Fact]
    public void ChargingAnimal_RunsAtThePlayerOnceABulletExists()
    {
        FireDetectandAttack animal = Chase<FireDetectandAttack>("Player", "Bullet");
        // The agent's default speed is 3.5, so the charging animal sets its own.
        Assert.Equal(7, animal.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void EscapingBoar_RemovesItselfAtTheHiddenPointAndTheLevelGoesOn()
    {
        restart1 level = TimedLevel(5, 60);
        Add("hiddenpoint", 20);
        FireDetectionRun boar = Animal<FireDetectionRun>();
        level.firesound.Stop();
        // No trigger object is added here: the sound plays in the boar's first frame.
        Engine.Frame();
        Assert.True(level.firesound.isPlaying);
        level.firesound.Stop();
        Frames(4);
        Assert.False(level.firesound.isPlaying);
        // Object's bool conversion is false once an object is destroyed, so this shows the boar is
        // gone by the hidden point.
        Assert.False(boar);
        Assert.False(level.LostPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Companion_FollowsThePlayerUntilTheEnemyIsNear()
    {
        GameObject player = Add("Player");
        GameObject enemy = Add("human", 100);
        CompanionAI companion = Animal<CompanionAI>(-20);
        companion.Player = player.transform;
        Frames(1);
        Assert.True(companion.animator.GetBool("walking"));
        Frames(5);
        Assert.False(companion.animator.GetBool("walking"));
        // With the player at the origin, the companion that started at z -20 stops within 5 units
        // of it.
        Assert.InRange(companion.transform.position.z, -5, 0);
        enemy.transform.position = new Vector3(0, 0, 30);
        companion.animator.SetBool("walking", true);
        Engine.Frame();
        Assert.True(companion.animator.GetBool("shoot"));
        Assert.True(companion.animator.GetBool("walking"));
        Frames(8);
        Assert.False(companion.animator.GetBool("walking"));
        Assert.True(companion.transform.position.z > 20);
        // The player's weapon, not in src/, removes the enemy: the companion walks back.
        Object.Destroy(enemy);
        Frames(4);
        Assert.True(companion.animator.GetBool("walking"));
        Assert.True(companion.transform.position.z < 20);
    }
}
