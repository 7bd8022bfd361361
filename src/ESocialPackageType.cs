/*
 * Numbers the social package kinds, with None at 0 and Count equal to 3.
 */
using UnityEngine;

public enum ESocialPackageType
{
	ESocialPackageType_None = 0,
	ESocialPackageType_CyronexForKakao,
	ESocialPackageType_CyronexForPrivetor_Facebook,
	ESocialPackageType_Count,
};
