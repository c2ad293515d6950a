/*
 * Holds a chip's bet value and a can-bet flag as data on the button object.
 */
using Demo.NiuNiu.Model;
using UnityEngine;

namespace Demo.NiuNiu.View
{
    public class ChipsButton : MonoBehaviour
    {
        public bool canBet;
        public long value;

        private void Start()
        {

        }
    }
}
