/*
 * Declares the callback shape for handling a received byte buffer and a length.
 */
namespace Demo.Buyu.Controller
{
    public delegate void ProcFunction(byte[] recv, int length);
}
