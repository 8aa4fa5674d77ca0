// Stands in for DOTween's Ease (the two eases the code uses; OutQuad is the default).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad
    }
}
