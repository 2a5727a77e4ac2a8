/*
 * Inspector-set level data; playerSpawnPoint is where the player is placed on entry.
 */
using System;
using UnityEngine;

namespace Code.Game.TestingLevel
{
    [Serializable]
    public struct TestingLevelData
    {
        public Transform playerSpawnPoint;
    }
}
