/*
 * Orders the in-game event steps 0 to 5, with EMAX_STEP as count, and declares a parameterless
 * delegate returning int.
 */
using UnityEngine;

public enum EInGameEventStep
{
    EInitialize = 0,
    EPreEventScene,
    EInGameCheckEvent,
    EInGameEventProcess,
    EPostEventScene,
    EEnd,
    EMAX_STEP,
};

public delegate int InGameEventDelegate();
