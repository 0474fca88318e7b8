/*
 * Spawns enemies for a turn. GetObject(TurnInfor) draws an enemy type by weighted chance, and a
 * per-type builder then instantiates that type's prefab from pools. The builder places it using
 * the camera half-extents cached in Start, passes the turn's settings to the enemy's AI component
 * and activates it. Every instance is recorded in poolers under its type and parented to the
 * factory, so the new-game and main-menu events can destroy all of them together.
 * GetObject(EnemyPrefabType) instantiates a fresh object on every call; objects in poolers are not
 * handed out again.
 */
using System.Collections.Generic;
using UnityEngine;
using DemoObserver;
public class EnemyFactory : MonoBehaviour , IFactory<EnemyPrefabType>
{
    /// <summary>
    /// The first instance to wake claims this and survives scene loads; any later copy destroys its
    /// own game object.
    /// </summary>
    public static EnemyFactory instance;

    public List<EnemyPool> pools;
    public Dictionary<EnemyPrefabType, List<GameObject>> poolers;
    /// <summary>
    /// World-space half-width and half-height of the camera view, copied from Resolution in Start;
    /// spawn positions are offsets from these.
    /// </summary>
    Vector2 camSize;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        poolers = new Dictionary<EnemyPrefabType, List<GameObject>>();
    }
    private void Start()
    {
        this.RegisterListener(EventID.OnLoadNewGame, (param) => OnLoadNewGame());
        this.RegisterListener(EventID.OnLoadMainMenu,(param)=>OnLoadMainMenu());
        camSize = Resolution.screenInWorldPoint;
    }

    void OnLoadMainMenu()
    {
        // Objects are destroyed inside the loop, but the dictionary is cleared only afterwards,
        // because changing it while enumerating Keys would throw.
        foreach (var type in poolers.Keys)
        {

        foreach (var item in poolers[type])
        {    
            Destroy(item);
        }
        }
        poolers.Clear();
    }

    void OnLoadNewGame()
    {
        foreach (var type in poolers.Keys)
        {

            foreach (var item in poolers[type])
            {
                Destroy(item);
            }
        }
        poolers.Clear();
    }

    public EnemyPrefabType GetEnumType(TurnInfor turn)
    {
        List<EnemyInfor> enemys = turn.enemies;
        // Random.value lies in 0..1, so percentExist values act as fractions added up in list
        // order. With spear 0.5, bow 0.3 and staff 0.2, a roll of 0.65 passes spear's 0.5, lands
        // under 0.8 and yields bow.
        float randomValue = Random.value;
        float CheckPercent = 0;
        
        foreach (EnemyInfor item in enemys)
        {
            CheckPercent += item.percentExist;

            if (randomValue <= CheckPercent)
            {
                return item.type;
            }
        }
        // Reached when the list is empty or the fractions add up to less than the roll.
        return EnemyPrefabType.spear;
    }


    public GameObject GetObject(EnemyPrefabType type)
    {
        GameObject obj = null;
        // Both branches instantiate; this one also creates the type's list first. The object comes
        // back inactive for the caller to configure.
        if (!poolers.ContainsKey(type))
        {
            poolers.Add(type, new List<GameObject>());

            obj = Instantiate(GetPrefab(type));
            poolers[type].Add(obj);
            obj.transform.SetParent(transform);
            obj.SetActive(false);
            return obj;
        }

        obj = Instantiate(GetPrefab(type));
        obj.transform.SetParent(transform);
        obj.SetActive(false);
        poolers[type].Add(obj);
        return obj;
    }


    public GameObject GetObject(TurnInfor turn)
    {
      EnemyPrefabType type= GetEnumType(turn);
        switch (type)
        {
            case EnemyPrefabType.spear:
      
                return GetSpearEnemy(turn);
           
            case EnemyPrefabType.bow:
              
                return GetBowEnemy(turn);
                
            case EnemyPrefabType.staff:

                return GetStaffEnemy(turn);
            case EnemyPrefabType.sword:

                return GetSwordEnemy(turn);
            default:
                break;
        }
        // Any type without a builder case gives null.
        return null;
    }

    /// <summary>
    /// The first pool entry with a matching type wins; no match gives null, which Instantiate in
    /// GetObject then rejects.
    /// </summary>
    public GameObject GetPrefab(EnemyPrefabType type)
    {
        foreach (var pool in pools)
        {
            if (pool.type == type)
            {
                return pool.prefab;
            }
        }
        return null;
    }

    public void ReturnPool(GameObject obj, float time)
    {
    }

    public GameObject GetSpearEnemy(TurnInfor turn)
    {
        // Keeps spawns in the right half of the view, at least 6 units from the right and vertical
        // edges; with camSize (16, 9), x falls in 0..10 and y in -3..3.
        float x = Random.Range(0, camSize.x - 6);
        float y = Random.Range(-camSize.y + 6, camSize.y - 6);
        SpearEnemy infor = turn.spear;
        infor.IsHasHelmet();
        GameObject obj = GetObject(EnemyPrefabType.spear);
        obj.transform.position = new Vector3(x, y);
        SpearAI ai = obj.GetComponent<SpearAI>();
        ai.SetAttribute(infor.isCanMove(), infor.isHasHelmet1,infor.isHasHelmet2);
        // Activation comes last so that the AI's Start, which reruns its setup, sees the
        // attributes just applied.
        obj.SetActive(true);
        return obj;
    }

    public GameObject GetBowEnemy(TurnInfor turn)
    {
        float x = Random.Range(0, camSize.x -6);
        float y = Random.Range(-camSize.y +6, camSize.y - 6);
        BowEnemy infor = turn.bow;
      infor.IsHasShield();
        GameObject obj = GetObject(EnemyPrefabType.bow);
        obj.transform.position = new Vector3(x, y);
        ArrowAI ai = obj.GetComponent<ArrowAI>();
        ai.SetAttribute(infor.isCanMove(), infor.isHasApple(), infor.isHasShield1, infor.isHasShield2);
        obj.SetActive(true);
     return obj;
    }

    public GameObject GetStaffEnemy(TurnInfor turn)
    {
        float x = Random.Range(0, camSize.x - 6);
        float y = Random.Range(-camSize.y + 6, camSize.y - 6);
        StaffEnemy infor = turn.staff;
        infor.Check();
        GameObject obj = GetObject(EnemyPrefabType.staff);
        MageAI ai = obj.GetComponent<MageAI>();
        obj.transform.position = new Vector3(x, y);
        // Switches the MageAI component on before activation so it updates even if it was
        // disabled.
        ai.enabled = true;
        ai.SetAttribute(infor.isCanTeleport, infor.isHasShield, infor.isTwoBall);
        obj.SetActive(true);
        return obj;
    }

    public GameObject GetSwordEnemy(TurnInfor turn)
    {
        SwordEnemy infor = turn.sword;
        infor.Check();
        GameObject obj = GetObject(EnemyPrefabType.sword); 
        // Swords start 1 unit past the right edge and 6 units above the bottom, and SwordAI walks
        // them in from there.
        obj.transform.position = new Vector3(camSize.x + 1, -camSize.y + 6, 0);
        SwordAI sAi = obj.GetComponent<SwordAI>();
        sAi.SetAttribute(infor.isHasArmor1, infor.isHasArmor2);
        obj.SetActive(true);
        return obj;
    }
   
}
