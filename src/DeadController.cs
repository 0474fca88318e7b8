using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The body's parts; SetRigid(false) makes them dynamic so the body falls.
/// </summary>
public class DeadController : MonoBehaviour
{
    public List<Rigidbody2D> rigids;

    public void SetRigid(bool isKinematic)
    {
        foreach (var rigid in rigids)
        {
            rigid.isKinematic = isKinematic;
        }
    }
}
