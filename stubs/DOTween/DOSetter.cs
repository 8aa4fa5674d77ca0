// Stands in for DOTween's DOSetter delegate.
namespace DG.Tweening
{
    public delegate void DOSetter<in T>(T pNewValue);
}
