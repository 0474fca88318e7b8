using UnityEngine;

public class HatInfor : MonoBehaviour, IArmor
{
    public Armor hatName;
    private int health;
    public int maxHealth;
    public Rigidbody2D r2;
    private Transform head;
    public void TakeDamage(Vector2 direction)
    {
        health--;
        if (health <= 0)
        {
            Broken(direction);
        }
    }

    private void Awake()
    {
        head = transform.parent;
    }

    /// <summary>
    /// Health, parent and position are reset on enable so a pooled hat, broken or not, returns
    /// full, still and seated on its parent.
    /// </summary>
    private void OnEnable()
    {
        health = maxHealth;
        transform.parent = head;
        r2.isKinematic = true;
        r2.velocity = Vector2.zero;
        transform.localPosition = (new Vector3(0f, 0f, 0f));
    }

    public void SetHealth(int a)
    {
        maxHealth = a;
        health = maxHealth;
    }

    /// <summary>
    /// Detaching and making the body dynamic lets the hat fly off; y is mirrored so it falls
    /// opposite the hit.
    /// </summary>
    public void Broken(Vector2 direction)
    {
        transform.parent = null;
        r2.isKinematic = false;
        r2.AddForce((new Vector2(direction.x, -direction.y) * 20f));
        r2.rotation = 30f;
    }
    public Armor GetName()
    {
        return hatName;
    }

    /// <summary>
    /// A flying hat is only hidden once it reaches a wall.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {
            gameObject.SetActive(false);
        }
    }
}
