/*
 * Counts hits on two health pools. Head hits lower aboveHealth, while body and leg hits both lower
 * belowHealth. When either pool reaches zero, isDeath is set and every callback added through
 * RegisterAction runs. SetHealth refills both pools and clears isDeath; entering a trigger tagged
 * "Wall" deactivates the object.
 */
using UnityEngine;
using System;
public class Entity : MonoBehaviour , IHealth
{
    public int aboveHealth;
    public int belowHealth;

    public bool isDeath;
    /// <summary>
    /// Multicast delegate; RegisterAction only adds, so registering the same action twice makes it
    /// run twice per death.
    /// </summary>
    public Action OnDead;

    public void SetHealth(int ab, int below)
    {
        this.aboveHealth = ab;
        this.belowHealth = below;
        isDeath = false;
    }

    public void TakeDamage(Vector3 direction)
    {
    }

    public void RegisterAction(Action ac)
    {
        OnDead += ac;
    }
    public void TakeDamage(BodyType type)
    {

            switch (type)
            {
                case BodyType.Head:
                    DamageHead();
                    break;
                case BodyType.Body:
                    DamageBody();
                    break;
                case BodyType.Leg:
                    DamageLeg();
                    break;
                default:
                    break;
            }
        
    }



    public void AddForce(Vector3 direction)
    {
    }

    public void AddHat(GameObject hat)
    {
        
    }

    public void AddShield(GameObject shield)
    {
        
    }

    public virtual void DamageBody()
    {
        belowHealth--;
        // Checked with <= 0, so a pool that SetHealth left at 0 or below dies on the first hit.
        if (belowHealth <= 0)
        {

            Dead();
        }
    }

    public virtual void DamageHead()
    {
        aboveHealth--;
        if (aboveHealth <= 0)
        {
            Dead();
        }
    }

    public virtual void DamageLeg()
    {
        belowHealth--;
        if (belowHealth <= 0)
        {
            Dead();
        }
    }
    public virtual void Dead()
    {
        isDeath = true;
        // With no subscribers the delegate is null, and invoking it would throw.
        if (OnDead!=null)
        {

        OnDead.Invoke();
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.CompareTo("Wall") == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
