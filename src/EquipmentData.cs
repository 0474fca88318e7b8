/*
 * Asset holding lists of spear and helmet data.
 */
using System.Collections.Generic;
using UnityEngine;
public class EquipmentData : ScriptableObject
{
    public List<Spear> spearData;
    public List<Helmet> helmetData;
}
