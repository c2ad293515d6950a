/*
 * Stores an integer type on an animal object.
 */
using UnityEngine;

namespace Demo.ForestBall.View
{
    public class AnimalSelfData : MonoBehaviour {

        public int type = 0;
	
    }
}
