/*
 * Whether a character turns to face the camera or its movement.
 */
namespace Code.Game.Gameplay.Player
{
    public enum OrientationMethod
    {
        TowardsCamera,
        TowardsMovement,
    }
}
