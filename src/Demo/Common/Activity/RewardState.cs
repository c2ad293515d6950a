/*
 * Four reward states, valued 0 to 3 in declared order.
 */
namespace Demo.Common.Activity
{
    public enum RewardState
    {
        tasking,
        finish,
        getted,
        notGet,
    }
}
