// Stand-in for the GAF plug-in's internal types: the wrap modes and the movie clip interface.
namespace GAFInternal.Core
{
    // Once and kGAFWrapMode_None play the sequence to its last frame and stop there; Loop starts it over.
    public enum GAFWrapMode { Once, Loop, kGAFWrapMode_None }

    public interface IGAFMovieClip
    {
        bool setSequence(string sequenceName, bool playImmediately);
    }
}
