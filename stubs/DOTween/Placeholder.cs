// Replacement for DOTween (DG.Tweening): being written.
namespace DG.Tweening
{
    internal class Placeholder {}
}
