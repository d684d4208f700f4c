// Stand-in for the off-screen marker asset (PixelPlay.OffScreenIndicator). GWBGlobal.cs only names its
// namespace, so this holds nothing but a type for the namespace to resolve.
namespace PixelPlay.OffScreenIndicator
{
    internal static class Placeholder
    {
    }
}
