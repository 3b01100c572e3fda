/// <summary>
/// State contract for BaseFSMCom: Enter runs on switching in, Execute runs every frame while the
/// state is current, and Exit runs on switching out.
/// </summary>
public abstract class BaseState
{
    public abstract void Enter();

    public abstract void Execute();

    public abstract void Exit();
}
