/*
 * Gives the event result kinds explicit values 0 to 3, fixed against reordering.
 */
using UnityEngine;
public enum EventResultType
{
    PeakTime = 0,
    PlayCount = 1,
    VictoryPromotion = 2,
    CVCPromotion = 3

};
