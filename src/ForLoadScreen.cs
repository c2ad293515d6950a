/*
 * A MonoBehaviour whose Start and Update are empty, adding no behaviour.
 */
using UnityEngine;

public class ForLoadScreen : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
