/*
 * Internal three-state task progress, valued 0 to 2 in order.
 */
namespace Demo.Common.Model
{
    enum TaskState
    {
        tasking,
        finish,
        getted
    }
}
