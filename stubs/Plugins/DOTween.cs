// Stand-in for DOTween (DG.Tweening), written from what the game's scripts use; not the library's code. The
// scripts only carry "using DG.Tweening;", so this type exists just to make that namespace.
namespace DG.Tweening
{
	public static class DOTween { }
}
