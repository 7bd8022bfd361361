/*
 * Four release server targets, implicitly numbered 0 through 3.
 */
using UnityEngine;

public enum ReleaseTargetServer
{
    ALPHA_SERVER,
    BETA_SERVER,
    REAL_SERVER,
    APPLE_REVIEW_SERVER,
};
