using UnityEngine;

/// <summary>
/// Health and damage contract for characters, covering both plain hits and hits on a chosen zone.
/// </summary>
public interface IHealth 
{
    /// <summary>
    /// Set máu cho head body (1,2,3)
    /// </summary>
    /// <param name="headHealth"></param>
    /// <param name="bodyHealth"></param>
    void SetHealth(int headHealth, int bodyHealth);

    /// <summary>
    /// Nhận sát thương (mặc định đạn bắn trúng body)
    /// </summary>
    /// <param name="direction"></param>
    void TakeDamage(Vector3 direction);

    /// <summary>
    /// Bullet picks the BodyType from the hit collider's layer (Head, Body or Leg) when it damages
    /// an Entity.
    /// </summary>
    void TakeDamage(BodyType type);

    /// <summary>
    /// lực tác động nhẹ khi trúng đạn
    /// </summary>
    /// <param name="direction"></param>
    void AddForce(Vector3 direction);

    /// <summary>
    /// Chết
    /// </summary>
    void Dead();



    /// <summary>
    /// thêm mũ
    /// </summary>
    /// <param name="hat"></param>
    void AddHat(GameObject hat);


    /// <summary>
    /// thêm Khiên
    /// </summary>
    /// <param name="shield"></param>
    void AddShield(GameObject shield);

    /// <summary>
    /// làm hỏng nón
    /// </summary>
    void DamageHead();

    /// <summary>
    /// làm hỏng khiên
    /// </summary>
    void DamageBody();

    /// <summary>
    /// xử lý khi đạn đụng chân
    /// </summary>
    void DamageLeg();
}

/// <summary>
/// Values are Head 0, Body 1, Leg 2; reordering them changes stored or compared values.
/// </summary>
public enum BodyType
{
    Head,Body,Leg
}
