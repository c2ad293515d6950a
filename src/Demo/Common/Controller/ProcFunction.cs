/*
 * Callback signature receiving a byte buffer and an int length.
 */
namespace Demo.Common.Controller
{
    public delegate void ProcFunction(byte[] recv, int length);
}
