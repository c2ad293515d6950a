/*
 * Buffers frame-rate samples of one byte each in sendFPS. Once ten are stored, it sends them as
 * one CommitFPS message and clears the buffer. Start disables the component when no label is
 * assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Common.Network;

public class Fps : MonoBehaviour
{

    public UILabel m_FPS;

    List<byte> FPSs = new List<byte>();
    CommitFPS fpss = new CommitFPS();

    // Use this for initialization
    void Start()
    {
        if (!m_FPS)
        {
            enabled = false;
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator sendFPS(byte fps)
    {
        FPSs.Add(fps);
        if (FPSs.Count == 10)
        {
            fpss.fps = FPSs.ToArray();
            PackSender.Send_CMD_COMMIT_FPS(fpss);
            FPSs.Clear();
        }

        yield return 0;
    }
}
