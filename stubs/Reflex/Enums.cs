/* Stand-in for Reflex.Enums (Reflex DI): how long a registered instance lives and when it is made. */
namespace Reflex.Enums
{
    public enum Lifetime
    {
        Singleton,
    }

    public enum Resolution
    {
        Lazy,
        Eager,
    }
}
