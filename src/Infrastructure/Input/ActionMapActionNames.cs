/*
 * Indices of the actions in their action map.
 */
namespace Code.Infrastructure.Input
{
    public static class ActionMapActionNames
    {
        public const int Movement = 0;
    }
}
