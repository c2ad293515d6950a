/*
 * Holds the nick, msg and qqZuan objects of one chat entry.
 */
using UnityEngine;

namespace Demo.Common.View
{
  public class ChatLog : MonoBehaviour 
  {

    public GameObject nick;
    public GameObject msg;
    public GameObject qqZuan;
  }
}
