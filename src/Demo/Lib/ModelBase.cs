/*
 * Declares an empty class ModelBase with no members.
 */
namespace Demo.Lib
{
    class ModelBase
    {
    }
}
