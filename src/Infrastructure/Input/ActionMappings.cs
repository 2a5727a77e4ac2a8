/*
 * Action maps of the input asset by index.
 */
namespace Code.Infrastructure.Input
{
    public enum ActionMappings
    {
        OpenMovement,
    }
}
