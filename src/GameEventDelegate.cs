using UnityEngine;

/// <summary>
/// Base of GameManager. The parts of GameManager derive from it as a plain script component;
/// nothing else is called through it.
/// </summary>
public class GameEventDelegate : MonoBehaviour
{
}
