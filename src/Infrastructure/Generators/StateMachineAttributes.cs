/*
 * Attribute types that the editor code generators read. StateMachine and State describe generated
 * state machines, Config marks config assets for ConfigGenerator, and SceneIdEnum and
 * AudioMixerEnum are markers that carry no data.
 */
using System;
using UnityEngine;

namespace Code.Infrastructure.Generators
{
    /// <summary>
    /// Placed on a partial state machine class to name its context type and its mode enum, as
    /// CameraStateMachine does.
    /// </summary>
    public class StateMachine : Attribute
    {
        public Type StateMachineContextType;
        public Type StateMachineEnumType;

        public StateMachine(Type stateMachineContextType, Type stateMachineEnumType)
        {
            StateMachineContextType = stateMachineContextType;
            StateMachineEnumType = stateMachineEnumType;
        }
    }
    
    /// <summary>
    /// Placed on a state class with its mode enum and context type; NoneCameraState sets
    /// ManualInherit to true.
    /// </summary>
    public class State : Attribute
    {
        public Type StateEnum;
        public Type StateMachineContext;
        public bool ManualInherit;

        public State(Type stateEnum, Type stateMachineContext, bool manualInherit = false, bool shouldInheritGenerateMethods = true)
        {
            StateEnum = stateEnum;
            StateMachineContext = stateMachineContext;
            ManualInherit = manualInherit;
        }

       
    }

    /// <summary>
    /// ConfigGenerator reads Multiple: false means an AssetReference field and the single table,
    /// true means a string field and the multiple table.
    /// </summary>
    public class Config : Attribute
    {
        public bool Multiple;
        public bool OnlyLocator;
        public string MenuName;

        public Config(string path, bool multiple = false, bool onlyLocator = false)
        {
            Multiple = multiple;
            MenuName = path;
            OnlyLocator = onlyLocator;
        }
    }

    /// <summary>
    /// Carries no data; types are found simply by having it.
    /// </summary>
    public class SceneIdEnum : Attribute
    {
        public SceneIdEnum()
        {
        }
    }

    public class AudioMixerEnum : Attribute
    {
        public AudioMixerEnum()
        {
        }
    }
}
