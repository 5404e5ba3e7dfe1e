// Stand-in for the Cinemachine namespace (Cinemachine package): src names it only in a `using` line.

namespace Cinemachine
{
    // A namespace exists across an assembly boundary only if it holds a public type, so this empty one does.
    public static class CinemachineMarker
    {
    }
}
