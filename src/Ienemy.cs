using UnityEngine;

/// <summary>
/// All four flags default to false, so a call with no arguments gives the plain setup.
/// </summary>
public interface IEnemy
{
    /// <summary>
    /// set thông tin cho enemy (kiểu vũ khí,enemyType , enemy có apple hay không ,mặc định là normalskin (không có khiên) , set sẵn là item 0)
    /// </summary>
    /// <param name="a1"></param>
    /// <param name="a2"></param>
    /// <param name="a3"></param>
    /// <param name="a4"></param>
    void SetAttribute(bool a1=false,bool a2=false,bool a3 = false,bool a4 = false);
}
