using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Exploded body: each part is pushed away with a random force.
/// </summary>
public class BodyPart : MonoBehaviour
{
    public List<Rigidbody2D> parts;
    public float force;

    public void SetUpBody()
    {
        foreach (var part in parts)
        {
            part.isKinematic = false;
            part.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * force);
        }
    }
}
