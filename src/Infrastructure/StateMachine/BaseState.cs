/*
 * Base for one state of AbstractStateMachine: it keeps the shared context and names its own enum
 * value, and its enter and exit hooks complete at once unless overridden.
 */
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.StateMachine {
  public abstract class BaseState<TEnum, TStateMachineContext> {
    protected BaseState(TStateMachineContext context) {
      Context = context;
    }

    protected TStateMachineContext Context { get; }

    public abstract TEnum MyState { get; }

    public virtual UniTask EnterState() {
      return UniTask.CompletedTask;
    }

    public virtual UniTask ExitState() {
      return UniTask.CompletedTask;
    }
  }
}
