/*
 * One fish path point: a position and one float rotation.
 */
using UnityEngine;

namespace Demo.Buyu.Model
{
    public struct FishPathPoint
    {
        public Vector3 pos;
        public float rotation;
    }
}
