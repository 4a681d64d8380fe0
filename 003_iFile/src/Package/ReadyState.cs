/*
 * Lists load states from Uninitialized (0) to Complete (4).
 */
namespace iFile.Package
{
    using System.Runtime.CompilerServices;

    public enum ReadyState
    {
        Uninitialized,
        Loading,
        Loaded,
        Interactive,
        Complete
    }
}
