/*
 * Holds a mall type number, 0 unless set, on a GameObject.
 */
using UnityEngine;

namespace Demo.Common.View
{
    public class MallTag : MonoBehaviour {
        public int mallType = 0;
    }
}
