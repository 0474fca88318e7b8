/*
 * Drives a sword enemy that walks toward the player until it is 12 units away horizontally, then
 * stands and attacks. Move runs each frame while the enemy is not idle, walking in the direction
 * cached by SetUp. Arrival disables the animator, sets isIdle and attacks once; after that,
 * Update's timer repeats attacks on the shrinking interval. ShootWeapon sends shots straight at
 * the stored target. SetAttribute picks one of two armor sets, each a hat and a shield.
 */
using UnityEngine;
public class SwordAI : MonoBehaviour
{
    float angle = 0;
    [SerializeField]
    float gravity;
    Vector2 direction;
    float minAngle;
    Vector2 minMaxAngle;
    public Weapon e_Weapon;

    public Transform shootPoint;

    Vector3 headPos, bodyPos, legPos;

    Vector3 target;

    float timeToAttack = 4;
    float maxSpeedAttack = 3;
    float timeToAttackCount;

    public bool isCanMove;
    public float Speed;

    public EnemyType type;
    Vector2 camSize;

    /// <summary>
    /// Stays true once set, so the enemy does not walk again after arriving.
    /// </summary>
    bool isIdle;

    bool isHasArmor1;
    bool isHasArmor2;

    const string animAttack = "Attack";
    const string animWalk = "IsWalk";


    [Space(1)]
    public GameObject hat1;
    [Space(1)]
    public GameObject hat2;
    [Space(1)]
    public GameObject shield1;
    [Space(1)]
    public GameObject shield2;

    Enemy enemy;
    public GameObject weapon;
    /// <summary>
    /// Cumulative weights for head, body and leg on a 1..99 roll.
    /// </summary>
    public float[] Percent;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        enemy = GetComponent<Enemy>();
        camSize = Resolution.screenInWorldPoint;
        SetUp();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        // The attack timer runs only once the enemy stands still.
        if (isIdle)
        {
            if (timeToAttackCount <= 0)
            {
                Attack();
                timeToAttack -= 0.3f;
                if (timeToAttack <= maxSpeedAttack)
                {
                    timeToAttack = maxSpeedAttack;
                }
                timeToAttackCount = timeToAttack;
            }
            else
            {
                timeToAttackCount -= Time.deltaTime;
            }
        }
       
    }

    public void SetAttribute(bool isHasArmor1 = false, bool isHasArmor2 = false)
    {
        
        this.isHasArmor1 = isHasArmor1;
        this.isHasArmor2 = isHasArmor2;
        SetUpForEnemy();
    }

    void SetUpForEnemy()
    {
        // The sets are exclusive: armor1 wins if both flags are true, and with neither, all four
        // pieces are hidden.
        if (isHasArmor1)
        {
            hat1.SetActive(true);
            shield1.SetActive(true);
            hat2.SetActive(false);
            shield2.SetActive(false);
        }
        else if (isHasArmor2)
        {
            hat2.SetActive(true);
            shield2.SetActive(true);
            hat1.SetActive(false);
            shield1.SetActive(false);
        }
        else
        {
            hat1.SetActive(false);
            shield1.SetActive(false);
            hat2.SetActive(false);
            shield2.SetActive(false);
        }
        SetUp();
    }



    public void SetUp()
    {
        // Computed at setup only, so the walking side is fixed for this enemy's life.
        direction = (PlayerController.PlayerPosition - shootPoint.position).normalized;
        minAngle = -Vector2.SignedAngle(direction, Vector2.right);
        SetMinMaxAngle(direction);
        headPos = PlayerController.instance.head.position;
        bodyPos = PlayerController.instance.body.position;
        legPos = PlayerController.instance.leg.position;
    }

    public void SetMinMaxAngle(Vector2 direction)
    {
        minAngle = -Vector2.SignedAngle(direction, Vector2.right);
        if (direction.x < 0)
        {
            minMaxAngle = new Vector2(55, 70);
        }
        else
        {
            minMaxAngle = new Vector2(-55, -70);
        }
    }


    public void Attack()
    {
        
        // A roll above the three summed weights, such as 90 with Percent {20, 30, 30}, fires
        // nothing and keeps the previous target.
        int percent = Random.Range(1, 100);
        if (percent <= Percent[0])
        {
            ShootTarget(headPos);
            target = headPos;
            Debug.Log("Head Shot");
        }
        else if (percent <= (Percent[1] + Percent[0]))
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
    }

    public void ShootTarget(Vector3 target)
    {
        Shoot(target);
    }

    void Shoot(Vector3 target)
    {
        angle = Random.Range(minMaxAngle.x, minMaxAngle.y);
        // Only triggers the animation; the shot itself comes from ShootWeapon.
        PlayAnim(animAttack);
    }

    public void PlayAnim(string animName)
    {
        anim.enabled = true;
        anim.SetTrigger(animName);
    }


    


    public void OnEndAnimation()
    {
        anim.enabled = false;
        weapon.SetActive(true);
    }

    public void ShootWeapon()
    {
        if (!enemy.isDeath)
        {
            // Fires a straight shot from shootPoint to the stored target, skipped once
            // enemy.isDeath is set.
            e_Weapon.StraightShoot(shootPoint.position, target);
        }
    }

    public void Move()
    {
        if (!isIdle)
        {
            if (direction.x < 0)
            {
                // Re-enabled on every walking frame so the walk animation keeps playing.
                anim.enabled = true;
                anim.SetBool(animWalk, true);
                // With the player on the left, the sword walks left while it is at least 12 units
                // to the player's right; with the player at x 0, the walk stops once x drops below
                // 12.
                if (transform.position.x >= PlayerController.PlayerPosition.x + 12)
                {
                    transform.Translate((-Vector2.right) * Speed * Time.deltaTime);
                }
                else
                {
                    anim.enabled = false;
                    isIdle = true;
                    anim.SetBool(animWalk, false);
                    Attack();
                }
            }
            else
            {
                anim.enabled = true;
                anim.SetBool(animWalk, true);
                // Mirror case: the sword walks right until it is within 12 units to the left of
                // the player.
                if (transform.position.x<=PlayerController.PlayerPosition.x-12)
                {
                    transform.Translate((Vector2.right) * Speed * Time.deltaTime);
                }
                else
                {
                    anim.enabled = false;
                    isIdle = true;
                    anim.SetBool(animWalk, false);
                    Attack();
                }
            }
        }
        
    }


    private void OnDestroy()
    {
        CancelInvoke();
    }
}
