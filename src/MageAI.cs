/*
 * Drives a staff enemy that throws at the player on a shrinking timer and, when enabled, blinks
 * between two spots. Attack rolls which cached player part to aim at, and Shoot picks a launch
 * angle and fires the Attack trigger. The projectile leaves in ShootWeapon, which reads the stored
 * target and angle. SetAttribute picks one of four staff models and reruns SetUp, which caches the
 * player's part positions and the aiming ranges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MageAI : MonoBehaviour
{
    float angle = 0;
    [SerializeField]
    float gravity;
    Vector2 direction;
    float minAngle;
    Vector2 minMaxAngle;
    public Weapon e_Weapon;

    Vector3 headPos, bodyPos, legPos;

    public Transform shootPoint;

    Vector3 target;
    float minX=0;
    float maxX = 0;
    public Vector2 offset;
    /// <summary>
    /// Seconds between attacks. Each attack subtracts 0.3, down to maxSpeedAttack, giving intervals
    /// of 3.7, 3.4 and 3.1, then 3 from then on.
    /// </summary>
    float timeToAttack = 4;
    float maxSpeedAttack = 3;
    /// <summary>
    /// Starts at zero, so the first Update attacks immediately.
    /// </summary>
    float timeToAttackCount;

    public EnemyType type;
    public bool isCanTelePort;
    public bool isHasShield;
    public bool isTwoBall;
    Vector2 camSize;
    Vector3 lastPostion;

    public GameObject shield;
    public float blindTime;
    float blindTimeCount;
    public GameObject teleportAnim;

    Animator anim;
    const string animAttack = "Attack";

    public List<GameObject> staffs;
    Enemy enemy;
    /// <summary>
    /// Cumulative weights for head, body and leg on a 1..99 roll; at least three entries are
    /// required.
    /// </summary>
    public float[] Percent;
    // Start is called before the first frame update
    void Start()
    {
        // The first blink happens one second after Start.
        blindTimeCount = (1);
        // Captured on activation, after the factory has placed the enemy, so this is the spawn
        // point the blink returns to.
        lastPostion = transform.position;
        camSize = Resolution.screenInWorldPoint;
        anim = GetComponent<Animator>();
        enemy = GetComponent<Enemy>(); 
        SetUp();
    }

    // Update is called once per frame
    void Update()
    {   
        if (timeToAttackCount<=0)
        {
            Attack();
            timeToAttack -= 0.3f;
            if (timeToAttack<=maxSpeedAttack)
            {
                timeToAttack = maxSpeedAttack;
            }
            timeToAttackCount = timeToAttack;   
        }
        else
        {
            timeToAttackCount -= Time.deltaTime;
        }       
        if (isCanTelePort)
        {
            Move();
        }
    }

    public void SetAttribute(bool isCanTeleport = false, bool isHasShield = false, bool isTwoBall=false)
    {
        this.isCanTelePort = isCanTeleport;
        this.isHasShield = isHasShield;
        this.isTwoBall = isTwoBall;
        // One staff model is shown by priority: teleport beats shield, and shield beats two balls.
        // The staffs list needs four entries.
        if (!isCanTeleport && !isHasShield && !isTwoBall)
        {
            staffs[0].SetActive(true);
        }
        else if (isCanTeleport)
        {
            staffs[0].SetActive(false);
            staffs[1].SetActive(true);
        }
        else if (isHasShield)
        {
            staffs[0].SetActive(false);
            staffs[1].SetActive(false);
            staffs[2].SetActive(true);
        }
        else
        {
            staffs[0].SetActive(false);
            staffs[1].SetActive(false);
            staffs[2].SetActive(false);
            staffs[3].SetActive(true);
        }
        SetUp();
    }

    IEnumerator StartShield()
    {
        yield return new WaitForSeconds(0.1f);
        shield.SetActive(true);
    }

    public void SetUp()
    {
        direction = (PlayerController.PlayerPosition - shootPoint.position).normalized;
        if (isHasShield)
        {
            shield.SetActive(true);
        }
        // offset.x is how far past the player the miss range reaches, and offset.y how far it
        // reaches back toward the shooter. With the player at x 0 to the left and offset (3, 2),
        // the range is -3..2.
        if (direction.x < 0)
        {
            minX = PlayerController.PlayerPosition.x - offset.x;
            maxX = PlayerController.PlayerPosition.x + offset.y;
        }
        else
        {
            maxX = PlayerController.PlayerPosition.x + offset.x;
            minX = PlayerController.PlayerPosition.x - offset.y;
        }
        minAngle = -Vector2.SignedAngle(direction, Vector2.right);
        SetMinMaxAngle(direction);
        // These positions are snapshots, so the mage keeps aiming at where the player's parts were
        // at setup.
        headPos = PlayerController.instance.head.position;
        bodyPos = PlayerController.instance.body.position;
        legPos = PlayerController.instance.leg.position;
    }

    public void SetMinMaxAngle(Vector2 direction)
    {
        minAngle = -Vector2.SignedAngle(direction, Vector2.right);
        if (direction.x < 0)
        {
            // A player to the left gives 30..50 degrees, and one to the right the mirrored
            // -30..-50; ShootWeapon launches at 180 minus the pick.
            minMaxAngle = new Vector2(30, 50);
        }
        else
        {
            minMaxAngle = new Vector2(-30, -50);
        }
    }


    public void Attack()
    {

        // Integer Random.Range excludes 100, so percent is 1..99. With Percent {20, 30, 30}, rolls
        // of 1-20 aim at the head, 21-50 the body, 51-80 the legs, and 81-99 a random x at the
        // player's y.
        int percent = Random.Range(1, 100);
        if (percent<=Percent[0])
        {
            ShootTarget(headPos);
            // Setting target after ShootTarget still works, because the shot is launched later in
            // ShootWeapon, which reads this field.
            target = headPos;
            Debug.Log("Head Shot");
        }
        else if (percent<=(Percent[1]+Percent[0]))
        {
            ShootTarget(bodyPos);
            target = bodyPos;
            Debug.Log("Body Shot");
        }
        else if (percent <= (Percent[0] + Percent[1] + Percent[2]))
        {
            ShootTarget(legPos);
            target = legPos;
            Debug.Log("Leg Shot");
        }
        else
        {
            float xCollRan = Random.Range(minX, maxX);
            target = new Vector3(xCollRan, PlayerController.PlayerPosition.y);
            Vector2 directionCount = target - transform.position;
            ShootTarget(target);
        }
        

        
    }

    public void ShootTarget(Vector3 target)
    {
        Shoot(target);
    }

    void Shoot(Vector3 target)
    {
        angle = Random.Range(minMaxAngle.x, minMaxAngle.y);
        PlayAnim(animAttack);
    }

    public void PlayAnim(string animName)
    {
        // OnEndAnimation switches the animator off after each attack, so it must be re-enabled
        // before triggering.
        anim.enabled = true;
        anim.SetTrigger(animName);
    }
    public void ShootWeapon()
    {
        if (!enemy.isDeath)
        {
            if (!isTwoBall)
            {
                e_Weapon.TargetShoot(shootPoint.position, target, 180 - angle, gravity);
            }
            else
            {
                e_Weapon.TargetShoot(shootPoint.position, target, 180 - angle, gravity);
                // The second projectile aims 5 units left of the first target.
                e_Weapon.TargetShoot(shootPoint.position, target - new Vector3(5, 0), 180 - angle, gravity);
            }
        }
    }

    public void Move()
    {
        if (isCanTelePort)
        {
            if (blindTimeCount<=0)
            {
                GameObject obj=Instantiate(teleportAnim, transform.position, transform.rotation);
                Destroy(obj, 0.5f);
                // Alternates: when away from the spawn point it returns there, and when at the
                // spawn point it jumps to a new random spot.
                if (transform.position != lastPostion)
                {
                    transform.position = lastPostion;
                }
                else
                {
                    transform.position = GetNextPostion();
                }   
                blindTimeCount = blindTime;
            }
            else
            {
                blindTimeCount -= Time.deltaTime;
            }
        }
    }
    public void OnEndAnimation()
    {
        anim.enabled = false;
    }

    Vector2 GetNextPostion()
    {
        float xx = Random.Range(0f, 3f);
        float yy = Random.Range(5f, 6f);
        // Moves 0..3 right and 5..6 up from the spawn position; the Vector2 cast drops z to 0.
        return (Vector2)(transform.position + new Vector3(xx, yy));
    }


    private void OnDestroy()
    {
        CancelInvoke();
    }
}
