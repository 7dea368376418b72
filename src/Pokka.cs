/*
 * Declares a parameterless callback raised when movement has stopped.
 */
using UnityEngine;

public delegate void PokkaMovementStoppedCallbackHandler();
