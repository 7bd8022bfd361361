/*
 * Gives event processing results the values -1, 0 and 1: previous, same or next step.
 */
using UnityEngine;

public enum EEventProcessResult
{
    EEventProcResult_PrevStep = -1,
    EEventProcResult_KeepStep = 0,
    EEventProcResult_NextStep = 1,
};
