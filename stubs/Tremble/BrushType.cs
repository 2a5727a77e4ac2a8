/* Stand-in for TinyGoose.Tremble.BrushType (Tremble map importer): how a brush entity collides. */
namespace TinyGoose.Tremble
{
    public enum BrushType
    {
        Invisible,
        Trigger,
    }
}
