/*
 * Holds three integers, itemType, multiple and rank, as inspector-set component data.
 */
using UnityEngine;
using Demo.ShuiHuZhuan.Model;

public class BonusItemTypePanel : MonoBehaviour
{
    public int itemType;
    public int multiple;
    public int rank;
}
