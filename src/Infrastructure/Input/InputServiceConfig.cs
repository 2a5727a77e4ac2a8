/*
 * A single config asset that holds the InputActionAsset InputService loads.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Infrastructure.Input
{
    [Config("Configs/InputService")]
    [CreateAssetMenu(fileName = "InputService", menuName = "Configs/InputService")]
    public class InputServiceConfig : ScriptableObject
    {
        public InputActionAsset inputActionAsset;
    }
}
