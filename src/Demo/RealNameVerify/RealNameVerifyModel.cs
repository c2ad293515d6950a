/*
 * Keeps the latest status. setCurrentState casts any int without checking it, and until the first
 * call state holds the enum's zero value.
 */
using UnityEngine;
namespace Demo.RealNameVerify
{
    using Demo.Common.Model;  
    using Demo.Lib;

    class RealNameVerifyModel  : Singleton<RealNameVerifyModel>
    {
        RealNameVerifyState state;
        public void setCurrentState(int st)
        {
            state = (RealNameVerifyState)st;
        }

        public RealNameVerifyState getCurrentState()
        {
            return state;
        }
        
    }
}
