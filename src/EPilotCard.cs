using UnityEngine;

/// <summary>
/// EPCCT_NONE is 0, which means the card has no trigger condition.
/// </summary>
public enum EPilotCardContditionType
{
    EPCCT_NONE = 0,
    EPCCT_BATTLE_START,
    EPCCT_HP_CONDITION,
};

/// <summary>
/// EPCST_NONE is 0 and means the card has no skill.
/// </summary>
public enum EPilotCardSkillType
{
    EPCST_NONE = 0,
    EPCST_BOOST,                //부스터 증가
    EPCST_WEAPON_DAMAGEUP,      //머신건, 유탄, 오일류(나이트메어 캡슐) 데미지 증가
    EPCST_MISSILE_DAMAGEUP,     //미사일 데미지 증가
    EPCST_WEAPON_CRITICALUP,    //머신건, 유탄, 오일류(나이트메어 캡슐) 크리티컬 상승
    EPCST_HP_RECOVERY,          //HP 회복
    EPCST_HIT_DAMAGEDOWN,       //내가 맞을때 입는 데미지 감소 (미사일,머신건,유탄,오일)
    EPCST_MISSILE_SHIELD,       //미사일만 회피
};
