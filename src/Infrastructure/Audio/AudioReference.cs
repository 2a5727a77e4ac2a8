/*
 * Base for serialized clip holders: Load fetches addressable clips and Unload releases them.
 */
using System;
using TinyGoose.Tremble;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    [Serializable]
    public abstract class AudioReference
    {
        public abstract Cysharp.Threading.Tasks.UniTask Load();
        
        public abstract void Unload();
    }
}
