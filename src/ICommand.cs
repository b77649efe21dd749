/// <summary>
/// Action that the game manager queues and runs on the next frame.
/// </summary>
public interface ICommand
{
    void Execute();
    void Undo();
}
