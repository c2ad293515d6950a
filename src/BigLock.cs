using UnityEngine;

/// <summary>
/// The frenzy lock mark on a cannon (Pao.biglock). The frenzy lock is shown by Pao.SetBigLock /
/// SetBigLock2, EnergyCannonFx and the cannon's buff image; this component only marks that node.
/// </summary>
public class BigLock : MonoBehaviour
{
}
