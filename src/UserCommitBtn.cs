/*
 * Sends a button-check report with the given type and time, but only while
 * Handle_CMD_GET_USERACTION_REP.isQ equals 1.
 */
using System;
using Demo.Common.Controller;
using Demo.Common.Network;

public class UserCommitBtn
{
    public static void CommitCheckBtn(CommitButtonType tp, Int64 time = 1)
    {
        if (Handle_CMD_GET_USERACTION_REP.isQ == 1)
        {
            CommitCheckButtonPanel buttonMessage = new CommitCheckButtonPanel()
            {
                type = (Int32) tp,
                time = time
            };
            PackSender.Send_CMD_COMMIT_CHECK_BUTTON(buttonMessage);
        }
    }

}
