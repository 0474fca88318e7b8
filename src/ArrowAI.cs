using UnityEngine;
/// <summary>
/// Bow enemy: a SpearAI that can carry an apple and one shield, the energy shield before the
/// reflective one.
/// </summary>
public class ArrowAI : SpearAI, IEnemy
{
    public GameObject apple;
    /// <summary>
    /// Energy shield (BlueSpere)
    /// </summary>
    public GameObject shield1;
    /// <summary>
    /// Reflective shield (RedSpere)
    /// </summary>
    public GameObject shield2;

    public void SetAttribute(bool isCanMove = false, bool isHasApple = false, bool isHasShield1 = false, bool isHasShield2 = false)
    {
        apple.SetActive(isHasApple);
        shield1.SetActive(isHasShield1);
        shield2.SetActive(!isHasShield1 && isHasShield2);
        base.SetAttribute(isCanMove);
    }
}
