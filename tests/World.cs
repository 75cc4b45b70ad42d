using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The engine's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Places objects as a scene would and runs frames; every test starts from an empty world.
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    protected static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.Step); i++)
            Engine.Frame();
    }

    // Adds the scene to the build settings, loads it and runs its first frame.
    protected static void Load(string name, Action build)
    {
        Engine.AddScene(name, build);
        Application.LoadLevel(name);
        Engine.Frame();
        Engine.Frame();
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Add(string tag = "Untagged", float z = 0)
    {
        GameObject gameObject = new GameObject(tag) { tag = tag };
        gameObject.transform.position = new Vector3(0, 0, z);
        return gameObject;
    }

    protected static GameObject Panel(bool active)
    {
        GameObject panel = Add();
        panel.SetActive(active);
        return panel;
    }

    protected static Text Label()
    {
        return Add().AddComponent<Text>();
    }

    protected static AudioSource Playing()
    {
        AudioSource sound = Add().AddComponent<AudioSource>();
        sound.Play();
        return sound;
    }

    // A level controller on the "status" object with its Inspector values: playing sounds, texts,
    // and panels of which MainGui and Loading are shown.
    static T Level<T>() where T : Component, new()
    {
        T level = Add("status").AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(level, Playing());
            else if (field.FieldType == typeof(Text))
                field.SetValue(level, Label());
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(level, Panel(field.Name == "MainGui" || field.Name == "Loading"));
        return level;
    }

    protected static restart TargetsLevel(int targetCounter)
    {
        restart level = Level<restart>();
        level.TargetCounter = targetCounter;
        return level;
    }

    protected static restart1 TimedLevel(int targetCounter, float timeLeft)
    {
        restart1 level = Level<restart1>();
        level.TargetCounter = targetCounter;
        level.timeLeft = timeLeft;
        return level;
    }

    // An animal with its agent and, on a child model, its animation.
    protected static T Animal<T>(float z = 0) where T : Component, new()
    {
        GameObject animal = Add("Untagged", z);
        animal.AddComponent<NavMeshAgent>();
        animal.AddComponent<Animator>();
        Add().AddComponent<Animation>().transform.SetParent(animal.transform);
        return animal.AddComponent<T>();
    }
}
