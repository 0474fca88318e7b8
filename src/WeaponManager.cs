using UnityEngine;

/// <summary>
/// Scene singleton for the equipped spear, helmet and booster. ins is set in Awake, so callers can
/// rely on it from Start onward.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    /// <summary>
    /// Singleton
    /// </summary>
    public static WeaponManager ins;

    /// <summary>
    /// Danh sách thương
    /// </summary>
    public PlayerSpear spear;
    /// <summary>
    /// Danh sách nón
    /// </summary>
    public PlayerHelmet helmet;

    /// <summary>
    /// danh sách booster
    /// </summary>
    public PlayerBooster booster;

    /// <summary>
    /// Buff hiện hành
    /// </summary>
    Booster curBooster;
    /// <summary>
    /// thương hiện hành
    /// </summary>
    Spear curSpear;
    /// <summary>
    /// Mũ hiện hành
    /// </summary>

    Helmet curHelmet;
    /// <summary>
    /// số thứ tự thương
    /// </summary>
    public int curSpearIndex;

    /// <summary>
    /// số thứ tự mũ
    /// </summary>
    public int curHelmetIndex;

    /// <summary>
    /// số thứ tự item
    /// </summary>
    public int curBoosterIndex;


    private void Awake()
    {
        ins = this;
    }
    /// <summary>
    /// Only the spear object is resolved here. GetCurBooster and GetHelmet() return null until
    /// SetBooster or SetHelmet is called.
    /// </summary>
    private void Start()
    {
        var p = PlayerState.ins;
        curSpearIndex = p.GetCurSpearIndex();
        curBoosterIndex = p.GetCurBoosterIndex();
        curHelmetIndex = p.GetCurHelmetIndex();

        SetSpear(curSpearIndex);
    }

    /// <summary>
    /// Stores the index only; curSpear stays unchanged.
    /// </summary>
    public void SetCurSpearName(int name)
    {
        curSpearIndex = name;
    }

    /// <summary>
    /// Matches on number, not list position, and an unknown number falls back to the first spear.
    /// Also sets curSpear. An empty list throws.
    /// </summary>
    public Spear GetSpearFromNumber(int number)
    {
        var list = spear.spears;
        Spear item = list[0];
        for (int i = 0;i < list.Count;++i)
        {
            if(list[i].number==number)
            {
                item = list[i];
                break;
            }
        }
        curSpear = item;
        return item;
    }

    public Helmet GetHelmet(int number)
    {
        var list = helmet.hats;
        Helmet item = list[0];
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].number == number)
            {
                item = list[i];
                break;
            }
        }
        curHelmet = item;
        return item;
    }

    /// <summary>
    /// -1 means no booster. Any other value is a list index and must be in range.
    /// </summary>
    public Booster GetBooster(int number)
    {
        if(number==-1)
        {
            return null;
        }
        return booster.boosters[number];
    }

    public void SetSpear(int number)
    {
        curSpearIndex = number;
        curSpear = GetSpearFromNumber(number);
    }

    public void SetHelmet(int number)
    {
        curHelmetIndex = number;

        curHelmet = GetHelmet(number);
    }

    public void SetBooster(int number)
    {
        curBoosterIndex = number;

        curBooster = GetBooster(number);
    }

    public Booster GetCurBooster()
    {
        return curBooster;
    }

    public Spear GetCurSpear()
    {
        return curSpear;
    }

    public Helmet GetHelmet()
    {
        return curHelmet;
    }
}
