/*
 * Five pilot animation kinds, implicitly numbered 0 through 4.
 */
using UnityEngine;

public enum EPilotAnimationType
{
    EPPT_GET,
    EPPT_LVUP,
    EPPT_ENCHANT,
    EPPT_RANKUP,
    EPPT_RESULT,
};
