// Stand-in for the Pathfinding namespace (A* Pathfinding Project): src names it only in a `using` line.

namespace Pathfinding
{
    // A namespace exists across an assembly boundary only if it holds a public type, so this empty one does.
    public static class PathfindingMarker
    {
    }
}
