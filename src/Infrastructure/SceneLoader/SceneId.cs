/*
 * Scenes by ID; the segment numbers equal the LocationIDs of the areas they hold.
 */
namespace Code.Infrastructure.SceneLoader
{
    public enum SceneId
    {
        Testing,
        FirstTestingSegment = 1,
        SecondTestingSegment = 2,
    }
}
