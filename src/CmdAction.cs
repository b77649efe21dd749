/*
 * A command that forwards each Execute to a HandsController's Action. Undo does nothing.
 */
using UnityEngine;

public class CmdAction : ICommand
{
    private HandsController _handsController;

    public CmdAction(HandsController handsController)
    {
        _handsController = handsController;
    }

    public void Execute()
    {
        _handsController.Action();
    }

    public void Undo()
    {
    }
}
