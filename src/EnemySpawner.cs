using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DemoObserver;

/// <summary>
/// Spawns the enemies of a one-player game turn by turn through EnemyFactory, and stays on the
/// last turn; the player's death or the main menu stops it.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public List<TurnInfor> turns;
    // Use this for initialization
    void Start()
    {
        this.RegisterListener(EventID.OnLoadNewGame, (param) => OnLoadNewGame());
        this.RegisterListener(EventID.OnLoadMainMenu, (param) => StopAllCoroutines());
        this.RegisterListener(EventID.OnPlayerDead, (param) => StopAllCoroutines());
    }
    void OnLoadNewGame()
    {
        StopAllCoroutines();
        StartCoroutine(IESpawnEnemy());
    }
    IEnumerator IESpawnEnemy()
    {
        int index = 0;
        while (true)
        {
            TurnInfor turn = turns[index];
            // Each enemy of the turn comes minTime to maxTime seconds after the one before.
            for (int i = 0; i < turn.enemyCount; i++)
            {
                yield return new WaitForSeconds(Random.Range(turn.minTime, turn.maxTime));
                EnemyFactory.instance.GetObject(turn);
            }
            if (index < turns.Count - 1)
            {
                index++;
            }
        }
    }
}
