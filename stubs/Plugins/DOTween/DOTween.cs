// Stand-in for the DOTween tween library: the code only names its namespace (using DG.Tweening) and
// calls nothing in it, so the namespace holds just the library's main class.
namespace DG.Tweening
{
    public class DOTween
    {
    }
}
