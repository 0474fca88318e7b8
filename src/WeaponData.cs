using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boosters are looked up by list position (WeaponManager.GetBooster).
/// </summary>
[CreateAssetMenu(fileName = "Booster",menuName ="Weapon/Booster")]
public class PlayerBooster : ScriptableObject
{
    public List<Booster> boosters;
}

/// <summary>
/// Helmets are looked up by their number field, and an unknown number falls back to the first
/// entry.
/// </summary>
[CreateAssetMenu(fileName = "Helmet", menuName = "Weapon/Helmet")]
public class PlayerHelmet : ScriptableObject
{
    public List<Helmet> hats;
}

/// <summary>
/// Spears are looked up by their number field, and an unknown number falls back to the first entry.
/// </summary>
[CreateAssetMenu(fileName = "Spear", menuName = "Weapon/Spear")]
public class PlayerSpear : ScriptableObject
{
    public List<Spear> spears;
}

[System.Serializable]
public class Spear
{
    /// <summary>
    /// Số thứ tự thương
    /// </summary>
    public int number;

    /// <summary>
    /// tên thương
    /// </summary>
    public string spearName;

    /// <summary>
    /// mô tả
    /// </summary>
    public string description;

    /// <summary>
    /// hình ảnh thương
    /// </summary>
    public Sprite icon;

    /// <summary>
    /// Kiểu tiền
    /// </summary>
    public CostType costType;

    /// <summary>
    /// Giá tiền
    /// </summary>
    public int cost;

    /// <summary>
    /// Bullet.OnEnable puts spear1 and spear2 on the renderers of the same names and spear3 on the
    /// main renderer.
    /// </summary>
    public Sprite spear1;
    public Sprite spear2;
    public Sprite spear3;
}

[System.Serializable]
public class Helmet
{
    /// <summary>
    /// Số thứ tự mũ
    /// </summary>
    public int number;

    /// <summary>
    /// hình ảnh nón
    /// </summary>
    public Sprite helmetImage;

    /// <summary>
    /// Tên món đồ
    /// </summary>
    public string helmetName;

    /// <summary>
    /// thông tin món đồ
    /// </summary>
    public string description;

    /// <summary>
    ///  đánh chết tượng bao phát
    /// </summary>
    public int blockCount;

    /// <summary>
    /// Kiểu tiền
    /// </summary>
    public CostType costType;

    /// <summary>
    /// Giá tiền khi mua trong game
    /// </summary>
    public int cost;
}

/// <summary>
/// Unlike Spear and Helmet, the number field is not used for lookup; list position is.
/// </summary>
[System.Serializable]
public class Booster
{
    /// <summary>
    /// số thứ tự item
    /// </summary>
    public int number;

    /// <summary>
    /// Hình ảnh buff
    /// </summary>
    public Sprite icon;

    /// <summary>
    /// Tên 
    /// </summary>
    public string boosterName;

    /// <summary>
    /// thông tin buff
    /// </summary>
    public string description;

    /// <summary>
    /// kiểu tiền
    /// </summary>
    public CostType costType;

    /// <summary>
    /// giá mua
    /// </summary>
    public int cost;

   
    /// <summary>
    /// vũ khí mới
    /// </summary>
    public GameObject prefab;
}
