/*
 * Indices of the action maps in the input asset.
 */
namespace Code.Infrastructure.Input
{
    public static class InputActionMapsNames
    {
        public const int Gameplay = 0;
    }
}
