/*
 * Drives a spear thrower that uses the shrinking timer and weighted body-part roll of the other
 * enemies, and can optionally patrol up and down. Shoot is a coroutine: it picks a launch angle,
 * turns bodyAbove part of the way toward it, waits one second, then fires the Attack trigger.
 * ShootWeapon then throws using the stored target and angle. OnEndAnimation straightens the torso
 * and shows the weapon again. SetAttribute stores the movement and helmet flags, shows a helmet
 * and reruns SetUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SpearAI : MonoBehaviour
{
    float angle = 0;
    [SerializeField]
    float gravity;
    Vector2 direction;
    float minAngle;
    Vector2 minMaxAngle;
    public Weapon e_Weapon;

    public Transform shootPoint;
    [SerializeField]
    Transform bodyAbove;

    Vector3 headPos, bodyPos, legPos;
    Animator anim;

    public Vector3 keyPoint;

    Vector3 target;

    const string animAttack = "Attack";
    float minX = 0;
    float maxX = 0;
    public Vector2 offset;

    /// <summary>
    /// Same schedule as the mage: intervals of 3.7, 3.4 and 3.1, then 3, with the first attack on
    /// the first frame.
    /// </summary>
    float timeToAttack = 4;
    float maxSpeedAttack = 3;
    float timeToAttackCount;

    public bool isCanMove;
    public float Speed;


    bool isUp = true;
    public EnemyType type;

    Vector2 camSize;

    public bool isHasHelmet1;
    public bool isHasHelmet2;

    public GameObject hat1;
    public GameObject hat2;

    Enemy enemy;
    public GameObject weapon;
    public float[] Percent;

    // Start is called before the first frame update
    void Start()
    {
        camSize = Resolution.screenInWorldPoint;
        anim = GetComponent<Animator>();
        enemy = GetComponent<Enemy>();
        SetUpForEnemy();
    }

    // Update is called once per frame
    void Update()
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


        if (isCanMove)
        {
            Move();
        }
    }


    public void SetAttribute(bool isCanMove=false, bool isHasHelmet1 = false, bool isHasHelmet2 = false)
    {
        this.isCanMove = isCanMove;
        this.isHasHelmet1 = isHasHelmet1;
        this.isHasHelmet2 = isHasHelmet2;
        SetUpForEnemy();
    }

    void SetUpForEnemy()
    {
        // hat1 takes priority, and neither hat is hidden here, so a hat shown earlier stays shown.
        if (isHasHelmet1)
        {
            hat1.SetActive(true);
        }
        else if (isHasHelmet2)
        {
            hat2.SetActive(true);
        }
        SetUp();
    }



    public void SetUp()
    {
        direction = (PlayerController.PlayerPosition - shootPoint.position).normalized;
        if (direction.x < 0)
        {
            // Miss range around the player: offset.x reaches past the player, and offset.y back
            // toward the thrower.
            minX = PlayerController.PlayerPosition.x - offset.x;
            maxX = PlayerController.PlayerPosition.x + offset.y;
        }
        else
        {
            maxX = PlayerController.PlayerPosition.x + offset.x;
            minX = PlayerController.PlayerPosition.x - offset.y;
        }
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
            minMaxAngle = new Vector2(30, 50);
        }
        else
        {
            minMaxAngle = new Vector2(-30, -50);
        }
    }


    public void Attack()
    {

        // The 1..99 roll is compared against the cumulative Percent weights; anything above the
        // three summed weights aims at a random x between minX and maxX at the player's y.
        int percent = Random.Range(1, 100);
        if (percent <= Percent[0])
        {
            ShootTarget(headPos);
            target = headPos;
        }
        else if (percent <= (Percent[1] + Percent[0]))
        {
            ShootTarget(bodyPos);
            target = bodyPos;
        }
        else if (percent <= (Percent[0] + Percent[1] + Percent[2]))
        {
            ShootTarget(legPos);
            target = legPos;
        }
        else
        {
            float xCollRan = Random.Range(minX, maxX);
            target = new Vector3(xCollRan, PlayerController.PlayerPosition.y);
            ShootTarget(target);
        }

    }

    public void ShootTarget(Vector3 target)
    {
        StartCoroutine(Shoot(target));
    }

    IEnumerator WaitRotation(float angle)
    {
        // One Lerp with t 0.5 covers only half the turn; turning from 0 toward 40 degrees, the
        // torso ends at 20.
        bodyAbove.localRotation = Quaternion.Lerp(bodyAbove.localRotation, Quaternion.Euler(0, 0, angle), 0.5f);

        yield return new WaitForSeconds(1);
    }

    IEnumerator Shoot(Vector3 target)
    {
        angle = Random.Range(minMaxAngle.x, minMaxAngle.y);
        // Waiting on the nested coroutine delays the Attack trigger by the one-second pause.
        yield return StartCoroutine(WaitRotation(angle));
        PlayAnim(animAttack);
    }

    public void PlayAnim(string animName)
    {
        anim.enabled = true;
        anim.SetTrigger(animName);
    }
    public void ShootWeapon()
    {
        if (!enemy.isDeath)
        {
            e_Weapon.TargetShoot(shootPoint.position, target, 180 - angle, gravity);
        }
    }

    public void OnEndAnimation()
    {
        // With t 1 the Lerp lands exactly on zero rotation.
        bodyAbove.localRotation = Quaternion.Lerp(bodyAbove.localRotation, Quaternion.Euler(0, 0, 0), 1);
        anim.enabled = false;
        weapon.SetActive(true);
    }

    public void Move()
    {
        // Patrols between 3.5 units below the top and 3.5 units above the bottom of the view.
        // While isUp, it climbs until it passes the top limit. The second check then descends
        // until it passes the bottom limit, which sets isUp again for the next frame.
        if (transform.position.y <= camSize.y - 3.5f && isUp)
        {
            transform.Translate(Vector2.up * Speed * Time.deltaTime);
            isUp = true;
        }
        else
        {
            isUp = false;
        }

        if (transform.position.y >= -camSize.y + 3.5f && !isUp)
        {
            transform.Translate(-Vector2.up * Speed * Time.deltaTime);
            isUp = false;
        }
        else
        {
            isUp = true;
        }
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }
}
