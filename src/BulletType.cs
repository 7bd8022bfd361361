/*
 * Gives the bullet kinds fixed values 0 to 2, so reordering members cannot change them.
 */
using UnityEngine;

public enum BulletType
{
    NORMAL = 0,
    GRENADE = 1, // 유탄
    GRENADE_DOT = 2, // 오일탄
};
