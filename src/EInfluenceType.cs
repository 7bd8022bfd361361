/*
 * Numbers influence groups from 0, with MAX_INFLUENCE equal to their count, 5.
 */
using UnityEngine;

public enum EInfluenceType
{
    ALL_INFLUENCE = 0,
    UNION_INFLUENCE,
    NEUTRALITY_INFLUENCE,
    EMPIRE_INFLUENCE,
    MERCENARY_INFLUENCE,
    MAX_INFLUENCE,
};
