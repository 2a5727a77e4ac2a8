/*
 * Extra orientation options: none, toward gravity, or toward slope and gravity.
 */
namespace Code.Game.Gameplay.Player
{
    public enum BonusOrientationMethod
    {
        None,
        TowardsGravity,
        TowardsGroundSlopeAndGravity,
    }
}
