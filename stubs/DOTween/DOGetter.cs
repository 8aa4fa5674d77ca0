// Stands in for DOTween's DOGetter delegate.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
}
