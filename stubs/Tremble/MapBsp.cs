/* Stand-in for TinyGoose.Tremble.MapBsp (Tremble): the entities of one map. */
using System.Collections.Generic;

namespace TinyGoose.Tremble
{
    public class MapBsp
    {
        internal MapBsp(List<BspEntity> entities) => Entities = entities;

        public IReadOnlyList<BspEntity> Entities { get; }
    }
}
