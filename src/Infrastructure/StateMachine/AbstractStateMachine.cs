/*
 * Generic state machine that switches between BaseState instances keyed by an enum, running the
 * old state's exit and then the new state's enter. A one-slot semaphore makes switches run one at
 * a time, so an overlapping SwitchState waits until the current switch finishes, even if that
 * switch throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.StateMachine {
  public class AbstractStateMachine<TStateEnum, TStateMachineContext> where TStateMachineContext : new() {
    /// <summary>
    /// SwitchState indexes this map, so a state must be added here before it can be switched to.
    /// </summary>
    protected Dictionary<TStateEnum, BaseState<TStateEnum, TStateMachineContext>> States = new();
    protected Dictionary<TStateEnum, Type> StatesTypes = new();
    private BaseState<TStateEnum, TStateMachineContext> _previousBaseState;
    private readonly SemaphoreSlim _stateLock = new(1, 1);

    protected AbstractStateMachine(TStateMachineContext stateMachineContext) {
      StateMachineContext = stateMachineContext;
    }

    public TStateEnum CurrentState { get; protected set; }
    public TStateEnum NextState { get; protected set; }
    public BaseState<TStateEnum, TStateMachineContext> CurrentBaseState { get; private set; }
    protected TStateMachineContext StateMachineContext { get; }

    public virtual async UniTask SwitchState(TStateEnum nextState) {
      await _stateLock.WaitAsync();
      
      try {
        NextState = nextState;

        if (CurrentBaseState != null) await CurrentBaseState.ExitState();

        var newState = States[nextState];

        await newState.EnterState();
        CurrentBaseState = newState;
        CurrentState = nextState;
        // NextState holds the target only while a switch is in progress.
        NextState = default;
      } finally {
        _stateLock.Release();
      }
    }
  }
}
