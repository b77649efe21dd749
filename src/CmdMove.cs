/*
 * A command that stores a movement controller, a direction and a direction number, and replays
 * them as one Move call on each Execute. Undo does nothing.
 */
using UnityEngine;

public class CmdMove : ICommand
{
    private MovementController _movementController;
    private Vector3 _direction;
    private int _directionMove;

    public CmdMove(MovementController mc, Vector3 direction, int directionNum)
    {
        _movementController = mc;
        _direction = direction;
        _directionMove = directionNum;
    }

    public void Execute()
    {
        _movementController.Move(_direction, _directionMove);
    }

    public void Undo()
    {
    }
}
