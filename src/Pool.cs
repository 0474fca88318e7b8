/*
 * Inspector entries pairing a prefab with a type; EnemyFactory.GetPrefab searches the EnemyPool
 * list for the requested type.
 */
using UnityEngine;

[System.Serializable]
public class EnemyPool
{
    public GameObject prefab;
    public EnemyPrefabType type;
}

[System.Serializable]
public class HatPool
{
    public GameObject prefab; 
}


[System.Serializable]
public class WeaponPool
{
    public GameObject prefab;
    public WeaponType type;
}


[System.Serializable]
public class ShieldPool {
    public GameObject prefab;
    
}
