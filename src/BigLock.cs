using UnityEngine;

/// <summary>
/// 炮台上的狂暴锁定标记 (Pao.biglock). 狂暴锁定的显示由 Pao.SetBigLock / SetBigLock2 打开
/// EnergyCannonFx 和炮的 buff 图完成, 这个组件只标出那个节点.
/// </summary>
public class BigLock : MonoBehaviour
{
}
