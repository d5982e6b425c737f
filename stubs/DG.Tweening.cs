// Stand-in for DOTween: only imported, so the namespace is enough.
namespace DG.Tweening {
}
