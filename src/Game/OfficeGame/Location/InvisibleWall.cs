/*
 * Map brush imported as invisible geometry; its object is moved to the Environment layer during
 * import.
 */
using TinyGoose.Tremble;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    [BrushEntity(null, null, BrushType.Invisible)]
    public class InvisibleWall : MonoBehaviour, IOnImportFromMapEntity
    {
        public void OnImportFromMapEntity(MapBsp mapBsp, BspEntity entity)
        {
            this.gameObject.layer = LayerMask.NameToLayer("Environment");
        }
    }
}
