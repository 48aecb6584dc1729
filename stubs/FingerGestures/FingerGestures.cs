// Stand-in for the FingerGestures plug-in's global gesture events; a console host has no touch screen, so none is raised.
using UnityEngine;

public static class FingerGestures
{
    public delegate void DragMoveHandler(Vector2 fingerPos, Vector2 delta);
    public delegate void PinchMoveHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
    public static event DragMoveHandler OnDragMove, OnTwoFingerDragMove;
    public static event PinchMoveHandler OnPinchMove;
}
