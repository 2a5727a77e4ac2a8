/*
 * Camera states: none, following the player, or moving to an area's transition point.
 */
namespace Code.Infrastructure.Camera
{
    public enum CameraMode
    {
        None,
        OpenMovement,
        LocationTransition,
    }
}
