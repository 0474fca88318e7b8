using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scene that the start builds, the way a user does: through the host's commands.
/// </summary>
static class Play
{
    /// <summary>
    /// A first start, with no saved progress.
    /// </summary>
    public static void Start(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        PlayerState.isThreePow = PlayerState.isExp = PlayerState.isXuyen = false;
        IAPButton.StoreAnswersPaid = false;
        UnityEngine.Random.InitState(seed);
        Scene.Build();
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command.Split(' '));
    }

    public static GameObject Newest(string name)
    {
        return Engine.Objects.LastOrDefault(go => go.name == name);
    }

    public static string Text(string name)
    {
        return Newest(name)?.GetComponent<Text>().text;
    }

    /// <summary>
    /// Drags (by default back and down, so the spear flies up and forward) and returns the spears
    /// that this throw sent flying.
    /// </summary>
    public static List<Rigidbody2D> Throw(string drag = "300 500 100 400")
    {
        var before = Flying();
        Do("drag " + drag, "wait 0.02");
        return Flying().Except(before).ToList();
    }

    static List<Rigidbody2D> Flying()
    {
        return Engine.Objects.Where(go => go.name == "Spear(Clone)" && go.GetComponent<Collider2D>().enabled).Select(go => go.GetComponent<Rigidbody2D>()).ToList();
    }

    public static Transform Child(GameObject parent, string name)
    {
        return Child(parent.transform, name);
    }

    public static Transform Child(Component parent, string name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).name == name)
                return parent.transform.GetChild(i);
        }
        return null;
    }

    /// <summary>
    /// A one-player game with only the enemies that the test spawns: the spawner's object is put away.
    /// </summary>
    public static void PlayAlone()
    {
        Do("click Play");
        Newest("EnemySpawner").SetActive(false);
    }

    /// <summary>
    /// An enemy of one type from the factory, as the spawner asks for it; it wakes on the next frame.
    /// </summary>
    public static GameObject Spawn(EnemyPrefabType type, Action<TurnInfor> chances = null)
    {
        var turn = new TurnInfor
        {
            enemies = new List<EnemyInfor> { new EnemyInfor { type = type, percentExist = 1 } },
            spear = new SpearEnemy(), bow = new BowEnemy(), staff = new StaffEnemy(), sword = new SwordEnemy(),
        };
        chances?.Invoke(turn);
        return EnemyFactory.instance.GetObject(turn);
    }

    /// <summary>
    /// One throw that kills a spear enemy with a head shot, then a bow enemy's arrow in the head.
    /// </summary>
    public static void LoseAfterAKill()
    {
        PlayAlone();
        Spawn(EnemyPrefabType.spear);
        Spawn(EnemyPrefabType.bow);
        Do("wait 1.1");
        Throw();
        Do("hit Spear(Clone) SpearEnemy(Clone)/Head", "hit Arrow(Clone) Player(Clone)/Head");
    }

    public static string Log(Action act)
    {
        var saved = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(saved);
        }
        return log.ToString();
    }
}
