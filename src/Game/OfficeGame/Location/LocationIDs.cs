/*
 * Area IDs; the numbers are cast to SceneId when an area is loaded.
 */
namespace Code.Game.OfficeGame.Location
{
    public enum LocationIDs
    {
        TestMiniOffice = 1,
        TestOffice = 2,
    }
}
