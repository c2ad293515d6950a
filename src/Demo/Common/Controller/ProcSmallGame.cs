/*
 * Empty abstract base for small-game handlers; it adds only a protected constructor on top of
 * ProcAbs.
 */
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public abstract class ProcSmallGame : ProcAbs
    {
        protected ProcSmallGame() { }
    }
}
